namespace FTPUploader
{
    /// <summary>
    /// One FTP server of the user. serverName is the download address that the link is made
    /// from, serverAdress the FTP host; capicity is in megabytes.
    /// </summary>
    public class Server
    {
        public string serverName = "";
        public string serverAdress = "";
        public string login = "";
        public string password = "";
        public double capicity;
        public bool dontCheckCap;
    }
}
