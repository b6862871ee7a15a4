/*
 * Holds one bus stop's ID, name, X and Y coordinates and status in private fields, exposed through
 * plain get/set properties that make no checks.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class BusStopDTO
    {
        //Khai báo biến
        private string strBusStopID;
        private string strBusStopName;
        /// <summary>
        /// Stored as float, so a value near 100 keeps only about five decimal places, which is
        /// still fine-grained next to the 0.005 walking distance that UpdateMapBL compares against.
        /// </summary>
        private float fBusStopCoorX;
        private float fBusStopCoorY;
        private int iBusStopStatus;
        //Các hàm getter,setter
        public string BusStopID
        {
            get { return strBusStopID; }
            set { strBusStopID = value;}
        }

        public string BusStopName
        {
            get { return strBusStopName; }
            set { strBusStopName = value;}
        }

        public float BusStopCoorX
        {
            get { return fBusStopCoorX; }
            set { fBusStopCoorX = value;}
        }

        public float BusStopCoorY
        {
            get { return fBusStopCoorY; }
            set { fBusStopCoorY = value;}
        }

        //1: mở, 2: khóa, khác: đã xóa
        public int BusStopStatus
        {
            get { return iBusStopStatus; }
            set { iBusStopStatus = value;}
        }
    }
}
