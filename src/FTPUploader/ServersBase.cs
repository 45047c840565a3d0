/*
 * Server list window that shows each entry of MainWindow.serverList as one row with five columns.
 * It lets the user add, edit and delete servers. Row i of servList corresponds to serverList[i],
 * so each handler changes both lists at the same index and then saves with MainWindow.SaveAll. The
 * used-space column is filled by connecting to the server over FTP and summing file sizes
 * recursively. Passwords stay masked unless showPass becomes true through PassDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using BytesRoad.Net.Ftp;

namespace FTPUploader
{
    public partial class ServersBase : Form 
    {
        /// <summary>
        /// Static flag that showPasswords_Click reads after PassDialog closes. When true, the
        /// password column shows plain text.
        /// </summary>
        public static bool showPass;
        /// <summary>
        /// Builds the used-space cell for one server, or returns "Nie sprawdzono" when checking is
        /// turned off for it. It connects in passive mode on port 21, logs in and sums the whole
        /// tree from the root. On any failure it shows a message box and returns an empty string,
        /// and the client is disposed in every case.
        /// </summary>
        public string GetServerCapicity(Server server)
        {
            if (server.dontCheckCap)
                return "Nie sprawdzono";

            FtpClient ftpClient = new FtpClient();

            string text = "";
            ftpClient.PassiveMode = true;
            try
            {
                ftpClient.Connect(-1, server.serverAdress, 21);
                ftpClient.Login(-1, server.login, server.password);

                long usedBytes = CalcUsedSpace("/", ftpClient);

                // Converts bytes to MB at 1048576 bytes per MB. For example, 52428800 bytes with
                // capicity 200 gives 50 MB and 25 percent, shown as "50 MB /200 MB [25%]".
                double usedMb = usedBytes / 1048576.0;
                double percentage = (usedMb / server.capicity) * 100;

                text = text + (int)usedMb + " MB /" + server.capicity + " MB [" + (int)percentage + "%]";
            }
            catch (Exception e)
            {
                MessageBox.Show("Podane dane serwera są nieprawidłowe lub serwer nie odpowiada.\n\n" + e.Message, "FTPUploader");
            }
            finally
            {
                ftpClient.Dispose();
            }

            return text;
        }
        /// <summary>
        /// Recursively adds the sizes of all non-directory items under path, so directories count
        /// only through their contents. The path must end with a slash, because each child path is
        /// built by appending the name and a slash, as in "/" then "/img/".
        /// </summary>
        public static long CalcUsedSpace(string path, FtpClient client)
        {
            long bytes = 0;

            FtpItem[] items = client.GetDirectoryList(-1, path);

            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].ItemType == FtpItemType.Directory)
                {
                    bytes += CalcUsedSpace(path + items[i].Name + "/", client);
                }
                else
                {
                    bytes += items[i].Size;
                }
            }

            return bytes;
        }

        public ServersBase()
        {
            InitializeComponent();
            ServersBase.showPass = false;

            // Rows are added in list order so that item index i matches serverList[i]. The delete,
            // edit and show-password handlers depend on this.
            for (int i = 0; i < MainWindow.serverList.Count; i++)
            {
                servList.Items.Add(MainWindow.serverList[i].serverName);
                servList.Items[i].SubItems.Add(MainWindow.serverList[i].serverAdress);
                servList.Items[i].SubItems.Add(MainWindow.serverList[i].login);

                if (ServersBase.showPass)
                {
                    servList.Items[i].SubItems.Add(MainWindow.serverList[i].password);
                }
                else
                {
                    // The mask has one asterisk per character, so "abc" becomes "***".
                    string stars = "";
                    for (int j = 0; j < MainWindow.serverList[i].password.Length; j++)
                        stars += "*";

                    servList.Items[i].SubItems.Add(stars);
                }
                // Opening the form waits here for one FTP scan per server.
                servList.Items[i].SubItems.Add(GetServerCapicity(MainWindow.serverList[i]));
            }
        }
        private void bAdd_Click(object sender, EventArgs e)
        {
            AddEditServer addServ = new AddEditServer();
            addServ.Text = "Dodaj serwer";
            addServ.ShowDialog();

            // An empty serverName after the dialog closes means no server is added.
            if (AddEditServer.tempServer.serverName != "")
            {
                MainWindow.serverList.Add(AddEditServer.tempServer);
                
                // The new row is the last item, which matches the server appended to the end of
                // serverList.
                servList.Items.Add(AddEditServer.tempServer.serverName);
                servList.Items[servList.Items.Count-1].SubItems.Add(AddEditServer.tempServer.serverAdress);
                servList.Items[servList.Items.Count - 1].SubItems.Add(AddEditServer.tempServer.login);

                if (ServersBase.showPass)
                {
                    servList.Items[servList.Items.Count - 1].SubItems.Add(AddEditServer.tempServer.password);
                }
                else
                {
                    string stars = "";
                    for (int j = 0; j < AddEditServer.tempServer.password.Length; j++)
                        stars += "*";

                    servList.Items[servList.Items.Count-1].SubItems.Add(stars);
                }
                servList.Items[servList.Items.Count - 1].SubItems.Add(GetServerCapicity(AddEditServer.tempServer));
            
                MainWindow.SaveAll();
            }
        }

        private void bDel_Click(object sender, EventArgs e)
        {
            if (servList.SelectedIndices.Count > 0)
            {
                // With MultiSelect off there is at most one selected index. Removing that index
                // from both lists keeps rows and servers aligned.
                int indeks = servList.SelectedIndices[0];
                servList.Items.RemoveAt(indeks);
                MainWindow.serverList.RemoveAt(indeks);
                MainWindow.SaveAll();
            }
        }

        private void bEdit_Click(object sender, EventArgs e)
        {
            if (servList.SelectedIndices.Count > 0)
            {
                int indeks = servList.SelectedIndices[0];

                AddEditServer addServ = new AddEditServer();
                addServ.Text = "Edytuj";
                
                // The selected server's fields are copied into the shared static
                // AddEditServer.tempServer before the dialog opens. Whatever it holds after the
                // dialog closes is written back and saved.
                AddEditServer.tempServer.serverName = MainWindow.serverList[indeks].serverName;
                AddEditServer.tempServer.serverAdress = MainWindow.serverList[indeks].serverAdress;
                AddEditServer.tempServer.login = MainWindow.serverList[indeks].login;
                AddEditServer.tempServer.password = MainWindow.serverList[indeks].password;
                AddEditServer.tempServer.capicity = MainWindow.serverList[indeks].capicity;
                AddEditServer.tempServer.dontCheckCap = MainWindow.serverList[indeks].dontCheckCap;
                addServ.ShowDialog();

                MainWindow.serverList[indeks] = AddEditServer.tempServer;
                MainWindow.SaveAll();

                // SubItems 0 to 4 follow the column order: download address, server address,
                // login, password and used space.
                servList.Items[indeks].SubItems[0].Text = AddEditServer.tempServer.serverName;
                servList.Items[indeks].SubItems[1].Text = AddEditServer.tempServer.serverAdress;
                servList.Items[indeks].SubItems[2].Text = AddEditServer.tempServer.login;

                if (ServersBase.showPass)
                {
                    servList.Items[indeks].SubItems[3].Text = AddEditServer.tempServer.password;
                }
                else
                {
                    string stars = "";
                    for (int j = 0; j < AddEditServer.tempServer.password.Length; j++)
                        stars += "*";
                    servList.Items[indeks].SubItems[3].Text = stars;
                }
                servList.Items[indeks].SubItems[4].Text = GetServerCapicity(AddEditServer.tempServer);
            }
        }

        private void showPasswords_Click(object sender, EventArgs e)
        {
            if (ServersBase.showPass) //gdy teraz sie pokazuja
            {
                // Clicking a CheckBox has already flipped Checked, so the handler sets it
                // explicitly to match showPass.
                showPasswords.Checked = false; //obojetnie czy dobre, czy nie to i tak nie wyswietlamy hasel
                ServersBase.showPass = false;
                for (int i = 0; i < servList.Items.Count; i++)
                {
                    string stars = "";
                    for (int j = 0; j < MainWindow.serverList[i].password.Length; j++)
                        stars += "*";
                    servList.Items[i].SubItems[3].Text = stars;
                }
            }
            else
            {
                // The box stays unchecked while PassDialog is open. Once the modal dialog returns,
                // showPass is read again, and only if it is now true are plain passwords filled in
                // from serverList.
                showPasswords.Checked = false;
                PassDialog pD = new PassDialog();
                pD.ShowDialog();

                if (ServersBase.showPass) 
                {
                    showPasswords.Checked = true;
                    for (int i = 0; i < servList.Items.Count; i++)
                    {
                        servList.Items[i].SubItems[3].Text = MainWindow.serverList[i].password;
                    }
                }
                else
                {
                    showPasswords.Checked = false;
                }
            }
        }
    }
}
