/*
 * Verifies a login: SP_CHECKACCOUNT runs with the username and password, and any returned row
 * means success.
 */
using System.Data;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataAccess
{
    public class UserDA
    {
        //Kiểm tra tài khoản: Password là chuỗi đã mã hóa MD5 (LoginBL.CreateMD5Hash)
        public static bool CheckAccountDA(ref string strMessage, LoginDTO login)
        {
            DataTable dt = DA.ExecuteDA(ref strMessage, "SP_CHECKACCOUNT", DA.Parameter("@USERNAME", SqlDbType.NVarChar, 50, login.Username),
                DA.Parameter("@PASSWORD", SqlDbType.NVarChar, 50, login.Password));
            // A null table returns false and leaves strMessage untouched here; the wrong-login
            // message is set only when an empty table comes back.
            if (dt == null) return false;
            if (dt.Rows.Count > 0) return true;
            strMessage = "Tên đăng nhập hoặc mật khẩu không đúng";
            return false;
        }
    }
}
