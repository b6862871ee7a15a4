using System.Configuration;

namespace BusMapProject.BUS.DataAccess
{
    public class cConnectDB
    {
        //Chuỗi kết nối lấy từ cấu hình (web.config, hoặc App.config của dự án kiểm thử)
        public string GetConnect()
        {
            return ConfigurationManager.ConnectionStrings["BusMap"].ConnectionString;
        }
    }
}
