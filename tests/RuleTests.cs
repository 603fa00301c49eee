/*
 * Checks the rules in clsAuction and the auctions collection that the window jobs rest on. Listed
 * builds an auction straight from a written listing, outside the window and the saved list. Added
 * goes through the main window, so the item is saved and kept in clsShared.AuctionsList. Every
 * listing here has a price of 5.
 */
using System;
using System.Windows.Forms;
using eBay.Service.Core.Soap;
using Xunit;
using static DraraLin.Tests.Env;

namespace DraraLin.Tests
{
    // The rules that the jobs rest on.
    public class RuleTests
    {
        int nUserID;

        public RuleTests()
        {
            Init();
            // Runs before every test, so ruleUser is linked again each time and AddLinkedUser
            // returns the newest id.
            nUserID = AddLinkedUser("ruleUser");
        }

        clsAuction Listed(string strItemID, double dHoursLeft = 48, ListingStatusCodeType Status = ListingStatusCodeType.Active, string strHighBidder = "other", bool bAdminEnded = false)
        {
            WriteListing(strItemID, 5, dHoursLeft, Status, strHighBidder, bAdminEnded);
            return new clsAuction(strItemID, nUserID, false, false);
        }

        clsAuction Added(string strItemID)
        {
            WriteListing(strItemID, 5);
            using (frmMain frm = ShowMain())
                AddItem(frm, strItemID, "ruleUser");
            // The auction stays in the shared list after the window is disposed.
            return clsShared.AuctionsList[clsShared.AuctionsList.Find(strItemID)];
        }

        [Fact]
        public void StatusFollowsTheListingOurBidAndTheMaxBid()
        {
            // With no listing file for 9099, the status is Unknown.
            Assert.Equal(clsAuction.AuctionStatus.Unknown, new clsAuction("9099", nUserID, false, false).Status);
            Assert.Equal(clsAuction.AuctionStatus.Ended, Listed("9001", -1, ListingStatusCodeType.Completed, null).Status);
            Assert.Equal(clsAuction.AuctionStatus.EarlyEnded, Listed("9002", -1, ListingStatusCodeType.Ended, "other", true).Status);

            // When ruleUser leads, bBidPlaced decides the result: Unknown without a bid of ours
            // and EndedWon with one. The result becomes EndedOutbid once another bidder leads
            // after Update.
            clsAuction Ended = Listed("9003", -1, ListingStatusCodeType.Completed, "ruleUser");
            Assert.Equal(clsAuction.AuctionStatus.Unknown, Ended.Status);
            Ended.bBidPlaced = true;
            Assert.Equal(clsAuction.AuctionStatus.EndedWon, Ended.Status);
            WriteListing("9003", 5, -1, ListingStatusCodeType.Completed, "other");
            Ended.Update();
            Assert.Equal(clsAuction.AuctionStatus.EndedOutbid, Ended.Status);

            clsAuction Active = Listed("9004");
            Assert.Equal(clsAuction.AuctionStatus.Active, Active.Status);
            // A max bid above zero turns Active into ActiveWatched.
            Active.SnipeAmount = 8;
            Assert.Equal(clsAuction.AuctionStatus.ActiveWatched, Active.Status);
            Active.Delete();
        }

        [Fact]
        public void TimeLeftIsDaysHoursMinutesSecondsOrZeroOnceEnded()
        {
            // 25 hours, 1 minute and 1.5 seconds read back as 1d 1h 1m, with 0 or 1 seconds
            // depending on the time that passes between writing and reading.
            Assert.Matches("^1d 1h 1m [01]s$", Listed("9101", 25 + 1 / 60.0 + 1.5 / 3600).GetItemLeftTimeStr());
            Assert.Equal("0", Listed("9102", -1).GetItemLeftTimeStr());
        }

        [Fact]
        public void ItemLookupTakesDigitsOnlyAndKeepsTheWatchedList()
        {
            Added("9201");
            int nCount = clsShared.AuctionsList.Count;
            Assert.Equal("9201", clsShared.GetAuctionsData("9201")[0]);
            // Only a plain digit string is looked up; blanks, letters, signs and added text all
            // give null, and no lookup changes the watched list.
            foreach (string strBad in new[] { "", "92a1", " 9201", "-1", "9201 or 1=1" })
                Assert.Null(clsShared.GetAuctionsData(strBad));
            Assert.Null(clsShared.GetAuctionsData("9299"));
            Assert.Equal(nCount, clsShared.AuctionsList.Count);
        }

        [Fact]
        public void CollectionFindsByNumberAndDeleteFlagsOnlyThatRow()
        {
            Added("9301");
            Added("9302");
            clsAuctionsCollection List = clsShared.AuctionsList;
            int nIndex = List.Find("9302");
            Assert.Equal("9302", List[nIndex].strItemID);
            // Find matches the whole number, so a prefix gives -1, and index -1 reads as null.
            Assert.Equal(-1, List.Find("930"));
            Assert.Null(List[-1]);

            // Delete drops only that entry and flags only its saved row in column 9.
            List.Delete(nIndex);
            Assert.Equal(-1, List.Find("9302"));
            Assert.Equal(1, Convert.ToInt32(clsShared.GetAuctionsData("9302")[9]));
            Assert.Equal(0, Convert.ToInt32(clsShared.GetAuctionsData("9301")[9]));
        }

        [Fact]
        public void SaveWritesTheStateInItsColumns()
        {
            clsAuction Auction = Added("9401");
            Auction.bExpired = true;
            Auction.bBidPlaced = true;
            Auction.dPlacedBidAmount = 12.5;
            Auction.strLastError = "late";
            Auction.Save();

            object[] oRow = clsShared.GetAuctionsData("9401");
            // Columns 4 to 9 hold expired, the placed amount, bid placed, status, last error and
            // the deleted flag; flags are compared as ints whatever type the reader returns.
            Assert.Equal(new object[] { 1, 12.5, 1, "Active", "late", 0 }, new object[] { Convert.ToInt32(oRow[4]), oRow[5], Convert.ToInt32(oRow[6]), oRow[7], oRow[8], Convert.ToInt32(oRow[9]) });
        }

        [Fact]
        public void MaxBidStartsOneSniperAndOnlyOnActiveItems()
        {
            clsAuction Active = Listed("9501");
            clsAuction Ended = Listed("9502", -1, ListingStatusCodeType.Completed);
            int nStarted = 0;
            // Counts the log events that report a started sniper.
            clsAuction.AuctionUpdateEventHandler CountLogs = (s, e) => nStarted += e.strLog.StartsWith("Sniper started") ? 1 : 0;
            Active.OnAuctionUpdated += CountLogs;
            Ended.OnAuctionUpdated += CountLogs;

            // An ended item and a zero amount start nothing; the first positive amount on an
            // active item starts one sniper, and changing it to 12 does not start another.
            Ended.SnipeAmount = 10;
            Active.SnipeAmount = 0;
            Assert.Equal(0, nStarted);
            Active.SnipeAmount = 10;
            Active.SnipeAmount = 12;
            Assert.Equal(1, nStarted);
            Active.Delete();
        }
    }
}
