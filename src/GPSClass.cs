/*
 * Starts a GPS handler on port COM4: when constructed and sets isFixed to true once the handler
 * reports a fix.
 */
using System;
using SharpGps;

namespace mobileConnections {
    class GPSClass {
        public bool isFixed = false;

        public GPSClass() {
            GPSHandler gps = new GPSHandler();
            gps.NewGPSFix += new EventHandler(gps_NewGPSFix);
            gps.Start("COM4:");
        }

        private void gps_NewGPSFix(object sender, EventArgs e) {
            isFixed = true;
        }
    }
}
