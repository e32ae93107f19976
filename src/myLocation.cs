using System;

namespace mobileConnections {
    class myLocation {
        /// <summary>
        /// data: MCC, MNC, LAC, CellID and whether only the short (16 bit) cell id counts.
        /// Returns "latitude|longitude" in degrees; both are empty when the cell is not known.
        /// </summary>
        public string GetLatLng(string[] data) {
            string cellID = data[3];

            if (Convert.ToBoolean(data[4])) {
                cellID = (Convert.ToUInt32(cellID) & 0xFFFF).ToString();
            }

            string answer = DownloadConnection.request(string.Format("http://cells.example/cell?mcc={0}&mnc={1}&lac={2}&cellid={3}", data[0], data[1], data[2], cellID));

            if (answer == null) {
                return "|";
            }

            // The service answers the position in millionths of a degree.
            string[] position = answer.Split(' ');
            return Convert.ToInt32(position[0]) / 1000000.0 + "|" + Convert.ToInt32(position[1]) / 1000000.0;
        }
    }
}
