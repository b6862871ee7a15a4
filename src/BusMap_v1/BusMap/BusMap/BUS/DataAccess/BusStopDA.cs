/*
 * Static data-access methods, each running one stored procedure and returning its result set as a
 * DataTable. Every call builds its own connection from cConnectDB's connection string and its own
 * command, binds any stop IDs or name as sized NVarChar parameters, and lets SqlDataAdapter.Fill
 * run the query. Errors come back through the ref message string rather than as exceptions. On
 * success the string is empty and a table is returned; on failure it holds the exception text and
 * the method returns null, so callers must check before using the result. No state is shared
 * between calls.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataAccess
{
    public class BusStopDA
    {
        //Phuong thuc load all bus stop
        public static DataTable LoadAllBusStopDA(ref string strMessageLog)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // No parameters are bound here, so the rows depend only on what SP_VIEWLISTBUSSTOP
            // selects.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWLISTBUSSTOP");
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                // Fill opens the closed connection itself, runs the procedure, creates dt's
                // columns from the result schema and adds one row per result row; a result set
                // with no rows gives an empty table, not null.
                SqlAdap.Fill(dt);
                // Callers test this string, so it is cleared on success: an empty string means the
                // returned table can be used.
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                // Any failure, such as a connection error, an unknown procedure or a parameter
                // problem, ends here: the exception text goes to the caller and null is returned
                // instead of a partial table.
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc load bus stop detail
        public static DataTable LoadBusStopDetailDA(ref string strMessageLog, String strBusStopID)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // The ID is bound as NVarChar(10), so a longer value is cut to 10 characters before it
            // reaches the procedure. A null ID is not sent as DBNull, so the procedure reports the
            // parameter as missing, Fill throws, and the caller gets null with that message.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWBUSSTOPDETAILBYID");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc xem Bus Stop Detail theo BS_Name
        public static DataTable ViewBusStopDetailByNameDA(ref string strMessageLog, String strBusStopName)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // The name is bound as NVarChar(100), so names up to 100 characters pass whole; how
            // the name is matched against stops is left entirely to SP_VIEWBUSSTOPDETAILBYNAME.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAME");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_NAME", SqlDbType.NVarChar, 100)).Value = strBusStopName;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc xem listroute gan nhat
        public static DataTable ViewDetailAtLeastRouteDA(ref string strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // Begin and end IDs are bound in that order as @BS_STARTED_ID and @BS_END_ID, each as
            // NVarChar(10); swapping the two arguments swaps which stop the procedure receives as
            // the start.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWDETAILatleastroute");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            SqlCmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc xem bus stop gan nhat
        public static DataTable ViewDetailAtLeastBSDA(ref string strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // Same two-ID parameter shape as ViewDetailAtLeastRouteDA; only the procedure name
            // differs, so a change to the ID type or size has to be made in all three methods.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWDETAILatleastbs");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            SqlCmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc xem shortest path det
        public static DataTable ViewDetailShortestPathDA(ref string strMessageLog, String strBusStopID_Begin, String strBusStopID_End)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // Again the begin/end pair as NVarChar(10); the result columns are whatever
            // SP_VIEWDETAILSHORTESTPATH selects.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWDETAILSHORTESTPATH");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            SqlCmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }

        //Phuong thuc xem listroute gan nhat by bustop
        public static DataTable ViewListRoute_ByBusStop(ref string strMessageLog, String strBusStopID)
        {
            cConnectDB DBObj = new cConnectDB();
            DataTable dt = new DataTable();

            //Tạo kết nối đến database
            SqlConnection SqlConn = new SqlConnection(DBObj.GetConnect());
            // Runs SP_VIEWLISTBUSSTOP_BY_BUSSTOP with a single @BS_ID, bound the same way as in
            // LoadBusStopDetailDA.
            SqlCommand SqlCmd = new SqlCommand("SP_VIEWLISTBUSSTOP_BY_BUSSTOP");
            //Tạo parameter
            SqlCmd.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            SqlCmd.Connection = SqlConn;
            //Gọi thủ tục
            SqlCmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter SqlAdap = new SqlDataAdapter(SqlCmd);
            try
            {
                SqlAdap.Fill(dt);
                strMessageLog = "";
            }
            catch (System.Exception exc)
            {
                strMessageLog = exc.Message;
                return null;
            }
            SqlConn.Close();
            return dt;
        }
    }
}
