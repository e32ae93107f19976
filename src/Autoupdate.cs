/*
 * Checks a remote version reply and reports the result through Program.m.changeBottomPanel, using
 * texts from Program.xml. doUpdate fetches a pipe-separated reply and exits the application when
 * the first field contains "die". Otherwise it compares that field with Program.version. A newer
 * version starts a timed rotation of messages; every other outcome shows one message, pauses and
 * clears the panel. The split reply is kept in words so the rotation can reuse it, and step counts
 * the rotation's passes.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;

namespace mobileConnections {
    class Autoupdate {

        public void doUpdate() {
            // When Program.banInet is set, no request is made: the no_inet text shows for three
            // seconds and then the panel is cleared.
            if (!Program.banInet) {
                string url = "http://updates.example/m/version_debug.php";

                try {
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    webRequest.Method = "GET";
                    webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; WOW64; Trident/4.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; InfoPath.2; OfficeLiveConnector.1.4; OfficeLivePatch.1.3; .NET CLR 1.1.4322; .NET4.0C; .NET4.0E; Creative AutoUpdate v1.40.01)";
                    webRequest.Referer = "http://referrer.example";
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.Timeout = 50000;
                    webRequest.AllowAutoRedirect = true;
                    HttpWebResponse resp = (HttpWebResponse)webRequest.GetResponse();
                    Stream stream = resp.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("UTF-8");
                    StreamReader sr = new StreamReader(stream, encode, true);
                    string strSource = sr.ReadToEnd();
                    resp.Close();
                    stream.Close();
                    sr.Close();

                    if (strSource != null) {
                        words = strSource.Split('|');
                        // The match ignores case and can fall anywhere in the first field, so
                        // "DIE" or any longer word containing it triggers the exit.
                        Match m = Regex.Match(words[0], "die", RegexOptions.IgnoreCase);

                        if (m.Success) {
                            Application.Exit();
                        }

                        // Invariant culture makes "1.5" parse as 1.5 whatever the machine's
                        // decimal separator is. With Program.version at 1.4, that reply takes the
                        // new-version branch.
                        if (Convert.ToDouble(words[0], System.Globalization.CultureInfo.InvariantCulture) > Program.version) {
                            Program.m.changeBottomPanel(Program.xml.getXMLElement("newversion"));
                            Thread.Sleep(2000);
                            cycleNewVersionTexts();
                        } else {
                            Program.m.changeBottomPanel(Program.xml.getXMLElement("actualversion"));
                            Thread.Sleep(2000);
                            hideBottomPanel();
                        }
                    } else {
                        Application.Exit();
                    }
                } catch (Exception) {
                    Program.m.changeBottomPanel(Program.xml.getXMLElement("noupdateserver"));
                    Thread.Sleep(3000);
                    hideBottomPanel();
                }
            } else {
                Program.m.changeBottomPanel(Program.xml.getXMLElement("no_inet"));
                Thread.Sleep(3000);
                hideBottomPanel();
            }
        }

        private void hideBottomPanel() {
            Program.m.changeBottomPanel(null);
        }

        private void cycleNewVersionTexts() {
            // step % 3 picks the text: 0 is the new-version notice, 1 is the download text with
            // the version, and 2 is the second reply field. Starting from 0, thirty passes of 2.5
            // seconds take about 75 seconds before the panel clears.
            while (step < 30) {
                if (step % 3 == 1) {
                    Program.m.changeBottomPanel(Program.xml.getXMLElement("downloadnew") + " " + words[0] + " " + Program.xml.getXMLElement("at"));
                } else if (step % 3 == 2) {
                    Program.m.changeBottomPanel(words[1]);
                } else if (step % 3 == 0) {                 
                    Program.m.changeBottomPanel(Program.xml.getXMLElement("newversion"));
                }

                System.Threading.Thread.Sleep(2500);
                step++;
            }

            hideBottomPanel();
        }
        
        private int step;
        private string[] words;
    }
}
