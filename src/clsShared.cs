/*
 * Provides static data access and helpers around one shared OleDb connection to the Jet database
 * Data.dat in the working directory. SetDBConn opens that connection, and every query method here
 * depends on it, so it must run first. The query methods fill DataTables of users, load
 * non-deleted auctions into the static AuctionsList, or return one item's row as an object array.
 * ExecSQL runs parameterized statements. PlaySound plays an audio file on a new thread.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Microsoft.DirectX.AudioVideoPlayback;

namespace DraraLin
{
    static class clsShared
    {

        const string strConn = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\Data.dat;Jet OLEDB:Database Password=YOUR_DATABASE_PASSWORD";

        /// <summary>
        /// Null until SetDBConn runs, and shared by every query below.
        /// </summary>
        public static OleDbConnection gConn;
        public static clsAuctionsCollection AuctionsList;

        public static void SetDBConn()
        {
            gConn = new OleDbConnection(strConn);
            gConn.Open();
        }

        public static DataTable GetUsersData()
        {
            DataTable data = new DataTable("eBayUsers");
            string strSQL = "SELECT * FROM USERS";
            OleDbDataAdapter adap = new OleDbDataAdapter(strSQL,gConn);
            adap.Fill(data);
            return data;
        }
        public static DataTable GetUserData(int nUserID)
        {
            DataTable data = new DataTable("eBayUsers");
            string strSQL = "SELECT * FROM USERS where id="+ nUserID.ToString() ;
            OleDbDataAdapter adap = new OleDbDataAdapter(strSQL, gConn);
            adap.Fill(data);
            return data;
        }
        public static DataTable GetLinkedUsersData()
        {
            DataTable data = new DataTable("eBayUsers");
            string strSQL = "SELECT * FROM USERS where Linked = yes";
            OleDbDataAdapter adap = new OleDbDataAdapter(strSQL, gConn);
            adap.Fill(data);
            return data;
        }

        public static void GetAuctionsData()
        {
             // Replaces any previous list, so a reload discards the earlier in-memory clsAuction
             // objects.
             AuctionsList = new clsAuctionsCollection();

            string strSQL = "SELECT ItemNo,UserID,SnipeAmount,BidPlaced,Expired FROM vwItems Where Deleted=0";
            OleDbCommand cmd = new OleDbCommand(strSQL,gConn);
            OleDbDataReader rd = cmd.ExecuteReader();
            while (rd.Read())
            {
                // Columns are read by position in the SELECT order: 0 ItemNo as a string, 1
                // UserID, 2 SnipeAmount, 3 BidPlaced, 4 Expired.
                clsAuction clsCUR = new clsAuction(rd[0].ToString(), Convert.ToInt32(rd[1]), Convert.ToBoolean(rd[3]), Convert.ToBoolean(rd[4]));
                clsCUR.SnipeAmount = Convert.ToDouble(rd[2]);
                // Each loaded auction starts with the current time as its next update time.
                clsCUR.dtNextUpdate = DateTime.Now;
                AuctionsList.Add(clsCUR);
            }
            rd.Close();
        }

        public static object[] GetAuctionsData(string strItemID)
        {
            // The ID is concatenated into the SQL, so only non-empty strings of the digits 0 to 9
            // get through. For example, "12345" passes and "12a45" returns null.
            if (string.IsNullOrEmpty(strItemID))
                return null;
            foreach (char ch in strItemID)
            {
                if (ch < '0' || ch > '9')
                    return null;
            }

            string strSQL = "SELECT * FROM vwItems Where ItemNo=" + strItemID;
            OleDbCommand cmd = new OleDbCommand(strSQL, gConn);
            OleDbDataReader rd = cmd.ExecuteReader();
            // Only the first matching row is returned, and the reader is closed before returning.
            // If nothing matches, the method returns null.
            while (rd.Read())
            {
                object[] objColumns = new object[rd.FieldCount];
                rd.GetValues(objColumns);

                rd.Close();
                return objColumns;
            }
            rd.Close();
            return null;
        }

        public static void PlaySound(string strFile)
        {
            // A null, empty or nonexistent path is ignored without error.
            if (strFile == "" || !File.Exists(strFile))
                return;

            clsPlaySound clsPly = new clsPlaySound(strFile);
            // Playback runs on its own thread, so the caller is not blocked.
            Thread oTh = new Thread(clsPly.PlaySound);
            oTh.Start();
        }

        public static void ExecSQL(string strSQL, params object[] aParams)
        {
                OleDbCommand cmd = new OleDbCommand(strSQL, gConn);
                foreach (object oParam in aParams)
                    cmd.Parameters.AddWithValue("?", oParam);
                cmd.ExecuteNonQuery();
        }
  }
}
