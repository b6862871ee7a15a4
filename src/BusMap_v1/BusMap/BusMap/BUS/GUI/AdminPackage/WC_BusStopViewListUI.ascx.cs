/*
 * Code-behind that exposes the bus stop list to client script through Ajax methods, all reading
 * shared static state in ProcessingBUSSTOPClass. The three loadAllBusStop methods walk the same
 * bslist in the same order, so index i in the ID, X and Y arrays refers to one stop as long as the
 * list does not change between the calls. load fills the shared detail object through BSLAB, and
 * LoadBusStopDetailType then reads one field of it per call.
 */
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;
using Ajax;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_BusStopViewListUI : System.Web.UI.UserControl
    {
        public void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopViewListUI));
            
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopInfo()
        {
            List<string> arrID = new List<string>();
            foreach(BusMapProject.BUS.DataTransferObject.BusStopDTO busstop in BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.bslist)
            {
                arrID.Add(busstop.BusStopID);
            }
            return arrID.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorX()
        {
            List<float> arrCoorX = new List<float>();
            foreach(BusMapProject.BUS.DataTransferObject.BusStopDTO busstop in BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.bslist)
            {
                arrCoorX.Add(busstop.BusStopCoorX);
            }
            return arrCoorX.ToArray();
        }
        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorY()
        {
            List<float> arrCoorY = new List<float>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO busstop in BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.bslist)
            {
                arrCoorY.Add(busstop.BusStopCoorY);
            }
            return arrCoorY.ToArray();
        }
        [Ajax.AjaxMethod]
        public string LoadBusStopByBRID(int n)
        {
            return BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.LoadBSbyBRID(n);
        }
        [Ajax.AjaxMethod]
        public void load(string n)
        {
            BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.BSLAB(n);
        }
        [Ajax.AjaxMethod]
        public string LoadBusStopDetailType(int type)
        {
            BusMapProject.BUS.DataTransferObject.BusStopDTO tmp = BusMapProject.BUS.BusinessLogic.ProcessingBUSSTOPClass.detail;
            // type picks the field: 1 ID, 2 name, 3 X, 4 Y, 5 status, each returned as a string,
            // and any other number gives "". For example, type 3 with X = 10.5 returns "10.5",
            // formatted with the current culture.
            if (type == 1)
                return tmp.BusStopID;
            else if (type == 2)
                return tmp.BusStopName;
            else if (type == 3)
                return tmp.BusStopCoorX.ToString();
            else if (type == 4)
                return tmp.BusStopCoorY.ToString();
            else if (type == 5)
                return tmp.BusStopStatus.ToString();
            else return "";
        }
    }
}
