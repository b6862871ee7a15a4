using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// Tầng nghiệp vụ của chức năng đăng nhập
    /// </summary>
    public class LoginBL
    {
        /// <summary>
        /// Kiểm tra user với pass trong cở sở dữ liệu
        /// </summary>
        /// <param name="strMessage">Thông báo lỗi</param>
        /// <param name="login">Thông tin login</param>
        /// <returns></returns>
        public static bool CheckAccountBL(ref String strMessage,LoginDTO login)
        {
            return UserDA.CheckAccountDA(ref strMessage, login);
        }

        /// <summary>
        /// Phương thức mã hóa chuỗi bằng MD5
        /// </summary>
        /// <param name="input">Chuỗi cần mã hóa</param>
        /// <returns></returns>
        public static string CreateMD5Hash(string input)
        {
            // Bước 1: Tạo đối tượng MD5
            MD5 md5 = System.Security.Cryptography.MD5.Create();

            // Bước 2: Tính giá trị băm của chuỗi đã truyền vào
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            // Encoding.ASCII turns every non-ASCII character into '?', so inputs that differ only
            // in such characters give the same hash.
            byte[] hash = md5.ComputeHash(inputBytes);

            // Bước 3: Chuyển kết quả ở dạng byte về thành chuỗi
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "X2" gives two uppercase hex digits per byte, so the 16-byte MD5 result is
                // always a 32-character uppercase string. Stored hashes must use the same case to
                // compare equal.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
