namespace mobileConnections {
    class DownloadConnection {
        public void load() {

        }
    }
}
