using System.Windows.Forms;

namespace FTPUploader
{
    /// <summary>
    /// "O programie": the program's name and what it does.
    /// </summary>
    public partial class HelpForm : Form
    {
        public HelpForm()
        {
            InitializeComponent();
        }
    }
}
