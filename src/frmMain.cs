/*
 * Lists the auctions in clsShared.AuctionsList, one row per auction keyed by its item ID, and lets
 * the user add an item, set its max bid or delete it. On load it builds the rows, binds the linked
 * accounts, shows an ad and starts a one-second timer. Each tick refreshes the time-left cells,
 * rotates the ad every ten ticks and calls Update on at most one due auction. Auctions report back
 * through OnAuctionUpdated, which either redraws their row or appends a line to the log.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraraLin
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Starts at -1 so the first ShowNextAdv tries slot 0.
        /// </summary>
        int nAdvIndex = -1;
        int nTicks;
        /// <summary>
        /// True while Auction.Update runs, so a tick arriving meanwhile only refreshes the
        /// time-left cells.
        /// </summary>
        bool bUpdating;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Also sets the border-select style; the timer rewrites the time-left cells of this
            // list every second.
            ListViewHelper.EnableDoubleBuffer(lvAuctions);

            clsShared.GetAuctionsData();
            foreach (clsAuction Auction in clsShared.AuctionsList)
                AddRow(Auction);

            FillUsers();
            ShowNextAdv();

            // Closes the splash screen, if one was started, once the rows are built.
            if (Program.SplashThread != null)
                Program.SplashThread.Abort();

            // Started last, as each tick looks up rows by item ID for every auction in the list.
            tmMain.Enabled = true;
        }

        private void FillUsers()
        {
            // ValueMember makes SelectedValue the account's ID, which btnAdd_Click stores with the
            // item.
            cmbUsers.DataSource = clsShared.GetLinkedUsersData();
            cmbUsers.DisplayMember = "UserName";
            cmbUsers.ValueMember = "ID";
        }

        private void AddRow(clsAuction Auction)
        {
            Auction.OnAuctionUpdated += new clsAuction.AuctionUpdateEventHandler(Auction_OnAuctionUpdated);

            // The item ID is the row's key, used by RefreshRow, the timer and RemoveByKey.
            ListViewItem lvItem = lvAuctions.Items.Add(Auction.strItemID, Auction.strItemID, 0);
            // Seven blank cells so indexes 1 to 7 exist for the eight columns.
            lvItem.SubItems.AddRange(new string[] { "", "", "", "", "", "", "" });
            RefreshRow(Auction);
        }

        private void RefreshRow(clsAuction Auction)
        {
            ListViewItem lvItem = lvAuctions.Items[Auction.strItemID];
            // An auction without item data yet shows its values blank.
            bool bData = Auction.EBayItem != null;

            lvItem.SubItems[1].Text = Auction.strItemName;
            lvItem.SubItems[2].Text = bData ? Auction.CurrentValue.ToString("0.00") : "";
            lvItem.SubItems[3].Text = bData ? Auction.BidsCount.ToString() : "";
            lvItem.SubItems[4].Text = bData ? Auction.HighBidder : "";
            lvItem.SubItems[5].Text = bData ? Auction.GetItemLeftTimeStr() : "";
            lvItem.SubItems[6].Text = Auction.SnipeAmount.ToString("0.00");
            lvItem.SubItems[7].Text = Auction.Status.ToString();
        }

        void Auction_OnAuctionUpdated(object sender, clsAuction.AuctionUpdateHandler e)
        {
            // Action 0 redraws the row and 1 logs time, item ID and text; other values are
            // ignored.
            if (e.nAction == 0)
                RefreshRow(e.Auction);
            else if (e.nAction == 1)
                txtLog.AppendText(string.Format("{0} {1}: {2}\r\n", DateTime.Now, e.strAuctionID, e.strLog));
        }

        private clsAuction SelectedAuction()
        {
            if (lvAuctions.SelectedItems.Count == 0)
                return null;
            // Find gives the list index of the auction whose item ID matches the selected row's
            // key.
            return clsShared.AuctionsList[clsShared.AuctionsList.Find(lvAuctions.SelectedItems[0].Name)];
        }

        private void tmMain_Tick(object sender, EventArgs e)
        {
            // With a 1000 ms interval, ticks 10, 20, 30 and so on change the ad every ten seconds.
            if (++nTicks % 10 == 0)
                ShowNextAdv();

            foreach (clsAuction Auction in clsShared.AuctionsList)
            {
                if (Auction.EBayItem != null)
                    lvAuctions.Items[Auction.strItemID].SubItems[5].Text = Auction.GetItemLeftTimeStr();
            }

            // Update pumps messages while it waits, so the timer may tick again meanwhile.
            if (bUpdating)
                return;

            foreach (clsAuction Auction in clsShared.AuctionsList)
            {
                if (!Auction.bExpired && Auction.dtNextUpdate <= DateTime.Now)
                {
                    // Pushed a minute ahead before Update runs, so this auction is not due again
                    // on the next ticks.
                    Auction.dtNextUpdate = DateTime.Now.AddMinutes(1);

                    bUpdating = true;
                    Auction.Update();
                    bUpdating = false;
                    // The list may have changed during the update; the rest wait for the next tick.
                    return;
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string strItemID = txtItemNo.Text;
            double dMaxBid = 0;

            // Digits only, at least one; an empty box fails.
            if (!Regex.IsMatch(strItemID, "^[0-9]+$"))
            {
                MessageBox.Show("Please enter an item number (digits only).");
                return;
            }
            if (clsShared.AuctionsList.Find(strItemID) >= 0)
            {
                MessageBox.Show("This item is already in the list.");
                return;
            }
            if (cmbUsers.SelectedValue == null)
            {
                MessageBox.Show("Please choose a linked account.");
                return;
            }
            // An empty max bid is allowed and leaves dMaxBid at 0.
            if (txtMaxBid.Text != "" && !double.TryParse(txtMaxBid.Text, out dMaxBid))
            {
                MessageBox.Show("The max bid is not a number.");
                return;
            }

            int nUserID = Convert.ToInt32(cmbUsers.SelectedValue);
            clsAuction Auction = new clsAuction(strItemID, nUserID, false, false);
            // A null EBayItem means the item data could not be fetched; nothing is stored then.
            if (Auction.EBayItem == null)
            {
                MessageBox.Show("Could not get the data of item " + strItemID + ".");
                return;
            }

            // A number deleted earlier still has its row.
            if (clsShared.GetAuctionsData(strItemID) == null)
                clsShared.ExecSQL("INSERT INTO Items (ItemNo, UserID) VALUES (?, ?)", strItemID, nUserID);
            else
                clsShared.ExecSQL("UPDATE Items set Deleted = no, UserID = ? where ItemNo = ?", nUserID, strItemID);

            clsShared.AuctionsList.Add(Auction);
            AddRow(Auction);
            // Set after AddRow, whose RefreshRow showed 0; Save stores it and the second
            // RefreshRow shows it.
            Auction.SnipeAmount = dMaxBid;
            Auction.Save();
            RefreshRow(Auction);
        }

        private void btnSetMax_Click(object sender, EventArgs e)
        {
            clsAuction Auction = SelectedAuction();
            double dMaxBid;

            if (Auction == null)
                return;
            // Unlike Add, an empty box fails here.
            if (!double.TryParse(txtMaxBid.Text, out dMaxBid))
            {
                MessageBox.Show("The max bid is not a number.");
                return;
            }

            Auction.SnipeAmount = dMaxBid;
            Auction.Save();
            RefreshRow(Auction);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            clsAuction Auction = SelectedAuction();
            if (Auction == null)
                return;

            // A new delegate for the same method and target equals the one added in AddRow, so
            // this removes it.
            Auction.OnAuctionUpdated -= new clsAuction.AuctionUpdateEventHandler(Auction_OnAuctionUpdated);
            clsShared.AuctionsList.Delete(clsShared.AuctionsList.Find(Auction.strItemID));
            lvAuctions.Items.RemoveByKey(Auction.strItemID);
        }

        private void btnAccounts_Click(object sender, EventArgs e)
        {
            // Modal; once it closes, the combo is rebound so accounts linked there appear.
            new frmAccounts().ShowDialog(this);
            FillUsers();
        }

        private void lvAuctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsAuction Auction = SelectedAuction();
            if (Auction == null || Auction.EBayItem == null)
                return;

            // The picture file is named by item ID with no extension; a missing file clears the
            // picture.
            picItem.Image = LoadImage(@".\Images\" + Auction.strItemID);
            lblSeller.Text = "Seller: " + Auction.SellerID;
            lblStart.Text = "Start: " + Auction.StartTime.ToLocalTime();
            lblEnd.Text = "End: " + Auction.GetItemEndTime();
            lblMinBid.Text = "Minimum to bid: " + Auction.MinimumToBid.ToString("0.00");
            txtDescription.Text = Auction.ItemDescription;
        }

        // The ads that clsAdvUpdater keeps, each in turn.
        private void ShowNextAdv()
        {
            // Tries slots 0 to 9, wrapping from 9 to 0; if none loads, the ad stays and nAdvIndex
            // returns to its start.
            for (int i = 0; i < 10; i++)
            {
                nAdvIndex = (nAdvIndex + 1) % 10;
                Image imgAdv = LoadImage(@".\Adv\" + nAdvIndex + ".gif");
                if (imgAdv != null)
                {
                    picAdv.Image = imgAdv;
                    return;
                }
            }
        }

        private static Image LoadImage(string strFile)
        {
            if (!File.Exists(strFile))
                return null;
            // Reading a copy into memory leaves the file itself unlocked while the bitmap is in
            // use.
            return new Bitmap(new MemoryStream(File.ReadAllBytes(strFile)));
        }
    }
}
