using System;
using System.Media;
using System.Windows.Forms;

namespace FTPUploader
{
    /// <summary>
    /// "Baza linków": the saved links with their dates; the chosen one is copied to the clipboard.
    /// </summary>
    public partial class LinkBase : Form
    {
        public LinkBase()
        {
            InitializeComponent();

            for (int i = 0; i < MainWindow.linkList.Count; i++)
            {
                linkList.Items.Add(MainWindow.linkList[i].link);
                linkList.Items[i].SubItems.Add(MainWindow.linkList[i].date);
            }
        }

        private void bCopy_Click(object sender, EventArgs e)
        {
            if (linkList.SelectedIndices.Count > 0)
            {
                MainWindow.ClipboardSetText(MainWindow.linkList[linkList.SelectedIndices[0]].link);
                SystemSounds.Exclamation.Play();
            }
        }
    }
}
