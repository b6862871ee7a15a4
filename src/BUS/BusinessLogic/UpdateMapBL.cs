using System;
using System.Collections.Generic;
using System.Data;

namespace BusMapProject.BUS.BusinessLogic
{
    //Tuyến ảo: đoạn đi bộ giữa hai trạm đủ gần để đổi xe
    public class UpdateMapBL
    {
        //Khoảng cách đi bộ tối đa giữa hai trạm, theo đơn vị tọa độ
        public const double WALKING_DISTANCE = 0.005;

        public static List<string> arrVirtualRoute_BSBegin = new List<string>();
        public static List<float> arrVirtualRoute_BSBegin_CoorX = new List<float>();
        public static List<float> arrVirtualRoute_BSBegin_CoorY = new List<float>();
        public static List<string> arrVirtualRoute_BSEnd = new List<string>();
        public static List<float> arrVirtualRoute_BSEnd_CoorX = new List<float>();
        public static List<float> arrVirtualRoute_BSEnd_CoorY = new List<float>();
        public static int iCount = 0;

        //Thêm tuyến ảo từ trạm row đến mỗi trạm khác trong khoảng cách đi bộ
        public static void UpdateVirtualRouteBL(ref string strMessageLog, DataRow row)
        {
            try
            {
                float fBeginX = Convert.ToSingle(row["BS_COORX"]);
                float fBeginY = Convert.ToSingle(row["BS_COORY"]);
                foreach (DataRow rowEnd in FindBusPathBL.loadBusStopListBL().Rows)
                {
                    float fEndX = Convert.ToSingle(rowEnd["BS_COORX"]);
                    float fEndY = Convert.ToSingle(rowEnd["BS_COORY"]);
                    if (rowEnd["BS_ID"].Equals(row["BS_ID"]) || Math.Sqrt(Math.Pow(fEndX - fBeginX, 2) + Math.Pow(fEndY - fBeginY, 2)) > WALKING_DISTANCE)
                        continue;
                    arrVirtualRoute_BSBegin.Add(row["BS_ID"].ToString());
                    arrVirtualRoute_BSBegin_CoorX.Add(fBeginX);
                    arrVirtualRoute_BSBegin_CoorY.Add(fBeginY);
                    arrVirtualRoute_BSEnd.Add(rowEnd["BS_ID"].ToString());
                    arrVirtualRoute_BSEnd_CoorX.Add(fEndX);
                    arrVirtualRoute_BSEnd_CoorY.Add(fEndY);
                    iCount++;
                }
            }
            catch (Exception exc)
            {
                strMessageLog = exc.Message;
            }
        }
    }
}
