/*
 * Runs one auction snipe as a timer-driven stage machine. SnipeIt prepares a stopped timer, and
 * Start makes it tick about once a second. Stage 0 opens the item page in the default browser when
 * the end nears. Stage 1 refreshes the auction and signs in through a clsExWb browser. Stage 2
 * places and confirms the bid in that same browser. Stage 3 waits until the auction is over and
 * asks it to check the result. Progress and errors are reported through the SniperLogData event.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DraraLin 
{
    public class clsPlaceBid
    {
            // Public Class Members
        
        public struct LoggerEventHandler
        {
            public string strItemID;
            public string strLogData;
            /// <summary>
            /// Logger never sets this, so subscribers always receive 0 here.
            /// </summary>
            public int nItemIndex;
            /// <summary>
            /// Calls to Logger in this class pass -1, 0, 3, 4, 5, 6 or 10.
            /// </summary>
            public int nStatus;
        }
        public delegate void LogEventHandler(object sender, LoggerEventHandler e);
        public event LogEventHandler SniperLogData;

        clsAuction Auction;

        /// <summary>
        /// Set to true only after SignIn reaches the item page; PlaceBid refuses to run while it is
        /// false.
        /// </summary>
        public bool bIsSignedIn;
        public bool bIsStarted;

        /// <summary>
        /// SignIn creates this browser and PlaceBid reuses it, so the bid form is read within the
        /// signed-in session.
        /// </summary>
        private clsExWb wb;

        Timer tmSniper;

        /// <summary>
        /// 0 waits to open the item page, 1 waits to sign in, 2 waits to bid, and 3 waits for the
        /// auction to end.
        /// </summary>
        private int nStage;

        /// <summary>
        /// Only builds the timer, leaves it disabled and resets the stage; ticking begins when
        /// Start is called. It must run before Start, Stop or Dispose, because all three use
        /// tmSniper.
        /// </summary>
        public bool SnipeIt(clsAuction Auction)
        {
            this.Auction = Auction;

            tmSniper = new Timer();
            // Each tick turns the timer off while it works and back on afterwards, so the
            // one-second gap is counted from the end of the previous tick's work.
            tmSniper.Interval = 1000;

            nStage = 0;

            tmSniper.Tick += new EventHandler(tmSniper_Tick);
            tmSniper.Enabled = false;
                        
            // Say That The Sniper Is Active
            Logger("Sniper started for item ", 10);

            return true;
        }

        void tmSniper_Tick(object sender, EventArgs e)
        {
            #region EndSnipeIt
            // Stage 3 returns before the timer is disabled, so the timer keeps ticking each second
            // until five seconds past the end time, then stops for good.
            if (nStage == 3)
            {
                DateTime dtEndTime = Auction.GetItemEndTime();
                
                if (dtEndTime.AddSeconds(5) <= DateTime.Now)
                {
                    tmSniper.Enabled = false;
                    Auction.CheckIfWin();
                }
                return;
            }
            #endregion

            // The timer is off while a stage runs because SignIn and PlaceBid pump messages
            // through Application.DoEvents, which could otherwise deliver another tick and
            // re-enter this handler mid-stage.
            tmSniper.Enabled = false;

            #region CheckForStages
            #region StageAttack
            if (nStage == 0)
            {
                DateTime dtEndTime = Auction.GetItemEndTime();
                // For example, with MinBidTime at 10 this fires once the end is at most 310
                // seconds away; stage 1 then fires at 130 seconds and stage 2 at 35 seconds.
                DateTime dtStageAttackTime = DateTime.Now.AddSeconds(
                    DraraLin.Properties.Settings.Default.MinBidTime + 300);
                
                if (dtEndTime <= dtStageAttackTime)
                {
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndCloseToEnd);

                    // Process.Start hands the address to the system's default browser, which is
                    // separate from the clsExWb browser used for bidding.
                    if (!DraraLin.Properties.Settings.Default.TestInv)
                    {
                        // Open The Page
                        System.Diagnostics.Process.Start(string.Format(@"http://rover.ebay.com/rover/1/711-53200-19255-0/1?type=2&campid=YOUR_CAMPAIGN_ID&toolid=10001&customid=&ext={0}&item={0}", Auction.strItemID));
                    }
                    else
                    {
                        // Open The Page
                        System.Diagnostics.Process.Start(Auction.ItemURL);
                    }

                    nStage = 1;
                }
            }
            #endregion
            #region StageSignInAndRemind
            else if (nStage == 1)
            {
                DateTime dtEndTime = Auction.GetItemEndTime();
                DateTime dtStageAttackTime = DateTime.Now.AddSeconds(
                    DraraLin.Properties.Settings.Default.MinBidTime + 120);

                if (dtEndTime <= dtStageAttackTime)
                {
                    // Refreshes the auction data so that the MinimumToBid check below uses current
                    // values.
                    Auction.Update();

                    #region CheckIfMaxIsOK
                    // First Check Here WE Dont Have Any Error With The Snipe AMount
                    if (Auction.SnipeAmount < Auction.MinimumToBid)
                    {
                        Logger("Err:Your max bid amount is lower than the minimum amount of the bid " +
                            "(" + Auction.MinimumToBid.ToString("0.00") + ")", 3);
                        // Sound Too
                        clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndOutBid);

                        // The modal box blocks this tick until it is dismissed, and the timer
                        // stays off meanwhile. The warning does not halt the stage: sign-in still
                        // goes ahead, and stage 2 checks the amount again.
                        MessageBox.Show(string.Format("The current bid for {0} has exceeded your snipe bid of {1} " +
                                    "If you do not raise your snipe bid, you will not be able to win the auction.",
                                    Auction.strItemName, Auction.SnipeAmount.ToString("0.00")));
                    }
                    #endregion

                    // If sign-in fails, nStage stays at 1 and the next tick tries again.
                    SignIn(DraraLin.Properties.Settings.Default.TestInv);

                    // Sign In IF Sign In OK then Stop Attack
                    if (bIsSignedIn)
                    {
                        nStage = 2;
                    }
                }
            }
            #endregion
            #region StagePlaceBid
            else if (nStage == 2)
            {
                DateTime dtEndTime = Auction.GetItemEndTime();
                DateTime dtStageAttackTime = DateTime.Now.AddSeconds(
                    DraraLin.Properties.Settings.Default.MinBidTime + 25);

                if (dtEndTime <= dtStageAttackTime)
                {
                    Auction.Update();

                    #region CheckIfMaxIsOK
                    // First Check Here WE Dont Have Any Error With The Snipe AMount
                    if (Auction.SnipeAmount < Auction.MinimumToBid)
                    {
                        // Below the minimum no bid is placed, yet the stage still moves to 3
                        // below, so each snipe makes at most one bid attempt.
                        Logger("Err:Your max bid amount is lower than the minimum amount of the bid " +
                            "(" + Auction.MinimumToBid.ToString("0.00") + ")", 3);
                        // Sound Too
                        clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndOutBid);
                    }
                    #endregion
                    else
                    {
                        #region Place The Bid
                        // The amount is copied first so that PlaceBid and the saved record use the
                        // same value.
                        Auction.dPlacedBidAmount = Auction.SnipeAmount;

                        if (PlaceBid())
                        {
                            Logger("Bid placed OK", 0);

                            // The auction is marked and saved only after the confirmation page was
                            // seen.
                            Auction.bBidPlaced = true;
                            Auction.Save();
                        }
                        else
                        {
                            clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);

                            Logger("Err: Bid could not be placed on", -1);
                        }
                        #endregion
                    }
                    // At any state go to  the stage 3
                    nStage = 3;
                }
            }
            #endregion
            #endregion

            tmSniper.Enabled = true;

            return;
        }

        #region cntrMethods
        /// <summary>
        /// Each message is tagged with the item name and ID, and subscribers run on the caller's
        /// thread, here the timer's UI thread.
        /// </summary>
        private void Logger(string strLog, int nStatus)
        {
            // Create the event handler data
            LoggerEventHandler teSniperLogData = new LoggerEventHandler();

            teSniperLogData.strItemID = Auction.strItemName + " - " + Auction.strItemID;
            teSniperLogData.strLogData = strLog;
            teSniperLogData.nStatus = nStatus;

            // See if anyone is subscribed
            // Call all Delegates in the SniperLogData EventHandler Multicast Delegate
            if (SniperLogData != null)
            {
                SniperLogData(this, teSniperLogData);
            }
        }

        /// <summary>
        /// Logs in through a fresh clsExWb and leaves it on the item page for PlaceBid. Each
        /// failure logs its own status (4 for the login page, 5 for the login itself, 6 for the
        /// item page) and returns with bIsSignedIn unchanged.
        /// </summary>
        private void SignIn(bool bTestEnv)
        {
            // Create The Browser
            if (wb != null)
                wb.Dispose();
            wb = new clsExWb();

            String strlgnURL;
            String varItemPath;

            if (bTestEnv)
            {
                strlgnURL = "http://signin.sandbox.ebay.com/ws/eBayISAPI.dll?SignIn";
                varItemPath = "http://cgi.sandbox.ebay.com/ws/eBayISAPI.dll?ViewItem&rd=1&item=" + Auction.strItemID;
            }
            else
            {
                strlgnURL = "http://signin.ebay.com/ws/eBayISAPI.dll?SignIn";
                varItemPath = "http://cgi.ebay.com/ws/eBayISAPI.dll?ViewItem&rd=1&item=" + Auction.strItemID;
            }

            HtmlElement FormlgIn = null;
            // Makes up to four tries. A timeout, or a landing away from the sign-in address,
            // replaces the browser before retrying; a loaded page without the matching form is
            // simply navigated again. For example, three timeouts followed by a found form succeed
            // on the fourth pass.
            for (int nCounts = 0; (nCounts < 4 && FormlgIn == null); nCounts++)
            {
                wb.Navigate(strlgnURL);

                if (!Wait(80) || !(wb.Url.AbsoluteUri.ToLower().Contains("ebayisapi.dll?signin")))
                {
                    wb.Dispose();
                    wb = new clsExWb();
                    continue;
                }

                for (int nFrmCount = 0; nFrmCount < wb.Document.Forms.Count; nFrmCount++)
                {
                    // The login form is recognised by its action attribute.
                    if (wb.Document.Forms[nFrmCount].GetAttribute("action").ToLower().Contains("ebayisapi.dll?co_partnerid"))
                    {
                        FormlgIn = wb.Document.Forms[nFrmCount];
                        break;
                    }
                }
            }

            if (FormlgIn == null)
            {
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                Logger("Err:Can not access the login page of eBay site", 4);

                return;
            }
            FormlgIn.GetElementsByTagName("input").GetElementsByName("userid")[0].SetAttribute("value", Auction.strUserName);
            FormlgIn.GetElementsByTagName("input").GetElementsByName("pass")[0].SetAttribute("value", Auction.strUserPass);

            FormlgIn.InvokeMember("submit");
            // Still being on a sign-in address after submitting is taken as a rejected login.
            if (!Wait(30) || wb.Url.AbsoluteUri.ToLower().Contains("ebayisapi.dll?signin"))
            {
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                Logger("Err:Can not login to eBay site", 5);

                return;
            }
            wb.Navigate(varItemPath);
            // The item ID appearing in the final address confirms that the page opened.
            if (!Wait(40) || !wb.Url.AbsoluteUri.ToLower().Contains(Auction.strItemID))
            {
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                Logger("Err:Can not open the item page", 6);

                return;
            }

            // The Sign in Went OK
            bIsSignedIn = true;
        }

        /// <summary>
        /// Submits the bid form and then the confirmation form in the signed-in browser. It returns
        /// true only when the final page contains Bid Confirmation. Any exception along the way is
        /// logged and turned into false.
        /// </summary>
        private bool PlaceBid()
        {
            #region Control Center
            if (!bIsSignedIn)
            {
                return false;
            }
            #endregion

            try
            {
                #region Prepare For Placing
                HtmlElement frmBidEbay = null;

                // The first form that is named like placebid, or that holds a maxbid or place bid
                // input, is taken.
                for (int nFrmCount = 0; nFrmCount < wb.Document.Forms.Count; nFrmCount++)
                {
                    if (wb.Document.Forms[nFrmCount].GetAttribute("name").ToLower().Contains("placebid") ||
                        wb.Document.Forms[nFrmCount].GetElementsByTagName("input").GetElementsByName("maxbid").Count > 0 ||
                        wb.Document.Forms[nFrmCount].GetElementsByTagName("input").GetElementsByName("place bid").Count > 0)
                    {
                        frmBidEbay = wb.Document.Forms[nFrmCount];
                        break;
                    }
                }

                if (frmBidEbay == null)
                {
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                    Logger("Err:Could not get the placebid form", -1);
                    return false;
                }

                // The invariant culture keeps a period as the decimal separator, so 12.5 is sent
                // as 12.5 even where the local culture would write 12,5.
                frmBidEbay.GetElementsByTagName("input").GetElementsByName("maxbid")[0].SetAttribute("value", Auction.dPlacedBidAmount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                frmBidEbay.InvokeMember("submit");
                
                // The review page is recognised by makebid in its address.
                if (!Wait(30) || !wb.Url.AbsoluteUri.ToLower().Contains("makebid"))
                {
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                    Logger("Err:Error placing the bid", -1);
                    return false;
                }
                
                #endregion
                
                #region Confirm The Bid
                // Submitting the form named PlaceBid on the review page is the actual
                // confirmation.
                wb.Document.Forms["PlaceBid"].InvokeMember("submit");
                
                if (!Wait(30) || !wb.DocumentText.Contains("Bid Confirmation"))
                {
                    clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                    Logger("Err:Error Confirming bid", -1);
                    return false;
                }
                #endregion

                Logger("Snipe amount placed = " + Auction.dPlacedBidAmount.ToString(), 3);
            }
            catch (Exception)
            {
                // Any Error Return False
                clsShared.PlaySound(DraraLin.Properties.Settings.Default.sndError);
                Logger("Err:Error Confirming bid", -1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pumps messages until the browser finishes a load or nWait seconds pass, and logs a
        /// timeout when time runs out. Both loops share one deadline. With Wait(30), if the page
        /// takes 10 s to start loading, only the remaining 20 s are left to see it complete.
        /// </summary>
        private bool Wait(int nWait)
        {
            bool bNormalExit = false;
            DateTime dtWait = DateTime.Now.AddSeconds(nWait);

            // A submitted form starts loading only on a later message, so the page that is still
            // Complete is waited out first
            while (wb.ReadyState == WebBrowserReadyState.Complete && dtWait > DateTime.Now)
                Application.DoEvents();

            // ReadyState is read after DoEvents, so state changes delivered by that pump are seen
            // in the same pass.
            for (; dtWait > DateTime.Now; )
            {
                Application.DoEvents();

                if (wb.ReadyState == WebBrowserReadyState.Complete)
                {
                    bNormalExit = true;
                    break;
                }
            }
            if (!bNormalExit)
            {
                Logger("Err:Timeout", -1);
            }

            return bNormalExit;
        }
        #endregion

        /// <summary>
        /// Removing a new delegate works because delegates compare equal by target and method, so
        /// the handler added in SnipeIt is detached before the timer is disposed.
        /// </summary>
        public void Dispose()
        {
            this.tmSniper.Enabled = false;
            this.bIsStarted = false;

            this.tmSniper.Tick -= new EventHandler(tmSniper_Tick);
            this.tmSniper.Dispose();
        }

        /// <summary>
        /// Start and Stop only switch the timer and bIsStarted and keep nStage, so a stopped snipe
        /// resumes at the same stage.
        /// </summary>
        public void Start()
        {
            this.tmSniper.Enabled = true;
            this.bIsStarted = true;
        }

        public void Stop()
        {
            this.tmSniper.Enabled = false;
            this.bIsStarted = false;
        }
    }
}
