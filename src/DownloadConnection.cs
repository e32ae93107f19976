using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

namespace mobileConnections {
    class DownloadConnection {
        /// <summary>
        /// One "departure|arrival|train" string per connection; null when the server can't be reached.
        /// </summary>
        public string[] load(string origin, string destination, string time, string date, string typ, string nahverkehrOnly, string optimize) {
            // Only origin and destination are escaped. The last two arguments are appended with no
            // separator, so each must carry its own "&name=value" form or be empty.
            string answer = request(string.Format("http://fahrplan.example/bin/query?S={0}&Z={1}&time={2}&date={3}&timesel={4}{5}{6}",
                Uri.EscapeDataString(origin), Uri.EscapeDataString(destination), time, date, typ, nahverkehrOnly, optimize));

            if (answer == null) {
                return null;
            }

            // RemoveEmptyEntries drops blank lines, including one left by a trailing newline.
            return answer.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The stations near a point as flat pairs, name then distance, nearest first.
        /// </summary>
        public ArrayList getCity(string x, string y) {
            ArrayList cities = new ArrayList();
            string answer = request(string.Format("http://fahrplan.example/bin/stations?lng={0}&lat={1}", x, y));

            if (answer != null) {
                foreach (string station in answer.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
                    // Each "name|distance" line adds two entries, so names sit at even indexes and
                    // distances at odd ones.
                    cities.AddRange(station.Split('|'));
                }
            }

            return cities;
        }

        /// <summary>
        /// The text the server answers, or null when it can't be reached or has no answer.
        /// </summary>
        public static string request(string url) {
            try {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
                webRequest.Method = "GET";
                webRequest.Timeout = 50000;

                using (HttpWebResponse resp = (HttpWebResponse)webRequest.GetResponse())
                using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8, true)) {
                    return sr.ReadToEnd();
                }
            } catch (WebException) {
                // Only WebException yields null. Others, such as UriFormatException for a
                // malformed URL, reach the caller.
                return null;
            }
        }
    }
}
