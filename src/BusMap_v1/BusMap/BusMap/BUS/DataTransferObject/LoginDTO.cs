/*
 * Holds a login attempt's user name, password and client IP behind plain get/set properties, with
 * no validation; each field stays null until it is set.
 */
using System.Web;

namespace BusMapProject.BUS.DataTransferObject
{
    public class LoginDTO
    {
        //Khai báo biến
        private string strUsername;
        private string strPassword;
        private string strPCIP;
        //Các hàm getter,setter
        public string Username
        {
            get { return strUsername; }
            set { strUsername = value;}
        }

        public string Password
        {
            get { return strPassword; }
            set { strPassword = value;}
        }

        public string PCIP
        {
            get { return strPCIP; }
            set { strPCIP = value;}
        }
    }
}
