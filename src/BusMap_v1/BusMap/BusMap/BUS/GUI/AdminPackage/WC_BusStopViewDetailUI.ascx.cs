/*
 * Code-behind for an admin user control that works on one bus stop. On postback it reloads the
 * stop currently held in ProcessingBUSSTOPClass.detail through BSLAB. UpdateBusStop builds a
 * BusStopDTO from the client's values and returns ProcessingBUSSTOPClass.UpdateBusStop's string to
 * the client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_BusStopViewDetailUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopViewDetailUI));
            if (Page.IsPostBack)
            {
                if (BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.detail.BusStopID != null)
                {
                    BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.BSLAB(BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.detail.BusStopID);
                }
            }
        }
        [Ajax.AjaxMethod]
        public string UpdateBusStop(string id,string StrName, string coord ,int iStatus)
        {
            // coord must be "x,y": "10.5,106.7" gives x = 10.5 and y = 106.7. A missing comma or a
            // non-number throws.
            string [] array = coord.Split(',');
            float x = float.Parse(array[0]);
            float y = float.Parse(array[1]);
            BusMapProject.BUS.DataTransferObject.BusStopDTO busstop = new BusMapProject.BUS.DataTransferObject.BusStopDTO();
            busstop.BusStopID = id;
            busstop.BusStopName = StrName;
            busstop.BusStopCoorX = x;
            busstop.BusStopCoorY = y;
            busstop.BusStopStatus = iStatus;
            return BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.UpdateBusStop(busstop);
        }
    }
}
