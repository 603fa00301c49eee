/*
 * Tracks one eBay listing for a stored user. The constructor loads the user's name, password and
 * token through clsShared.GetUserData, fetches the item and saves its picture. Update fetches item
 * data on a worker thread while pumping UI messages, raises OnAuctionUpdated with action 0, then
 * writes state to the Items table. Log messages go out through the same event with action 1.
 * Status is derived from the listing state, the snipe amount and whether a bid was placed. Setting
 * a positive SnipeAmount on an active listing starts a clsPlaceBid, whose log events are relayed
 * and may play sounds.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using eBay.Service.Call;
using eBay.Service.Core.Soap;
using eBay.Service.Core.Sdk;
using System.Data;
using System.Data.OleDb;
using System.Security.Policy;
using System.Security.Cryptography;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Threading;

namespace DraraLin
{
    public class clsAuction
    {
        /// <summary>
        /// Values produced by the Status property. Save stores the chosen name in the LastStatus
        /// column.
        /// </summary>
        public enum AuctionStatus
        {
            Active, 
            ActiveWatched,
            EarlyEnded,
            EndedOutbid,
            EndedWon,
            Ended,
            Unknown
        }

        public event AuctionUpdateEventHandler OnAuctionUpdated;
        public delegate void AuctionUpdateEventHandler(object sender, AuctionUpdateHandler e);

        /// <summary>
        /// Event payload. nAction 0 marks a refresh raised by Update. nAction 1 marks a log line in
        /// strLog, coming from Logger or the sniper relay. strLog is left unset for action 0.
        /// </summary>
        public struct AuctionUpdateHandler
        {
            public int nAction;
            public string strAuctionID;
            public clsAuction Auction;
            public string strLog;
        }

        public string strLastLog;
        public string strLastStatus = "";
        public string strLastError = "";

        public System.DateTime dtNextUpdate;
        private clsPlaceBid BidSniper;

        public string strItemID;
        public string strItemName;
        public string strUserToken;

        public string strUserName;
        public string strUserPass;

        private double dSnipeAmount;
        public double dPlacedBidAmount;

        public bool bBidPlaced, bSniping;
        public bool bExpired;
        public int nItemIndex;

        eBay.Service.Core.Soap.ItemType eBayItem;
        eBay.Service.Core.Soap.ItemType prevEBayItem;

        bool bIsInitializing = true;

        /// <summary>
        /// Reading ItemID throws while eBayItem is null, and the catch skips the copy. So after a
        /// failed Update the getter still returns the last item fetched, and it returns null only
        /// if no fetch has ever succeeded.
        /// </summary>
        public eBay.Service.Core.Soap.ItemType EBayItem
        {
            get
            {
                try
                {
                    string strItemID = this.eBayItem.ItemID;
                    this.prevEBayItem = eBayItem;
                }
                catch
                {
                }

                return this.prevEBayItem;
            }
            set
            {
                eBayItem = value;
            }
        }

        /// <summary>
        /// The value is stored before Status is read, because Status reports ActiveWatched only
        /// when dSnipeAmount is non-zero. The null check keeps a second sniper from starting. Zero
        /// or negative amounts never start one.
        /// </summary>
        public double SnipeAmount
        {
            set
            {
                dSnipeAmount = value;

                if (dSnipeAmount > 0 && Status == AuctionStatus.ActiveWatched && BidSniper == null)
                {
                    StartSniping();
                }
            }
            get
            {
                return this.dSnipeAmount;
            }
        }

        /// <summary>
        /// This and the other item-backed properties below throw while no item has been fetched,
        /// since EBayItem is then null.
        /// </summary>
        public double CurrentValue
        {
            get
            {
                return this.EBayItem.SellingStatus.CurrentPrice.Value;
            }
        }

        public int BidsCount
        {
            get
            {
                return this.EBayItem.SellingStatus.BidCount;
            }
        }

        public string ItemDescription
        {
            get
            {
                return this.EBayItem.Description;
            }
        }


        public string SellerID
        {
            get
            {
                return this.EBayItem.Seller.UserID;
            }
        }


        public string ItemURL
        {
            get
            {
                return this.EBayItem.ListingDetails.ViewItemURL;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return this.EBayItem.ListingDetails.StartTime;
            }
        }

        public double MinimumToBid
        {
            get
            {
                return this.EBayItem.SellingStatus.MinimumToBid.Value;
            }
        }


        /// <summary>
        /// Returns an empty string when nobody has bid, so a comparison with a non-empty user name
        /// is false.
        /// </summary>
        public string HighBidder
        {
            get
            {
                if (EBayItem.SellingStatus.HighBidder == null)
                    return "";
                else
                    return EBayItem.SellingStatus.HighBidder.UserID;
            }
        }

        /// <summary>
        /// Columns 1 to 3 of the first user row hold the name, password and token. With no row, a
        /// message is shown and the fields stay at their defaults.
        /// </summary>
        public clsAuction(string strAuctionID, int nUserID, bool bBidPlaced, bool bExpired)
        {

            DataTable data = clsShared.GetUserData(nUserID);

            if (data.Rows.Count == 0)
            {
                MessageBox.Show("Could not found a user for this auction");
                return;
            }

            this.bBidPlaced = bBidPlaced;
            this.strItemID = strAuctionID;
            this.bExpired = bExpired;
            this.strUserName = data.Rows[0].ItemArray[1].ToString();
            this.strUserPass = data.Rows[0].ItemArray[2].ToString();
            this.strUserToken = data.Rows[0].ItemArray[3].ToString();

            // bIsInitializing is still true here, so this Update neither raises OnAuctionUpdated
            // nor saves.
            Update();

            // The picture is fetched only when there is item data and no file named after the item
            // ID exists yet.
            if (EBayItem != null && !System.IO.File.Exists(@".\Images\" + strItemID))
            {
                SaveImage();
            }

            // From here on, each Update raises the event and writes to the database.
            bIsInitializing = false;
        }

        /// <summary>
        /// Polls the worker thread and calls DoEvents until it ends, so the caller blocks while the
        /// UI keeps processing messages. eBayItem is overwritten even with null; the EBayItem
        /// getter then falls back to the previous item. On failure, the error is logged and a sound
        /// is played, with no event and no save.
        /// </summary>
        public void Update()
        {
            clsEBayItem oItm = new clsEBayItem();
            oItm.strItemID = strItemID;
            oItm.strUserToken = strUserToken;

            System.Threading.Thread oGetItem = new System.Threading.Thread(new System.Threading.ThreadStart(oItm.GeteBayItemThread));

            oGetItem.Start();

            while (oGetItem.IsAlive)
            {
                System.Windows.Forms.Application.DoEvents();
            }

            this.eBayItem = oItm.eBayItem;

            if (oItm.eBayItem == null)
            {
                Logger("Err:Error retrieving the item data");
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                return;
            }

            strItemName = this.eBayItem.Title;

            if (bIsInitializing)
                return;

            if (OnAuctionUpdated != null)
            {
                AuctionUpdateHandler oUpd = new AuctionUpdateHandler();
                oUpd.Auction = this;
                oUpd.nAction = 0;
                oUpd.strAuctionID = strItemID;

                OnAuctionUpdated(this, oUpd);
            }

            Save();
        }

        /// <summary>
        /// Refreshes first so HighBidder reflects the final listing. Both branches mark the auction
        /// expired. Save then replaces strLastStatus with the Status name, so "Won" or "Not Win" is
        /// not what reaches the database.
        /// </summary>
        public void CheckIfWin()
        {
            this.Update();

            if (HighBidder == strUserName)
            {
                Logger("** Congratulations ! You are the winner.");

                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndWon);
                this.strLastStatus = "Won";
                this.bExpired = true;
            }
            else
            {
                Logger("** Bad news ! You've lost this bid.");
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndNotWin);
                this.strLastStatus = "Not Win";
                this.bExpired = true;
            }

            this.Save();
        }



        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void Logger(string strLog)
        {
            if (OnAuctionUpdated != null)
            {
                AuctionUpdateHandler oUpd = new AuctionUpdateHandler();
                oUpd.Auction = this;
                oUpd.nAction = 1;
                oUpd.strLog = strLog;
                oUpd.strAuctionID = strItemID;
                
                OnAuctionUpdated(this, oUpd);
            }
        }

        /// <summary>
        /// The order of the checks matters. An active listing is split only by the snipe amount. An
        /// ended one with no high bidder is Ended. AdminEnded wins over the won and outbid checks.
        /// Example: ended, a high bidder named like strUserName, bBidPlaced true gives EndedWon.
        /// With bBidPlaced false it gives Unknown.
        /// </summary>
        public AuctionStatus Status
        {
            get
            {
                if (EBayItem == null)
                    return AuctionStatus.Unknown;
                else if (EBayItem.SellingStatus.ListingStatus == ListingStatusCodeType.Active)
                {
                    if (this.dSnipeAmount == 0)
                        return AuctionStatus.Active;
                    else
                        return AuctionStatus.ActiveWatched;
                }
                else if (EBayItem.SellingStatus.HighBidder == null)
                    return AuctionStatus.Ended;
                else if (EBayItem.SellingStatus.AdminEnded)
                    return AuctionStatus.EarlyEnded;
                else if (this.bBidPlaced && strUserName == EBayItem.SellingStatus.HighBidder.UserID)
                    return AuctionStatus.EndedWon;
                else  if (this.bBidPlaced && strUserName != EBayItem.SellingStatus.HighBidder.UserID)
                    return AuctionStatus.EndedOutbid;
                else
                    return AuctionStatus.Unknown;

            }
        }

        public System.DateTime GetItemEndTime()
        {
            // The listing end time is converted from UTC to the machine's local zone.
            DateTime ebayDate = TimeZoneInfo.ConvertTimeFromUtc(EBayItem.ListingDetails.EndTime, TimeZoneInfo.Local);

            return ebayDate;
        }

        /// <summary>
        /// Example: 1 day, 2 hours, 3 minutes and 4 seconds left gives "1d 2h 3m 4s". A time
        /// already reached or past gives "0".
        /// </summary>
        public string GetItemLeftTimeStr()
        {
            DateTime ebayDate = TimeZoneInfo.ConvertTimeFromUtc(EBayItem.ListingDetails.EndTime, TimeZoneInfo.Local);

            string strRetVal = "0";
            TimeSpan tms;

            
            // Local end time minus local now, so both sides are in the same zone.
            tms  = ebayDate - System.DateTime.Now;

            if (tms.TotalSeconds > 0)
                strRetVal = string.Format("{0}d {1}h {2}m {3}s", tms.Days.ToString("0"), tms.Hours.ToString("0"), tms.Minutes.ToString("0"), tms.Seconds.ToString("0"));

            return strRetVal;
        }

        /// <summary>
        /// The arguments must follow the order of the ? placeholders, because OleDb binds them by
        /// position. Booleans are stored as 0 or 1, and null strings as "".
        /// </summary>
        public void Save()
        {
            this.strLastStatus = Enum.GetName(typeof(AuctionStatus), Status);

            string strSQL = "UPDATE Items set Expired=?,Snipe=?,SnipeAmount=?,BidPlaced=?,PlacedBidAmount=?,LastStatus=?,LastError=? where ItemNo=?";

            ExecSQL(strSQL,
                Convert.ToInt32( this.bExpired),
                Convert.ToInt32(this.bSniping),
                this.dSnipeAmount,
                Convert.ToInt32(this.bBidPlaced),
                this.dPlacedBidAmount,
                this.strLastStatus ?? "",
                this.strLastError ?? "",
                this.strItemID ?? "");
        }

        /// <summary>
        /// A stock photo is preferred when the listing flags one. Otherwise the first picture URL
        /// is used. The file is named by the item ID with no extension, which is the name the
        /// constructor checks. Download or write errors are swallowed, leaving no file.
        /// </summary>
        public void SaveImage()
        {
            if (!System.IO.Directory.Exists(@".\Images\"))
                System.IO.Directory.CreateDirectory(@".\Images\");

            if (EBayItem.ProductListingDetails != null && EBayItem.ProductListingDetails.IncludeStockPhotoURL)
            {
                WebClient Client = new WebClient();

                try
                {
                    byte[] bData = Client.DownloadData(EBayItem.ProductListingDetails.StockPhotoURL);

                    using (FileStream sOut = new FileStream(@".\Images\" + strItemID, FileMode.Create))
                        sOut.Write(bData, 0, bData.Length);
                }
                catch
                { }
            }
            else if (EBayItem.PictureDetails.PictureURL.Count > 0)
            {
                WebClient Client2 = new WebClient();

                try
                {
                    byte[] bData = Client2.DownloadData(EBayItem.PictureDetails.PictureURL[0]);

                    using (FileStream sOut = new FileStream(@".\Images\" + strItemID, FileMode.Create))
                        sOut.Write(bData, 0, bData.Length);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Disposes any running sniper, then only flags the row as deleted rather than removing it.
        /// </summary>
        public void Delete()
        {
            if (this.BidSniper != null)
                this.BidSniper.Dispose();

            string strExecSQL = "UPDATE Items set Deleted = yes where ItemNo=?";
            ExecSQL(strExecSQL, this.strItemID ?? "");
        }

        /// <summary>
        /// Each parameter is added under the name "?". OleDb ignores the name and matches
        /// parameters to placeholders in the order they are added. The command runs on the shared
        /// connection clsShared.gConn.
        /// </summary>
        private void ExecSQL(string strSQL, params object[] aParams)
        {
            OleDbCommand Cmd = new OleDbCommand(strSQL, clsShared.gConn);
            foreach (object oParam in aParams)
                Cmd.Parameters.AddWithValue("?", oParam);
            Cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The log handler is attached before SnipeIt and Start, so messages raised during those
        /// calls reach BidSniper_SniperLogData.
        /// </summary>
        private void StartSniping()
        {
            this.BidSniper = new clsPlaceBid();
            this.BidSniper.SniperLogData += new clsPlaceBid.LogEventHandler(BidSniper_SniperLogData);

            BidSniper.SnipeIt(this);
            BidSniper.Start();
        }

        /// <summary>
        /// nStatus 1 plays the won sound and 2 plays the not-win sound; any other value plays
        /// nothing. Every message is kept in strLastLog and relayed as an action 1 event.
        /// </summary>
        void BidSniper_SniperLogData(object sender, clsPlaceBid.LoggerEventHandler e)
        {
            this.strLastLog = e.strLogData;

            switch (e.nStatus)
            {
                case 1:
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndWon);
                    break;
                case 2:
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndNotWin);
                    break;
            }

            if (OnAuctionUpdated != null)
            {
                AuctionUpdateHandler oUpd = new AuctionUpdateHandler();
                oUpd.Auction = this;
                oUpd.nAction = 1;
                oUpd.strLog = e.strLogData;
                oUpd.strAuctionID = strItemID;

                OnAuctionUpdated(this, oUpd);
            }
        }
        

        

    }
}
