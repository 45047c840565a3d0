/*
 * A saved link and its date text, as LinkBase lists them.
 */
namespace FTPUploader
{
    public class LinkClass
    {
        public string link = "";
        public string date = "";
    }
}
