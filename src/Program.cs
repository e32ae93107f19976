/*
 * Entry point that fills the static fields every form reaches (the language texts from
 * language.xml beside the exe, the download connection, the database holder and the main window),
 * then runs the main window's message loop.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("tests")]

namespace mobileConnections {
    static class Program {
        public static MainForm m;
        public static DownloadConnection b;
        public static DBConnection db;
        public static loadXML xml;
        public static string lng = "de";
        public static bool banInet = false;
        public static double version = 1.0;

        [STAThread]
        static void Main() {
            xml = new loadXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.xml"));
            b = new DownloadConnection();
            db = new DBConnection();
            m = new MainForm();
            m.Shown += new EventHandler(startUpdate);
            Application.Run(m);
        }

        // The update check reports through the main window's status bar, so it starts once that window exists.
        private static void startUpdate(object sender, EventArgs e) {
            Thread update = new Thread(new ThreadStart(new Autoupdate().doUpdate));
            // Background, so a check still running does not keep the process alive after the
            // window closes.
            update.IsBackground = true;
            update.Start();
        }
    }
}
