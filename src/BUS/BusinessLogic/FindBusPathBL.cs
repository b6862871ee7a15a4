using System.Data;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    public class FindBusPathBL
    {
        private static DataTable dtbBusStopList;

        //Load tất cả trạm, thông báo lỗi ghi vào strMessage
        public static void LoadAllBusStopBL(ref string strMessage)
        {
            dtbBusStopList = BusStopDA.LoadAllBusStopDA(ref strMessage);
        }

        public static DataTable loadBusStopListBL()
        {
            return dtbBusStopList;
        }
    }
}
