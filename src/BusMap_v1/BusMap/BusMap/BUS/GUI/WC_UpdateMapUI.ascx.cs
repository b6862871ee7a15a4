/*
 * On every load, rebuilds UpdateMapBL's shared virtual-route data from the current bus stop list.
 * It continues only when FindBusPathBL.LoadAllBusStopBL reports an empty message. It then clears
 * the six begin/end ID and coordinate lists and resets iCount, so no entries from an earlier load
 * remain. Finally, each row of loadBusStopListBL's table is passed to UpdateVirtualRouteBL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;
using System.Data;

namespace BusMapProject.BUS.GUI
{
    public class WC_UpdateMapUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strMessage = "";
            string strMessageLog = "";
            FindBusPathBL.LoadAllBusStopBL(ref strMessage);
            if (strMessage == "")
            {
                UpdateMapBL.arrVirtualRoute_BSBegin.Clear();
                UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.Clear();
                UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.Clear();
                UpdateMapBL.arrVirtualRoute_BSEnd.Clear();
                UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.Clear();
                UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.Clear();
                UpdateMapBL.iCount = 0;


                DataTable dtbBusStopList = FindBusPathBL.loadBusStopListBL();

                foreach (DataRow row in dtbBusStopList.Rows)
                {
                    UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog, row);
                }
            }
        }
    }
}
