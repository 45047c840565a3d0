using System;
using System.Windows.Forms;

namespace FTPUploader
{
    /// <summary>
    /// "Dodaj serwer" and "Edytuj" of ServersBase. OK writes the fields into tempServer; cancel
    /// leaves tempServer as it is.
    /// </summary>
    public partial class AddEditServer : Form
    {
        public static Server tempServer;

        public AddEditServer()
        {
            InitializeComponent();
            AddEditServer.tempServer = new Server();
        }

        // For an edit the caller fills tempServer after the constructor, so the fields are set here.
        private void AddEditServer_Load(object sender, EventArgs e)
        {
            serverName.Text = tempServer.serverName;
            serverAdress.Text = tempServer.serverAdress;
            login.Text = tempServer.login;
            password.Text = tempServer.password;
            capicity.Value = (decimal)tempServer.capicity;
            dontCheckCap.Checked = tempServer.dontCheckCap;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            tempServer.serverName = serverName.Text;
            tempServer.serverAdress = serverAdress.Text;
            tempServer.login = login.Text;
            tempServer.password = password.Text;
            tempServer.capicity = (double)capicity.Value;
            tempServer.dontCheckCap = dontCheckCap.Checked;
            Close();
        }
    }
}
