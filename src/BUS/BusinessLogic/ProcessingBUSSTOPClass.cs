/*
 * Builds HTML tables of bus stops for the pages and applies add, update and status changes, all
 * through static methods that create a DA instance per call or call DA statically for route
 * lookups. The three table builders share the same markup: a header row, then one row per stop
 * with a running number, ID, HTML-encoded name and a status cell. A static cached list, filled
 * when the type is first initialized, backs the duplicate-ID check in addBStop and is reloaded
 * after an insert or a status change. The static detail field holds whichever stop BSLAB last
 * loaded. Result strings are Vietnamese messages shown to the user.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using System.Collections.Generic;

namespace BusMapProject.BUS.BusinessLogic
{
    public class ProcessingBUSSTOPClass
    {

        /// <summary>
        /// Static, so it is shared by every caller in the process; it is initialized from the
        /// database when the type is first initialized and replaced after addBStop inserts and
        /// after changeStatus writes.
        /// </summary>
        public static List<BusStopDTO> bslist = LoadBStopList();
        /// <summary>
        /// Starts as an empty DTO and is overwritten by every BSLAB call, whoever makes it.
        /// </summary>
        public static BusStopDTO detail = new BusStopDTO();

        public static string LoadDetailBSByID(string id, int type)
        {
            return "S";           
        }
        public static string LoadBSbyBRID(int ID)
        {			
			// Rows follow the order in which DA returns the route's stops; an empty list yields a
			// table with only the header row.
			List<BusStopDTO> lstBusstop = DA.loadBusStopByRouteID(ID);
			
			// Running row number, incremented before each row, so the first stop shows 1 and the
			// third shows 3.
			int iSTT = 0;
			string sContentTable = "\n<table width=450 border=1 align=center class=dstram>\n";
			sContentTable = sContentTable + "<tr>" + "\n";
			sContentTable = sContentTable + "<td width=22></td>" + "\n";
			sContentTable = sContentTable + "<td width=22><b>STT</b></td>" + "\n";
			sContentTable = sContentTable + "<td width=32><b>ID</b></td>" + "\n";
			sContentTable = sContentTable + "<td width=127><b>Tên trạm</b></td>" + "\n";
			sContentTable = sContentTable + "<td width=50><b>Tình trạng</b></td>" + "\n";
			sContentTable = sContentTable + "</tr>" + "\n";
			foreach (BusStopDTO bs in lstBusstop)
			{
				iSTT++;
				sContentTable = sContentTable + "<tr class = enable>" + "\n";
				// The first cell's id is the stop ID, so the page's clickedit handler receives it
				// through this.id; the link then opens the detailed-stop view.
				sContentTable = sContentTable + "<td id =" + bs.BusStopID + " OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
				sContentTable = sContentTable + "<td style=color:#333>" + iSTT + "</td>" + "\n";
				sContentTable = sContentTable + "<td style=color:#333>" + bs.BusStopID + "</td>" + "\n";
				// The name is HTML-encoded so characters such as < or & display as text rather
				// than markup.
				sContentTable = sContentTable + "<td style=color:#333>" + System.Net.WebUtility.HtmlEncode(bs.BusStopName) + "</td>" + "\n";
				// Status codes: 1 shows green Mở with a tick, 2 shows red Khóa with a lock, and
				// any other value, such as 0 or 3, falls to the gray Đã Xóa cell.
				if (bs.BusStopStatus == 1) //mở
				{
					sContentTable = sContentTable+"<td><a href= # title=Mở><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
				}
				else if(bs.BusStopStatus ==2){ //khóa
					sContentTable = sContentTable + "<td><a href= # title=Khóa><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
				}
				else //xóa
				{
					sContentTable = sContentTable + "<td><a href= # title=Xóa><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
				}	
				sContentTable = sContentTable + " </tr>" + "\n";
			}
			sContentTable = sContentTable + "</table>" + "\n";
			return sContentTable;
        }


        /// <summary>
        /// Produces the same table as LoadBSbyBRID, but for every stop instead of one route's
        /// stops.
        /// </summary>
        public static string LoadTable()
        {
            // This local list shadows the static bslist, so each call reads all stops fresh from
            // the database and leaves the cache untouched.
            List<BusStopDTO> bslist = LoadBStopList();

            int iSTT = 0;
            string sContentTable = "\n<table width=450 border=1 align=center class=dstram>\n";
            sContentTable = sContentTable + "<tr>" + "\n";
            sContentTable = sContentTable + "<td width=22></td>" + "\n";
            sContentTable = sContentTable + "<td width=22><b>STT</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=32><b>ID</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=127><b>Tên trạm</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=50><b>Tình trạng</b></td>" + "\n";
            sContentTable = sContentTable + "</tr>" + "\n";

            foreach (BusStopDTO bs in bslist)
            {
                iSTT++;
                sContentTable = sContentTable + "<tr class = enable>" + "\n";
                sContentTable = sContentTable + "<td id =" + bs.BusStopID + " OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + iSTT + "</td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + bs.BusStopID + "</td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + System.Net.WebUtility.HtmlEncode(bs.BusStopName) + "</td>" + "\n";

                if (bs.BusStopStatus == 1) //mở
                {
                    sContentTable = sContentTable + "<td><a href= # title=Mở><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                }
                else if (bs.BusStopStatus == 2)
                { //khóa
                    sContentTable = sContentTable + "<td><a href= # title=Khóa><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
                }
                else //xóa
                {
                    sContentTable = sContentTable + "<td><a href= # title=Xóa><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
                }

                sContentTable = sContentTable + " </tr>" + "\n";
            }
            sContentTable = sContentTable + "</table>" + "\n";

            return sContentTable;
        }

        /// <summary>
        /// Produces the same table again, but only for the stops returned by DA's name search for
        /// strBStopname.
        /// </summary>
        public static string SearchByName(string strBStopname)
        {
            DA dataAccessService = new DA();

            List<BusStopDTO> bslist = dataAccessService.LoadSearchBustopAsName(strBStopname);


            int iSTT = 0;
            string sContentTable = "\n<table width=450 border=1 align=center class=dstram>\n";
            sContentTable = sContentTable + "<tr>" + "\n";
            sContentTable = sContentTable + "<td width=22></td>" + "\n";
            sContentTable = sContentTable + "<td width=22><b>STT</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=32><b>ID</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=127><b>Tên trạm</b></td>" + "\n";
            sContentTable = sContentTable + "<td width=50><b>Tình trạng</b></td>" + "\n";
            sContentTable = sContentTable + "</tr>" + "\n";

            foreach (BusStopDTO bs in bslist)
            {
                iSTT++;
                sContentTable = sContentTable + "<tr class = enable>" + "\n";
                sContentTable = sContentTable + "<td id =" + bs.BusStopID + " OnClick = clickedit(this.id)><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + iSTT + "</td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + bs.BusStopID + "</td>" + "\n";
                sContentTable = sContentTable + "<td style=color:#333>" + System.Net.WebUtility.HtmlEncode(bs.BusStopName) + "</td>" + "\n";

                if (bs.BusStopStatus == 1) //mở
                {
                    sContentTable = sContentTable + "<td><a href= # title=Mở><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                }
                else if (bs.BusStopStatus == 2)
                { //khóa
                    sContentTable = sContentTable + "<td><a href= # title=Khóa><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
                }
                else //xóa
                {
                    sContentTable = sContentTable + "<td><a href= # title=Xóa><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
                }

                sContentTable = sContentTable + " </tr>" + "\n";
            }
            sContentTable = sContentTable + "</table>" + "\n";

            //Viết ra file.
            lock (typeof(ProcessingBUSSTOPClass))
            using (System.IO.StreamWriter outFile =
              new System.IO.StreamWriter(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "importants.txt")))
            {
                // The table is also written to importants.txt in the system temp folder and
                // overwrites it on each search. The lock on the class type stops concurrent
                // searches from writing the file at the same time.
                outFile.Write(sContentTable);
            }

            return sContentTable;
        }

        /// <summary>
        /// Creates a new DA and returns its full stop list; it fills the static cache and also
        /// serves LoadTable.
        /// </summary>
        public static List<BusStopDTO> LoadBStopList()
        {
			DA dataAccessService = new DA();
            List<BusStopDTO> bslist = dataAccessService.LoadAllBusStop();
           

            return bslist;
        }

        /// <summary>
        /// type selects the field returned: 1 ID, 2 name, 3 X coordinate, 4 Y coordinate, 5 status;
        /// any other value returns "fail". For example, type 5 on a locked stop returns "2".
        /// </summary>
        public static string LoadBStopDetail(string ID, int type)
        {
			DA dataAccessService = new DA();

            BusStopDTO bustop = dataAccessService.LoadBustopByID(ID);

            if (type == 1) return bustop.BusStopID;
            if (type == 2) return bustop.BusStopName;
            if (type == 3) return bustop.BusStopCoorX.ToString();
            if (type == 4) return bustop.BusStopCoorY.ToString();
            if (type == 5) return bustop.BusStopStatus.ToString();

            return "fail";
        }

        public static void BSLAB(string id)
        {
			DA dataAccessService = new DA();

            // Replaces the shared static detail instead of returning the stop, so callers read
            // detail after this call.
            detail = dataAccessService.LoadBustopByID(id);
        }

        public static string addBStop(BusStopDTO bs)
        {
            // Only the ID is compared against the cached list, using case-sensitive string
            // equality, and this check runs before either length check.
            foreach (BusStopDTO item in bslist)
            {
                if (bs.BusStopID.Equals(item.BusStopID) == true)
                {
                    return "Trạm " + bs.BusStopID + " đã tồn tại trong hệ thống hoặc trùng tọa độ";
                }
            }
            // Checks run in order: duplicate ID, then ID length (10), then name length (50). A
            // true result from CheckInputValue rejects the stop with the matching message, and
            // nothing is inserted.
            if(ProcessingCENTERClass.CheckInputValue(bs.BusStopID,10))
                return "Mã trạm dài quá 10 kí tự";

            if (ProcessingCENTERClass.CheckInputValue(bs.BusStopName, 50))
                return "Tên trạm dài quá 50 kí tự";

			DA dataAccessService = new DA();
            dataAccessService.InsertBusStop(bs);
            // Clear empties the old list object before the field points to a freshly loaded list,
            // so any caller still holding the old reference sees it empty.
            bslist.Clear();
            bslist = LoadBStopList();
                return "Thêm trạm thành công";
        }

        public static string changeStatus(string id, int status)
        {
			DA dataAccessService = new DA();

            BusStopDTO busstop = dataAccessService.LoadBustopByID(id);
            // The write happens only when the status actually changes. Setting a stop already at 2
            // to 2 returns "thất bại" with no database update, while setting 1 to 2 updates the
            // row and reloads the cache.
            if (busstop.BusStopStatus != status)
            {
                busstop.BusStopStatus = status;
                dataAccessService.UpdateBusStopStatus(busstop,status);
                bslist = LoadBStopList();
                return "Thay đổi tình trạng thành công";
            }
            else
                return "thất bại";
        }
        /// <summary>
        /// Only the name length is validated here, and bslist is left as it is after the update.
        /// </summary>
        public static string UpdateBusStop(BusStopDTO bs)
        {
            if (ProcessingCENTERClass.CheckInputValue(bs.BusStopName, 50))
                return "Tên trạm dài quá 50 kí tự";

			DA dataAccessService = new DA();
            dataAccessService.UpdateBusStop(bs);
            return "Chỉnh sửa trạm thành công";
        }
    }
}
