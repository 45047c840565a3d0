using System;
using System.Windows.Forms;

namespace FTPUploader
{
    /// <summary>
    /// Asks for the program password before ServersBase shows the server passwords.
    /// </summary>
    public partial class PassDialog : Form
    {
        public PassDialog()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            if (pass.Text == MainWindow.password)
            {
                ServersBase.showPass = true;
            }
            else
            {
                MessageBox.Show("Podałeś niepoprawne hasło");
            }
            Close();
        }
    }
}
