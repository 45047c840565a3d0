/*
 * Options dialog that edits two settings kept as static state on MainWindow: the global upload
 * hotkeys and the application password. Each change is saved right away with MainWindow.SaveAll,
 * so closing the form needs no extra save step.
 */
using System;
using System.Windows.Forms;

namespace FTPUploader
{
    public partial class Options : Form
    {
        /// <summary>
        /// Sets the checkbox from MainWindow.useHotkeys so the first click toggles from the hotkey
        /// state that is actually registered.
        /// </summary>
        public Options()
        {
            InitializeComponent();

            if (MainWindow.useHotkeys)
            {
                useGlobalHotkeys.Checked = true;
            }
            else
            {
                useGlobalHotkeys.Checked = false;
            }
        }

        private void changePass_Click(object sender, EventArgs e)
        {
            // The checks run in order: the old password, then a non-empty new password, then the
            // confirmation. The first check that fails shows its message, and nothing is changed.
            if (lastPass.Text != MainWindow.password)
            {
                MessageBox.Show("Podałeś niepoprawne hasło");
            }
            else
            {
                if (newPass1.Text == "")
                {
                    MessageBox.Show("Wpisz nowe hasło");
                }
                else
                {
                    if (newPass2.Text != newPass1.Text)
                    {
                        MessageBox.Show("Nowe hasło się nie zgadza z jego potwierdzeniem");
                    }
                    else
                    {
                        // On success the new password is stored and saved. All three boxes are
                        // then cleared, so another change needs fresh input.
                        MainWindow.password = newPass1.Text;
                        MainWindow.SaveAll();
                        MessageBox.Show("Hasło zostało zmienione");
                        lastPass.Text = "";
                        newPass1.Text = "";
                        newPass2.Text = "";
                    }
                }
            }
        }

        private void useGlobalHotkeys_Click(object sender, EventArgs e)
        {
            // Toggles on MainWindow.useHotkeys, not on the checkbox state. The ids returned on
            // registration are kept in id1 and id2 so the next click can unregister the same
            // hotkeys.
            if (MainWindow.useHotkeys) //with hotkeys
            {
                MainWindow.useHotkeys = false;
                MainWindow.HKeys.UnregisterHotKey(MainWindow.id1);
                MainWindow.HKeys.UnregisterHotKey(MainWindow.id2);
            }
            else //without hotkeys
            {
                MainWindow.useHotkeys = true;

                // Ctrl+Alt+S triggers UploadByHotkey and Ctrl+Alt+L triggers GetLinkByHotkey.
                MainWindow.id1 = MainWindow.HKeys.RegisterHotKey(Keys.S, Microsoft.Win32.CHotKeyManager.KeyModifiers.Alt | Microsoft.Win32.CHotKeyManager.KeyModifiers.Control,
                    new EventHandler(MainWindow.UploadByHotkey));
                MainWindow.id2 = MainWindow.HKeys.RegisterHotKey(Keys.L, Microsoft.Win32.CHotKeyManager.KeyModifiers.Alt | Microsoft.Win32.CHotKeyManager.KeyModifiers.Control,
                    new EventHandler(MainWindow.GetLinkByHotkey));
            }

            MainWindow.SaveAll();
        }
    }
}
