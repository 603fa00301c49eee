/*
 * Sets up one shared test environment and the helpers that drive the program's forms. The static
 * constructor runs once for the whole run. It wipes earlier output, saves a picture, and primes
 * the program's settings, connection and saved auctions. WriteListing writes the listing XML that
 * GetItem deserializes, and NativeOut captures output at the descriptor level. Dismiss and Pump
 * keep the message loop running, and Ctl finds controls by name. FakeServer answers http through a
 * local proxy and https inside the process, and must be disposed to restore the previous proxy.
 * Tests run one at a time, since they all share files, settings and static state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using eBay.Service.Core.Soap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraraLin.Tests
{
    // A fresh database and listing folder in the test's output folder, and ways to drive the forms.
    static class Env
    {
        static Env()
        {
            // Folders and the data file from an earlier run are removed, contents included, so
            // each run starts from nothing.
            foreach (string strDir in new[] { "eBay", "Images", "Adv" })
                if (Directory.Exists(strDir))
                    Directory.Delete(strDir, true);
            File.Delete("Data.dat");
            Directory.CreateDirectory("eBay");
            // Every listing written by WriteListing points at this 8 by 8 picture, and the ad test
            // serves its bytes.
            new Bitmap(8, 8).Save("eBay/picture.png");
            // These run once, before any test reaches the program's shared state.
            Program.SetParam();
            clsShared.SetDBConn();
            clsShared.GetAuctionsData();
        }

        /// <summary>
        /// Empty: calling any static member of Env first runs the static constructor, so this sets
        /// up the environment before the test body.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Writes the listing that GetItem reads from eBay/&lt;id&gt;.xml, with times in UTC.
        /// MinimumToBid is always price plus one, so a price of 20 shows a minimum of 21.00. A
        /// negative dHoursLeft gives an end time already past, and a null strHighBidder leaves no
        /// high bidder. Writing the same id again replaces the listing.
        /// </summary>
        public static void WriteListing(string strItemID, double dPrice, double dHoursLeft = 48, ListingStatusCodeType Status = ListingStatusCodeType.Active, string strHighBidder = "other", bool bAdminEnded = false)
        {
            ItemType Item = new ItemType
            {
                ItemID = strItemID,
                Title = "Item " + strItemID,
                Description = "About " + strItemID,
                Seller = new UserType { UserID = "seller" + strItemID },
                SellingStatus = new SellingStatusType
                {
                    CurrentPrice = new AmountType { Value = dPrice },
                    MinimumToBid = new AmountType { Value = dPrice + 1 },
                    BidCount = 2,
                    HighBidder = strHighBidder == null ? null : new UserType { UserID = strHighBidder },
                    ListingStatus = Status,
                    AdminEnded = bAdminEnded
                },
                ListingDetails = new ListingDetailsType { StartTime = DateTime.UtcNow.AddDays(-1), EndTime = DateTime.UtcNow.AddHours(dHoursLeft) }
            };
            // An absolute file URI, so the address works whatever the current folder is.
            Item.PictureDetails.PictureURL.Add(new Uri(Path.GetFullPath("eBay/picture.png")).AbsoluteUri);
            using (FileStream fsItem = File.Create("eBay/" + strItemID + ".xml"))
                new XmlSerializer(typeof(ItemType)).Serialize(fsItem, Item);
        }

        // What the action prints on standard output and error, native code's included.
        public static string NativeOut(Action Act)
        {
            // Flushes every C stdio stream so output buffered earlier is not written into the
            // capture file.
            fflush(IntPtr.Zero);
            int nOut = dup(1), nErr = dup(2);
            int nFile = open("native.out", 0x241, 0x1b6);
            // Both descriptors now point at native.out, so managed and native writes land in one
            // file; the file's own descriptor is closed because these two keep it open.
            dup2(nFile, 1);
            dup2(nFile, 2);
            close(nFile);
            Act();
            // Flushed again before restoring, so buffered native output from the action reaches
            // the file.
            fflush(IntPtr.Zero);
            dup2(nOut, 1);
            dup2(nErr, 2);
            close(nOut);
            close(nErr);
            return File.ReadAllText("native.out");
        }

        [DllImport("libc")] static extern int fflush(IntPtr stream);
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int open(string path, int flags, int mode);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// Searches nested containers too and takes the first control with that name; no match
        /// throws, as does a control of another type.
        /// </summary>
        public static T Ctl<T>(Form Frm, string strName) where T : Control
        {
            return (T)Frm.Controls.Find(strName, true)[0];
        }

        // Runs the action and closes the message box it shows; true when one was shown.
        public static bool Dismiss(Action Act)
        {
            bool bShown = false;
            // This timer ticks on the UI thread, and a message box runs its own message loop. The
            // timer therefore fires while the box is open and closes it, letting Act return.
            using (System.Windows.Forms.Timer tmClose = new System.Windows.Forms.Timer { Interval = 100 })
            {
                tmClose.Tick += (s, e) =>
                {
                    Form frmBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (frmBox != null)
                    {
                        bShown = true;
                        frmBox.Close();
                    }
                };
                tmClose.Start();
                // bShown turns true only when a tick finds an open box during Act; disposing the
                // timer stops further ticks.
                Act();
            }
            return bShown;
        }

        public static bool Pump(Func<bool> Until)
        {
            // Polls for up to 30 seconds, every 20 ms, processing window messages so timers and UI
            // updates run here; false means the condition never held.
            for (DateTime dtEnd = DateTime.Now.AddSeconds(30); DateTime.Now < dtEnd; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (Until())
                    return true;
            }
            return false;
        }

        // Adds an account in the accounts dialog and links it through the eBay stand-in.
        public static int AddLinkedUser(string strUserName)
        {
            using (frmAccounts frmAcc = new frmAccounts())
            {
                frmAcc.Show();
                Ctl<TextBox>(frmAcc, "txtUserID").Text = strUserName;
                Ctl<TextBox>(frmAcc, "txtPassword").Text = "pass";
                Ctl<Button>(frmAcc, "btnAdd").PerformClick();
                ListView lvUsers = Ctl<ListView>(frmAcc, "lvUsers");
                // Last picks the newest row, because a name can be added again by later tests
                // while the database lasts for the whole run.
                ListViewItem lvUser = lvUsers.Items.Cast<ListViewItem>().Last(i => i.Text == strUserName);
                lvUser.Selected = true;
                // The row must be selected before linking; signing in then stores the user's
                // token.
                Ctl<Button>(frmAcc, "btnLink").PerformClick();
                Ctl<Button>(frmAcc, "btnSignedIn").PerformClick();
                return int.Parse(lvUser.Name);
            }
        }

        public static frmMain ShowMain()
        {
            frmMain frm = new frmMain();
            frm.Show();
            // Lets start-up handlers and pending messages run before the test reads controls.
            Application.DoEvents();
            return frm;
        }

        public static bool AddItem(frmMain frm, string strItemID, string strUserName, string strMaxBid = "")
        {
            ComboBox cmbUsers = Ctl<ComboBox>(frm, "cmbUsers");
            // FindStringExact gives -1 for an unknown name, which leaves no user selected.
            cmbUsers.SelectedIndex = cmbUsers.FindStringExact(strUserName);
            Ctl<TextBox>(frm, "txtItemNo").Text = strItemID;
            Ctl<TextBox>(frm, "txtMaxBid").Text = strMaxBid;
            // True when adding showed a message box, which the tests read as a refusal.
            return Dismiss(Ctl<Button>(frm, "btnAdd").PerformClick);
        }

        public static ListViewItem Row(frmMain frm, string strItemID)
        {
            // Looks up by item Name and gives null when no row has that key.
            return Ctl<ListView>(frm, "lvAuctions").Items[strItemID];
        }
    }

    // Serves the given addresses to WebClient as a proxy on this machine would, so the key and ad
    // servers that the code names are reached here; https addresses are answered in the process,
    // as no TLS server runs here.
    class FakeServer : IDisposable
    {
        HttpListener Listener = new HttpListener();
        IWebProxy OldProxy = WebRequest.DefaultWebProxy;

        public FakeServer(Dictionary<string, byte[]> Files)
        {
            int nPort = new Random().Next(20000, 40000);
            Listener.Prefixes.Add("http://*:" + nPort + "/");
            Listener.Start();
            // As the default proxy, the listener receives each http request that names no proxy of
            // its own, with the full address as RawUrl, so the Files keys are whole URLs.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + nPort);
            // This registration lasts for the process, so Dispose empties Files instead of
            // removing it.
            WebRequest.RegisterPrefix("https://", new FakeHttpsRequest());
            FakeHttpsRequest.Files = Files;
            // A background thread, so it does not keep the process alive; GetContext throws once
            // the listener closes, which ends the loop.
            new Thread(() =>
            {
                for (;;)
                {
                    HttpListenerContext Ctx;
                    byte[] bData;
                    try
                    {
                        Ctx = Listener.GetContext();
                    }
                    catch
                    {
                        return;
                    }
                    // Known addresses get their bytes with status 200, others a 404, which
                    // WebClient reports as a WebException.
                    if (Files.TryGetValue(Ctx.Request.RawUrl, out bData))
                        Ctx.Response.OutputStream.Write(bData, 0, bData.Length);
                    else
                        Ctx.Response.StatusCode = 404;
                    Ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Restores the proxy and clears the https files before closing the listener, which
            // also stops the serving thread.
            WebRequest.DefaultWebProxy = OldProxy;
            FakeHttpsRequest.Files = new Dictionary<string, byte[]>();
            Listener.Close();
        }
    }

    /// <summary>
    /// Answers https requests without a network by looking up each absolute address in the static
    /// Files.
    /// </summary>
    class FakeHttpsRequest : WebRequest, IWebRequestCreate
    {
        public static Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        Uri Address;

        /// <summary>
        /// Overridden because the base property throws, and callers set the method before sending.
        /// </summary>
        public override string Method { get; set; }

        public WebRequest Create(Uri uri)
        {
            return new FakeHttpsRequest { Address = uri };
        }

        public override WebResponse GetResponse()
        {
            byte[] bData;
            // An unknown address fails as a download would, with a WebException.
            if (!Files.TryGetValue(Address.AbsoluteUri, out bData))
                throw new WebException("Not found");
            return new FakeHttpsResponse { Data = bData };
        }
    }

    class FakeHttpsResponse : WebResponse
    {
        public byte[] Data;

        public override long ContentLength
        {
            get { return Data.Length; }
        }

        /// <summary>
        /// Each call gives a new stream over the same bytes.
        /// </summary>
        public override Stream GetResponseStream()
        {
            return new MemoryStream(Data);
        }
    }
}
