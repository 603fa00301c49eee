/*
 * Starts the application by showing a splash form on its own thread, filling the static eBay API
 * settings, opening the shared database connection and running an update check, and then runs the
 * main form on the calling thread. The static fields are read elsewhere, so SetParam must run
 * before anything that uses them. With the TestInv setting on, fixed sandbox values are used.
 * Otherwise the keys come from a downloaded file, or from fallback strings when no file exists.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.IO;
using System.Data.OleDb;
using System.Data;

namespace DraraLin
{
    static class Program
    {
        /// <summary>
        /// Base address that SetParam joins with Keys.xml when fetching the production keys.
        /// </summary>
        private const string KeysURL = @"https://keys.example/Keys/";

        // eBay API parameters
        public static string ApplicationID;
        public static string DeveloperID;
        public static string CertificateID;
        public static string RuName;
        public static string SecretID;

        //Production Server URL
        public static string SoapApiServerUrl;
        public static string SignInUrl;

        //Splash Thread
        public static Thread SplashThread;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The splash dialog runs its own modal loop on this separate thread, so it can keep
            // showing while the setup calls below block the main thread.
            SplashThread = new Thread(new ThreadStart(StartSplash));
            SplashThread.Start();

            SetParam();
            clsShared.SetDBConn();

            clsAdvUpdater AdvUpdater = new clsAdvUpdater();
            AdvUpdater.CheckForUpdate();

            Application.Run(new frmMain());
        }

        public static void StartSplash()
        {
            frmSplash Splash = new frmSplash();
            Splash.ShowDialog();
        }

        public static void SetParam()
        {
            // A fresh GUID is made on each start, so SecretID differs between runs.
            SecretID = System.Guid.NewGuid().ToString();

            //For Test
            if (DraraLin.Properties.Settings.Default.TestInv)
            {
                ApplicationID = "YOUR_SANDBOX_APP_ID";
                DeveloperID = "YOUR_SANDBOX_DEV_ID";
                CertificateID = "YOUR_SANDBOX_CERT_ID";
                RuName = "YOUR_SANDBOX_RUNAME";
                SoapApiServerUrl = "https://api.sandbox.ebay.com/wsapi";
                SignInUrl = "https://signin.sandbox.ebay.com/ws/eBayISAPI.dll?SignIn";
            }
            else
            {
                // Download the KeysURL
                WebClient WebCli = new WebClient();
                try
                {
                    // The download overwrites Keys.dat in the working directory, and any failure
                    // is swallowed. A Keys.dat left from an earlier run is then still read below,
                    // and the fallback strings apply only when no file exists at all.
                    WebCli.DownloadFile(KeysURL + @"Keys.xml", @".\Keys.dat");
                }
                catch
                { 
                    //Ignore any problem!
                }

                    //Read the DB
                DataTable dtKeys = new DataTable("Keys");
                if(File.Exists(@".\Keys.dat"))
                {
                    // The columns are declared before ReadXml so the values load as strings in
                    // this fixed order. Items 0 to 3 of the first row then map to DeveloperID,
                    // ApplicationID, CertificateID and RuName.
                    dtKeys.Columns.Add("DID", typeof(string));
                    dtKeys.Columns.Add("AID", typeof(string));
                    dtKeys.Columns.Add("CID", typeof(string));
                    dtKeys.Columns.Add("RNM", typeof(string));
                    
                    dtKeys.ReadXml(@".\Keys.dat");

                    DeveloperID = dtKeys.Rows[0].ItemArray[0].ToString();
                    ApplicationID = dtKeys.Rows[0].ItemArray[1].ToString();
                    CertificateID = dtKeys.Rows[0].ItemArray[2].ToString();
                    RuName = dtKeys.Rows[0].ItemArray[3].ToString();
                }
                else
                {
                    DeveloperID = @"YOUR_DEV_ID";
                    ApplicationID = @"YOUR_APP_ID";
                    CertificateID = @"YOUR_CERT_ID";
                    RuName = @"YOUR_RUNAME";
                }
                
                // The production endpoints are set whichever source the keys came from.
                SoapApiServerUrl = "https://api.ebay.com/wsapi";
                SignInUrl = "https://signin.ebay.com/ws/eBayISAPI.dll?SignIn";
            }
        }
    }
}
