/*
 * Integration tests that call the control, business and data-access classes against the seeded
 * BusMap database. They cover stop listing, route order, stop details and edits, insert refusals,
 * status changes, name search, login, walking links between close stops and the three path
 * procedures. Several tests write to the database or to static lists such as
 * ProcessingBUSSTOPClass.bslist and the UpdateMapBL arrays, so parallel runs are turned off. The
 * expected ids, names and coordinates are those of the seed data.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.GUI;
using BusMapProject.BUS.GUI.AdminPackage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusMap.Tests
{
    // Dữ liệu mẫu của App_Data/BusMap.sql, nạp lại trước mỗi lần chạy (run.sh test)
    public class BusStopTests
    {
        /// <summary>
        /// The Y coordinate and status are fixed, so stops built here differ only in id, name and
        /// X.
        /// </summary>
        static BusStopDTO NewBusStop(string strID, string strName, float fX)
        {
            BusStopDTO bs = new BusStopDTO();
            bs.BusStopID = strID;
            bs.BusStopName = strName;
            bs.BusStopCoorX = fX;
            bs.BusStopCoorY = 20;
            bs.BusStopStatus = 1;
            return bs;
        }

        [Fact]
        public void ListControlAnswersEveryStopWithItsCoordinates()
        {
            WC_BusStopViewListUI ui = new WC_BusStopViewListUI();
            string[] arrID = (string[])ui.loadAllBusStopInfo();
            // The id and coordinate arrays are parallel, so BS06's index in the id array picks its
            // coordinates from the other two.
            int i = Array.IndexOf(arrID, "BS06");
            Assert.Equal(new[] { "BS01", "BS02" }, arrID.Take(2));
            Assert.Equal(10.78f, ((float[])ui.loadAllBusStopCoorX())[i]);
            Assert.Equal(106.63f, ((float[])ui.loadAllBusStopCoorY())[i]);
        }

        [Fact]
        public void RouteTableListsItsStopsInRouteOrder()
        {
            string strTable = new WC_BusStopViewListUI().LoadBusStopByBRID(2);
            // IndexOf gives -1 for a stop that is missing from the table.
            int[] arrPosition = new[] { "BS06", "BS05", "BS01", "BS07", "BS08" }.Select(id => strTable.IndexOf("<td style=color:#333>" + id + "</td>")).ToArray();
            Assert.True(arrPosition[0] > 0);
            // Positions that are already ascending mean the table lists the five stops in route-2
            // order.
            Assert.Equal(arrPosition.OrderBy(p => p), arrPosition);
            Assert.DoesNotContain("BS02", strTable);
        }

        [Fact]
        public void ClickedStopShowsItsFields()
        {
            WC_BusStopViewListUI ui = new WC_BusStopViewListUI();
            ui.load("BS03");
            Assert.Equal("BS03", ProcessingBUSSTOPClass.detail.BusStopID);
            // Selectors 1 to 5 give id, name, X, Y and status in that order.
            Assert.Equal(new[] { "BS03", "Công viên Tao Đàn", "10.78", "106.69", "1" }, Enumerable.Range(1, 5).Select(ui.LoadBusStopDetailType));
        }

        [Fact]
        public void DetailControlSavesTheStopAndRefusesALongName()
        {
            WC_BusStopViewDetailUI ui = new WC_BusStopViewDetailUI();
            // The coordinates are passed as one "X,Y" string, and the name contains angle brackets
            // to test encoding.
            Assert.Equal("Chỉnh sửa trạm thành công", ui.UpdateBusStop("BS02", "Nhà hát <Lớn>", "10.772,106.69", 2));
            // 51 characters is one more than the name limit.
            Assert.Equal("Tên trạm dài quá 50 kí tự", ui.UpdateBusStop("BS02", new string('x', 51), "10.772,106.69", 2));
            Assert.ThrowsAny<Exception>(() => ui.UpdateBusStop("", "Nhà hát", "10.772,106.69", 2)); // chưa chọn trạm
            Assert.Equal(new[] { "Nhà hát <Lớn>", "10.772", "2" }, new[] { 2, 3, 5 }.Select(t => ProcessingBUSSTOPClass.LoadBStopDetail("BS02", t)));
            // Each table must HTML-encode the name: the raw brackets must be absent, and the
            // decoded text must show them.
            Assert.All(new[] { ProcessingBUSSTOPClass.LoadTable(), ProcessingBUSSTOPClass.LoadBSbyBRID(1), ProcessingBUSSTOPClass.SearchByName("Lớn") },
                strTable => { Assert.DoesNotContain("<Lớn>", strTable); Assert.Contains("Nhà hát <Lớn></td>", WebUtility.HtmlDecode(strTable)); });
        }

        [Fact]
        public void AddedStopJoinsTheListAndRefusals()
        {
            Assert.Equal("Thêm trạm thành công", ProcessingBUSSTOPClass.addBStop(NewBusStop("T01", "Trạm thử", 20)));
            Assert.Contains(ProcessingBUSSTOPClass.bslist, bs => bs.BusStopID == "T01" && bs.BusStopName == "Trạm thử");
            Assert.Equal("Trạm T01 đã tồn tại trong hệ thống hoặc trùng tọa độ", ProcessingBUSSTOPClass.addBStop(NewBusStop("T01", "Trạm khác", 20)));
            // A second stop with the same id is refused even when its X coordinate differs.
            Assert.Equal("Trạm T01 đã tồn tại trong hệ thống hoặc trùng tọa độ", ProcessingBUSSTOPClass.addBStop(NewBusStop("T01", "Trạm khác", 21)));
            new DA().InsertBusStop(NewBusStop("T03", "Trạm thử", 23)); // bslist chưa nạp lại: thêm lần nữa thì thủ tục báo lỗi
            // DA.InsertBusStop goes through ExecuteOrThrow, so the procedure's duplicate error
            // reaches the caller as an exception instead of a message.
            Assert.ThrowsAny<Exception>(() => ProcessingBUSSTOPClass.addBStop(NewBusStop("T03", "Trạm thử", 23)));
            // The id has 11 characters, one more than the 10 allowed.
            Assert.Equal("Mã trạm dài quá 10 kí tự", ProcessingBUSSTOPClass.addBStop(NewBusStop("T0123456789", "Trạm thử", 21)));
            Assert.Equal("Tên trạm dài quá 50 kí tự", ProcessingBUSSTOPClass.addBStop(NewBusStop("T02", new string('x', 51), 22)));
            // T03 must not appear, which shows bslist is not reloaded after a refused or failed
            // add.
            Assert.DoesNotContain(ProcessingBUSSTOPClass.bslist, bs => bs.BusStopID != "T01" && bs.BusStopID.StartsWith("T"));
        }

        [Fact]
        public void ChangeStatusFailsWhenTheStatusIsAlreadyThatOne()
        {
            Assert.Equal("Thay đổi tình trạng thành công", ProcessingBUSSTOPClass.changeStatus("BS09", 2));
            // A second change to the status the stop already has returns the failure text.
            Assert.Equal("thất bại", ProcessingBUSSTOPClass.changeStatus("BS09", 2));
            Assert.ThrowsAny<Exception>(() => ProcessingBUSSTOPClass.changeStatus("BS99", 2));
            // The cached bslist must reflect the change without a reload.
            Assert.Equal(2, ProcessingBUSSTOPClass.bslist.Single(bs => bs.BusStopID == "BS09").BusStopStatus);
        }

        [Fact]
        public void SearchByNameFindsPartOfAName()
        {
            string strTable = ProcessingBUSSTOPClass.SearchByName("Chợ");
            // The ids are wrapped in > and < so that only whole cell contents match.
            Assert.All(new[] { "BS04", "BS06", "BS10" }, id => Assert.Contains(">" + id + "<", strTable));
            Assert.DoesNotContain(">BS01<", strTable);
        }

        [Fact]
        public void TableAndOneFieldOfAStop()
        {
            Assert.Contains("<td style=color:#333>Lăng Cha Cả</td>", WebUtility.HtmlDecode(ProcessingBUSSTOPClass.LoadTable()));
            // Selector 6 is out of the 1 to 5 range and returns "fail".
            Assert.Equal(new[] { "BS06", "Chợ Lớn", "10.78", "106.63", "1", "fail" }, new[] { 1, 2, 3, 4, 5, 6 }.Select(t => ProcessingBUSSTOPClass.LoadBStopDetail("BS06", t)));
        }

        [Fact]
        public void LoginChecksUserNameAndHashedPassword()
        {
            string strMessage = "";
            LoginDTO login = new LoginDTO();
            login.Username = "admin";
            // The password is hashed before the check, so the account check compares hashes, not
            // plain text.
            login.Password = LoginBL.CreateMD5Hash("admin");
            Assert.True(LoginBL.CheckAccountBL(ref strMessage, login));
            // On success the message is cleared, even though the variable is passed by reference.
            Assert.Equal("", strMessage);
            login.Password = LoginBL.CreateMD5Hash("sai");
            Assert.False(LoginBL.CheckAccountBL(ref strMessage, login));
            Assert.Equal("Tên đăng nhập hoặc mật khẩu không đúng", strMessage);
            login.Username = "nobody";
            login.Password = LoginBL.CreateMD5Hash("admin");
            Assert.False(LoginBL.CheckAccountBL(ref strMessage, login));
        }

        /// <summary>
        /// Page_Load is protected, so this subclass exposes it for the test to run without hosting
        /// a page.
        /// </summary>
        class UpdateMapPage : WC_UpdateMapUI
        {
            public void RunPageLoad() { Page_Load(this, EventArgs.Empty); }
        }

        [Fact]
        public void UpdateMapFindsTheVirtualRoutesBetweenCloseStops()
        {
            // UpdateMapBL never clears its static lists, so the exact count only holds if nothing
            // earlier in the run has added to them.
            new UpdateMapPage().RunPageLoad();
            Assert.Equal(2, UpdateMapBL.iCount);
            // BS06 is at (10.78, 106.63) and BS10 at (10.78, 106.628). Their distance is sqrt(0² +
            // 0.002²) = 0.002, which is within WALKING_DISTANCE 0.005. Each stop therefore links
            // to the other, giving one entry in each direction.
            Assert.Equal(new[] { "BS06", "BS10" }, UpdateMapBL.arrVirtualRoute_BSBegin);
            Assert.Equal(new[] { "BS10", "BS06" }, UpdateMapBL.arrVirtualRoute_BSEnd);
            Assert.Equal(new[] { 106.63f, 106.628f }, UpdateMapBL.arrVirtualRoute_BSBegin_CoorY);
            Assert.Equal(new[] { 106.628f, 106.63f }, UpdateMapBL.arrVirtualRoute_BSEnd_CoorY);
            Assert.Equal(new[] { 10.78f, 10.78f }, UpdateMapBL.arrVirtualRoute_BSEnd_CoorX);
        }

        static string PathOf(DataTable dt)
        {
            // The starting stop has a DBNull route, which joins as an empty string, so it reads as
            // "BS01/".
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(row => row["BS_ID"] + "/" + row["BR_ID"]));
        }

        [Fact]
        public void EachPathProcedureAnswersItsOwnPathInOrder()
        {
            string strMessageLog = "";
            // The three procedures give different paths for the same BS01 to BS05 pair, each
            // listing stops in travel order with the route used to reach them.
            Assert.Equal("BS01/,BS07/2,BS08/2,BS09/3,BS05/3", PathOf(BusStopDA.ViewDetailShortestPathDA(ref strMessageLog, "BS01", "BS05")));
            Assert.Equal("BS01/,BS06/3,BS05/2", PathOf(BusStopDA.ViewDetailAtLeastBSDA(ref strMessageLog, "BS01", "BS05")));
            Assert.Equal("BS01/,BS02/1,BS03/1,BS04/1,BS05/1", PathOf(BusStopDA.ViewDetailAtLeastRouteDA(ref strMessageLog, "BS01", "BS05")));
            // An unreachable pair gives no rows and leaves the message empty rather than reporting
            // an error.
            Assert.Equal("", PathOf(BusStopDA.ViewDetailShortestPathDA(ref strMessageLog, "BS01", "BS10")));
            Assert.Equal("", strMessageLog);
        }

        [Fact]
        public void RoutesOfAStopSharedByTwoRoutes()
        {
            string strMessageLog = "";
            DataTable dt = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, "BS08");
            // The boxed values are compared as long, so BR_ID must come back as a 64-bit integer;
            // int values would not be equal.
            Assert.Equal(new object[] { 2L, 3L }, dt.Rows.Cast<DataRow>().Select(row => row["BR_ID"]));
        }
    }
}
