/*
 * Refreshes a local set of ten numbered GIF images and an Adv.xml file under .\Adv from a fixed
 * remote folder when the last refresh is more than 30 days old or Adv.xml is missing. Each file is
 * downloaded into .\Adv\Update and then moved over the old copy. A failure skips only that file.
 * Only a successful Adv.xml download records the new refresh time in the application settings.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;

namespace DraraLin
{
    class clsAdvUpdater
    {
        const string AdvURL = "http://ads.example/Adv/";

        public void CheckForUpdate()
        {
            if ((DateTime.Now - DraraLin.Properties.Settings.Default.LastAdvUpdate).TotalDays > 30 || !File.Exists(@".\Adv\Adv.xml"))
            {
                if (!Directory.Exists(@".\Adv\Update"))
                    Directory.CreateDirectory(@".\Adv\Update");

                WebClient Client = new WebClient();

                for(int i = 0; i < 10; i++)
                {
                    try
                    {
                        // Keeps the window responsive between the blocking downloads.
                        Application.DoEvents();

                        string strFileName = i.ToString() + ".gif";

                        Client.DownloadFile(AdvURL + strFileName, @".\Adv\Update\" + strFileName);

                        if (File.Exists(@".\Adv\Update\" + strFileName))
                        {
                            File.Delete(@".\Adv\" + strFileName);
                            File.Move(@".\Adv\Update\" + strFileName, @".\Adv\" + strFileName);
                        }
                    }
                    catch
                    { }
                }

                try
                {
                    Client.DownloadFile(AdvURL + "Adv.xml", @".\Adv\Update\Adv.xml");
                    
                    // File.Delete does not throw when the file is absent, so the first run also
                    // reaches the move.
                    File.Delete(@".\Adv\Adv.xml");
                    File.Move(@".\Adv\Update\Adv.xml", @".\Adv\Adv.xml");

                    // Set only after Adv.xml is moved. If that fails, the 30-day check passes
                    // again on the next call.
                    DraraLin.Properties.Settings.Default.LastAdvUpdate = DateTime.Now;
                    DraraLin.Properties.Settings.Default.Save();
                }
                catch
                { }

            }
        }
    }
}
