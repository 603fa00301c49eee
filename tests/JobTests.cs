/*
 * Checks the program's jobs end to end by driving its main window and accounts dialog through Env.
 * Every test shares one database, listing folder and set of static lists for the run. Each test
 * therefore uses its own user name and item numbers, and only adds. AddItem returning false means
 * the item was accepted without a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DraraLin.Properties;
using Xunit;
using static DraraLin.Tests.Env;

namespace DraraLin.Tests
{
    // One test a job, through the main window and the accounts dialog as the program joins them.
    public class JobTests
    {
        public JobTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test, though
            // the set-up itself happens only on the first call.
            Init();
        }

        [Fact]
        public void StartListsTheSavedItemsRefreshedAndEndsTheSplash()
        {
            // The first window saves item 2001 at price 5, and the listing then changes to 6. The
            // 6.00 in the second window shows that saved items are refreshed from their listings
            // at start.
            AddLinkedUser("startUser");
            WriteListing("2001", 5);
            using (frmMain frm = ShowMain())
                Assert.False(AddItem(frm, "2001", "startUser"));

            WriteListing("2001", 6);
            Program.SplashThread = new Thread(Program.StartSplash);
            Program.SplashThread.Start();
            // Waits until the splash window is open on its own thread before the main window is
            // created.
            Assert.True(Pump(() => Application.OpenForms.OfType<frmSplash>().Any()));
            using (frmMain frm = ShowMain())
            {
                Assert.Equal("6.00", Row(frm, "2001").SubItems[2].Text);
                // Once the main window is up, the splash thread must end within five seconds.
                Assert.True(Program.SplashThread.Join(5000));
            }
        }

        [Fact]
        public void ApiKeysComeFromTheTestSettingTheKeyFileOrThePlaceholders()
        {
            // No key server is reachable here, so the placeholders stay.
            Program.SetParam();
            Assert.Equal("YOUR_APP_ID", Program.ApplicationID);

            byte[] bKeys = Encoding.UTF8.GetBytes("<NewDataSet><Keys><DID>dev1</DID><AID>app1</AID><CID>cert1</CID><RNM>ru1</RNM></Keys></NewDataSet>");
            // The key file is fetched over https and answered in the process; its Keys row gives
            // the four values.
            using (new FakeServer(new Dictionary<string, byte[]> { { "https://keys.example/Keys/Keys.xml", bKeys } }))
                Program.SetParam();
            Assert.Equal(new[] { "dev1", "app1", "cert1", "ru1" }, new[] { Program.DeveloperID, Program.ApplicationID, Program.CertificateID, Program.RuName });

            // The setting is reset right after SetParam so no later test reads it as true; the
            // sandbox values stay until the next SetParam.
            Settings.Default["TestInv"] = true;
            Program.SetParam();
            Settings.Default["TestInv"] = false;
            Assert.Equal("YOUR_SANDBOX_APP_ID", Program.ApplicationID);
            Assert.StartsWith("https://api.sandbox.ebay.com", Program.SoapApiServerUrl);
        }

        [Fact]
        public void AdsAreRefreshedSkippingFailedDownloadsAndShown()
        {
            DateTime dtLastUpdate = Settings.Default.LastAdvUpdate;
            // Only 2.gif is served, with PNG bytes; every other address gets a 404, so neither
            // 1.gif nor Adv.xml is saved.
            using (new FakeServer(new Dictionary<string, byte[]> { { "http://ads.example/Adv/2.gif", File.ReadAllBytes("eBay/picture.png") } }))
                new clsAdvUpdater().CheckForUpdate();

            Assert.True(File.Exists("Adv/2.gif"));
            Assert.False(File.Exists("Adv/1.gif"));
            // Without Adv.xml the date stays, so the next start tries again.
            Assert.False(File.Exists("Adv/Adv.xml"));
            Assert.Equal(dtLastUpdate, Settings.Default.LastAdvUpdate);
            using (frmMain frm = ShowMain())
                Assert.NotNull(Ctl<PictureBox>(frm, "picAdv").Image);
        }

        [Fact]
        public void AccountsAreAddedAndLinkedButNotWithoutUserIdOrToken()
        {
            AddLinkedUser("linkUser");
            DataRow drUser = clsShared.GetLinkedUsersData().Rows.Cast<DataRow>().Single(r => r["UserName"].ToString() == "linkUser");
            // A linked account has a non-empty token.
            Assert.NotEqual("", drUser["Token"].ToString());

            int nUsers = clsShared.GetUsersData().Rows.Count;
            using (frmAccounts frmAcc = new frmAccounts())
            {
                frmAcc.Show();
                // With no user id, adding shows a message and no row is added.
                Assert.True(Dismiss(Ctl<Button>(frmAcc, "btnAdd").PerformClick));
                Assert.Equal(nUsers, clsShared.GetUsersData().Rows.Count);

                Ctl<TextBox>(frmAcc, "txtUserID").Text = "unlinkedUser";
                Ctl<Button>(frmAcc, "btnAdd").PerformClick();
                Ctl<ListView>(frmAcc, "lvUsers").Items.Cast<ListViewItem>().Last().Selected = true;
                Ctl<Button>(frmAcc, "btnLink").PerformClick();
                // Linking shows a sign-in address that ends with the RuName and secret id held by
                // Program.
                Assert.EndsWith("&runame=" + Program.RuName + "&sid=" + Program.SecretID, Ctl<TextBox>(frmAcc, "txtSignInUrl").Text);

                string strSecretID = Program.SecretID;
                // An empty secret id makes the token fetch fail, so signing in shows a message and
                // the user stays unlinked; the id is then put back for later tests.
                Program.SecretID = "";
                Assert.True(Dismiss(Ctl<Button>(frmAcc, "btnSignedIn").PerformClick));
                Program.SecretID = strSecretID;
            }
            Assert.DoesNotContain(clsShared.GetLinkedUsersData().Rows.Cast<DataRow>(), r => r["UserName"].ToString() == "unlinkedUser");
        }

        [Fact]
        public void AddingAnItemSavesItAndRefusesBadOrUnknownNumbers()
        {
            AddLinkedUser("addUser");
            WriteListing("3001", 7.5);
            using (frmMain frm = ShowMain())
            {
                // Accepted with a max bid of 9, so the status is ActiveWatched and column 3 of the
                // saved row holds 9.
                Assert.False(AddItem(frm, "3001", "addUser", "9"));
                ListViewItem lvRow = Row(frm, "3001");
                // The first five columns hold the number, the title, the price with two decimals,
                // the bid count and the high bidder, all from the listing.
                Assert.Equal(new[] { "3001", "Item 3001", "7.50", "2", "other" }, lvRow.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
                Assert.Equal("ActiveWatched", lvRow.SubItems[7].Text);
                // The picture is cached under Images by item number.
                Assert.True(File.Exists("Images/3001"));
                Assert.Equal(9.0, Convert.ToDouble(clsShared.GetAuctionsData("3001")[3]));

                int nRows = Ctl<ListView>(frm, "lvAuctions").Items.Count;
                // Three refusals follow: a number with a letter, one with no listing, and one
                // already listed. None of them adds a row, and the unknown number is not saved.
                Assert.True(AddItem(frm, "30a1", "addUser"));
                Assert.True(AddItem(frm, "3999", "addUser"));
                Assert.True(AddItem(frm, "3001", "addUser"));
                Assert.Equal(nRows, Ctl<ListView>(frm, "lvAuctions").Items.Count);
                Assert.Null(clsShared.GetAuctionsData("3999"));
            }
        }

        [Fact]
        public void TimerTicksTimeLeftRefreshesRowsAndLogsEvents()
        {
            AddLinkedUser("watchUser");
            WriteListing("4001", 3);
            using (frmMain frm = ShowMain())
            {
                AddItem(frm, "4001", "watchUser");
                clsAuction Auction = clsShared.AuctionsList[clsShared.AuctionsList.Find("4001")];
                string strLeft = Row(frm, "4001").SubItems[5].Text;
                // The time-left column changes while events are pumped, so the window's timer
                // updates it without a refresh.
                Assert.True(Pump(() => Row(frm, "4001").SubItems[5].Text != strLeft));

                WriteListing("4001", 4);
                // Moving the next update to now makes the next tick refresh the item. The refresh
                // reads the new price of 4 and schedules the following update more than 50 seconds
                // ahead.
                Auction.dtNextUpdate = DateTime.Now;
                Assert.True(Pump(() => Row(frm, "4001").SubItems[2].Text == "4.00"));
                Assert.True(Auction.dtNextUpdate > DateTime.Now.AddSeconds(50));

                // With the listing gone, the refresh fails and the error is logged with the item
                // number.
                File.Delete("eBay/4001.xml");
                Auction.dtNextUpdate = DateTime.Now;
                Assert.True(Pump(() => Ctl<TextBox>(frm, "txtLog").Text.Contains("4001: Err:Error retrieving the item data")));
            }
        }

        [Fact]
        public void SelectingARowShowsTheItemDetails()
        {
            AddLinkedUser("detailUser");
            WriteListing("5001", 20);
            using (frmMain frm = ShowMain())
            {
                AddItem(frm, "5001", "detailUser");
                Row(frm, "5001").Selected = true;
                // The details panel is filled once the selection events run.
                Application.DoEvents();
                Assert.NotNull(Ctl<PictureBox>(frm, "picItem").Image);
                Assert.Equal("Seller: seller5001", Ctl<Label>(frm, "lblSeller").Text);
                Assert.StartsWith("End: ", Ctl<Label>(frm, "lblEnd").Text);
                // 21.00 is the price of 20 plus the one that WriteListing adds.
                Assert.Equal("Minimum to bid: 21.00", Ctl<Label>(frm, "lblMinBid").Text);
                Assert.Equal("About 5001", Ctl<TextBox>(frm, "txtDescription").Text);
            }
        }

        [Fact]
        public void SettingAMaxBidStartsTheSniperAndIsSaved()
        {
            AddLinkedUser("snipeUser");
            WriteListing("6001", 10);
            using (frmMain frm = ShowMain())
            {
                AddItem(frm, "6001", "snipeUser");
                Row(frm, "6001").Selected = true;
                Ctl<TextBox>(frm, "txtMaxBid").Text = "abc";
                // A max bid that is not a number is refused with a message.
                Assert.True(Dismiss(Ctl<Button>(frm, "btnSetMax").PerformClick));

                Ctl<TextBox>(frm, "txtMaxBid").Text = "25";
                Ctl<Button>(frm, "btnSetMax").PerformClick();
                // A max bid of 25 shows in column 6, starts the sniper, which logs it, and is
                // saved in column 3.
                Assert.Equal("25.00", Row(frm, "6001").SubItems[6].Text);
                Assert.Equal("ActiveWatched", Row(frm, "6001").SubItems[7].Text);
                Assert.Contains("6001: Sniper started for item", Ctl<TextBox>(frm, "txtLog").Text);
                Assert.Equal(25.0, Convert.ToDouble(clsShared.GetAuctionsData("6001")[3]));
            }
        }

        [Fact]
        public void DeletedItemStaysGoneAfterRestartAndCanBeAddedAgain()
        {
            AddLinkedUser("deleteUser");
            WriteListing("7001", 10);
            using (frmMain frm = ShowMain())
            {
                AddItem(frm, "7001", "deleteUser", "15");
                Row(frm, "7001").Selected = true;
                // Deleting removes the row and the collection entry but keeps the saved row,
                // flagged in column 9.
                Ctl<Button>(frm, "btnDelete").PerformClick();
                Assert.Null(Row(frm, "7001"));
                Assert.Equal(-1, clsShared.AuctionsList.Find("7001"));
                Assert.Equal(1, Convert.ToInt32(clsShared.GetAuctionsData("7001")[9]));
            }
            // A new window does not list the deleted item, yet adding it again is accepted and
            // clears the flag.
            using (frmMain frm = ShowMain())
            {
                Assert.Null(Row(frm, "7001"));
                Assert.False(AddItem(frm, "7001", "deleteUser"));
                Assert.NotNull(Row(frm, "7001"));
                Assert.Equal(0, Convert.ToInt32(clsShared.GetAuctionsData("7001")[9]));
            }
        }

        [Fact]
        public void EachEventPlaysItsConfiguredSound()
        {
            int nUserID = AddLinkedUser("soundUser");
            // Audio prints each file it plays with Console.WriteLine, and NativeOut catches that
            // at the descriptor level.
            string strOut = NativeOut(() =>
            {
                // An auction for 8999, which has no listing, plus an empty and a missing sound
                // name, yield exactly the two Playing lines checked below.
                new clsAuction("8999", nUserID, false, false);
                clsShared.PlaySound("");
                clsShared.PlaySound(@".\Sounds\Missing.wav");
                // Gives the sound threads time to print before output is restored.
                Thread.Sleep(1000);
            });
            // Each sound plays on its own thread, so their order may vary.
            Assert.Equal(new[] { "Error.wav", "OffLine.wav" }, strOut.Split('\n').Where(l => l.StartsWith("Playing ")).Select(Path.GetFileName).OrderBy(f => f));
            // OffLine.wav is played from its full path under Sounds.
            Assert.Contains("Playing " + Path.GetFullPath("Sounds/OffLine.wav"), strOut);
        }

        [Fact]
        public void DoubleBufferingIsSetOnTheList()
        {
            using (ListView lvTest = new ListView())
                Assert.Contains(", 0x1036, (nil), 0x18000)", NativeOut(() => ListViewHelper.EnableDoubleBuffer(lvTest)));
        }
    }
}
