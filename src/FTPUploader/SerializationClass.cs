using System.Collections.Generic;

namespace FTPUploader
{
    /// <summary>
    /// What MainWindow.SaveAll writes to data.fu and MainWindow.LoadAll reads back.
    /// </summary>
    public class SerializationClass
    {
        public string pass;
        public List<Server> serverList;
        public bool hotkeys;
        public List<LinkClass> linkList;
    }
}
