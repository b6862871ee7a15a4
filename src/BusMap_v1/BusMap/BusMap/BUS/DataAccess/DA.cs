/*
 * Runs bus-stop stored procedures and turns the result tables into BusStopDTO objects. Reads go
 * through BusStopDA or ExecuteDA, and ToBusStopList then maps each row into a DTO. Writes go
 * through ExecuteBusStop and ExecuteOrThrow. Both paths share ExecuteDA's convention: on success
 * it returns a table and sets an empty message, and on failure it returns null and sets the error
 * text. Reads drop that message, so a failed query looks like an empty result. Writes turn any
 * non-empty message into an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataAccess
{
    //Dịch vụ truy xuất dữ liệu trạm: chuyển kết quả các thủ tục thành BusStopDTO
    public class DA
    {
        public List<BusStopDTO> LoadAllBusStop()
        {
            // The message is discarded, so a failed load returns an empty list, because
            // ToBusStopList maps a null table to an empty list.
            string strMessageLog = "";
            return ToBusStopList(BusStopDA.LoadAllBusStopDA(ref strMessageLog));
        }

        public List<BusStopDTO> LoadSearchBustopAsName(string strBusStopName)
        {
            // The name match itself is done by the procedure, and failure gives an empty list in
            // the same way.
            string strMessageLog = "";
            return ToBusStopList(BusStopDA.ViewBusStopDetailByNameDA(ref strMessageLog, strBusStopName));
        }

        //Trạm không có trong hệ thống: trả về BusStopDTO rỗng
        public BusStopDTO LoadBustopByID(string strBusStopID)
        {
            string strMessageLog = "";
            List<BusStopDTO> lstBusStop = ToBusStopList(BusStopDA.LoadBusStopDetailDA(ref strMessageLog, strBusStopID));
            // Only the first row is used. An unknown id and a failed query both give a new
            // BusStopDTO with default fields.
            return lstBusStop.Count > 0 ? lstBusStop[0] : new BusStopDTO();
        }

        public void InsertBusStop(BusStopDTO bs)
        {
            ExecuteBusStop("SP_INSERTBUSSTOP", bs);
        }

        public void UpdateBusStop(BusStopDTO bs)
        {
            ExecuteBusStop("SP_UPDATEBUSSTOP", bs);
        }

        public void UpdateBusStopStatus(BusStopDTO bs, int iStatus)
        {
            // Only the id is read from bs, and the new status comes from iStatus, not
            // bs.BusStopStatus.
            ExecuteOrThrow("SP_UPDATEBUSSTOPSTATUS", Parameter("@BS_ID", SqlDbType.NVarChar, 10, bs.BusStopID),
                Parameter("@BS_STATUS", SqlDbType.Int, 0, iStatus));
        }

        //Các trạm của một tuyến, theo thứ tự trên tuyến
        public static List<BusStopDTO> loadBusStopByRouteID(int iRouteID)
        {
            string strMessageLog = "";
            // ToBusStopList keeps row order, so the route order is whatever order the procedure
            // returns.
            return ToBusStopList(ExecuteDA(ref strMessageLog, "SP_VIEWLISTBUSSTOP_BY_BUSROUTE", Parameter("@BR_ID", SqlDbType.Int, 0, iRouteID)));
        }

        //Gọi thủ tục với các parameter, như BusStopDA: lỗi ghi vào strMessageLog và trả về null
        public static DataTable ExecuteDA(ref string strMessageLog, string strProcedure, params SqlParameter[] arrParameter)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            SqlCommand SqlCmd = new SqlCommand(strProcedure, SqlConn);
            SqlCmd.Parameters.AddRange(arrParameter);
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                // Fill opens a closed connection itself, so no explicit Open is needed.
                SqlAdap.Fill(dt);
                // The message is cleared here because ExecuteOrThrow treats an empty message as
                // the only sign of success.
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                // Null is the failure signal that ToBusStopList checks for.
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        public static SqlParameter Parameter(string strName, SqlDbType type, int iSize, object value)
        {
            // The size only matters for the NVarChar parameters, and callers pass 0 for Int and
            // Float.
            SqlParameter param = new SqlParameter(strName, type, iSize);
            param.Value = value;
            return param;
        }

        private static void ExecuteBusStop(string strProcedure, BusStopDTO bs)
        {
            // Insert and update send the same five fields. The declared sizes cap the id at 10
            // characters and the name at 100.
            ExecuteOrThrow(strProcedure, Parameter("@BS_ID", SqlDbType.NVarChar, 10, bs.BusStopID),
                Parameter("@BS_NAME", SqlDbType.NVarChar, 100, bs.BusStopName), Parameter("@BS_COORX", SqlDbType.Float, 0, bs.BusStopCoorX),
                Parameter("@BS_COORY", SqlDbType.Float, 0, bs.BusStopCoorY), Parameter("@BS_STATUS", SqlDbType.Int, 0, bs.BusStopStatus));
        }

        //Thủ tục ghi dữ liệu: lỗi được ném ra cho tầng nghiệp vụ
        private static void ExecuteOrThrow(string strProcedure, params SqlParameter[] arrParameter)
        {
            string strMessageLog = "";
            ExecuteDA(ref strMessageLog, strProcedure, arrParameter);
            // For example, a key violation on SP_INSERTBUSSTOP becomes an Exception carrying the
            // SQL Server message.
            if (strMessageLog != "") throw new Exception(strMessageLog);
        }

        private static List<BusStopDTO> ToBusStopList(DataTable dt)
        {
            List<BusStopDTO> lstBusStop = new List<BusStopDTO>();
            if (dt == null) return lstBusStop;
            foreach (DataRow row in dt.Rows)
            {
                BusStopDTO bs = new BusStopDTO();
                bs.BusStopID = row["BS_ID"].ToString();
                bs.BusStopName = row["BS_NAME"].ToString();
                // Convert.ToSingle throws on DBNull, so one stop with a null coordinate makes the
                // whole read throw rather than return a partial list.
                bs.BusStopCoorX = Convert.ToSingle(row["BS_COORX"]);
                bs.BusStopCoorY = Convert.ToSingle(row["BS_COORY"]);
                bs.BusStopStatus = Convert.ToInt32(row["BS_STATUS"]);
                lstBusStop.Add(bs);
            }
            return lstBusStop;
        }
    }
}
