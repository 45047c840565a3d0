/*
 * Exercises MainWindow and its dialogs by calling their own handlers and pressing their controls:
 * tray showing and hiding, the two close items, the about box, choosing a file, the servers base
 * with its passwords, the link base, the password change and the data.fu round trip. Answer
 * returns the titles or message texts of the windows that open during an action and passes each
 * one, in order, to the next callback. Calling End and then creating a new MainWindow checks what
 * survives a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FTPUploader.Tests
{
    public class MainWindowTests : UiTest
    {
        // Without a window manager a window that was minimized is not shown again: each way of
        // showing it starts from the start.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StartsInTrayAndShowsAndHides(bool doubleClick)
        {
            MainWindow window = new MainWindow();
            ContextMenuStrip trayMenu = Get<ContextMenuStrip>(window, "trayContext");
            RunProgram(window, () =>
            {
                // At start only the tray icon is visible, and the first tray item offers "Pokaż".
                Assert.True(Get<NotifyIcon>(window, "tray").Visible);
                Assert.False(window.Visible);
                Assert.Equal("Pokaż", trayMenu.Items[0].Text);

                // Either the double click or the first tray item must show the window and switch
                // the item's text to "Ukryj".
                if (doubleClick)
                    Call(window, "Tray_DoubleClick");
                else
                    trayMenu.Items[0].PerformClick();
                Assert.True(window.Visible);
                Assert.Equal("Ukryj", trayMenu.Items[0].Text);

                // Minimizing hides the window to the tray; Pump lets the resize handling run
                // before the checks.
                window.WindowState = FormWindowState.Minimized;
                Pump(300);
                Assert.False(window.Visible);
                Assert.Equal("Pokaż", trayMenu.Items[0].Text);
            });
        }

        [Theory]
        [InlineData("zamknijToolStripMenuItem")]
        [InlineData("zamknijToolStripMenuItem2")]
        public void ZamknijEndsTheProgram(string item)
        {
            MainWindow window = new MainWindow();
            RunProgram(window, () =>
            {
                // Each of the two close items must dispose the window.
                Get<ToolStripMenuItem>(window, item).PerformClick();
                Assert.True(window.IsDisposed);
            });
        }

        [Theory]
        [InlineData("pomocToolStripMenuItem")]
        [InlineData("pomocToolStripMenuItem1")]
        public void AboutBoxOpensFromMenuAndTray(string item)
        {
            MainWindow window = new MainWindow();
            // Either item must open exactly one window, titled "O programie".
            Assert.Equal(new[] { "O programie" }, Answer(() => Get<ToolStripMenuItem>(window, item).PerformClick()));
        }

        [Fact]
        public void ChooseFilePutsThePathInTheBox()
        {
            MainWindow window = new MainWindow();
            File.WriteAllText("a b.txt", "x");
            string path = Path.GetFullPath("a b.txt");
            OpenFileDialog dialog = Get<OpenFileDialog>(window, "openFile");

            // The modal file dialog is driven through its own file-name box and open button; the
            // full path, space included, must land in filePath unchanged.
            Answer(() => Call(window, "chooseFile_Click"), form =>
            {
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Call(dialog, "OnClickOpenSaveButton");
            });

            Assert.Equal(path, Get<TextBox>(window, "filePath").Text);
        }

        /// <summary>
        /// Fills the add/edit dialog and confirms it; dontCheckCap is checked so that the list
        /// shows the capacity as not checked.
        /// </summary>
        static void Fill(Form form, string name, string password)
        {
            Find<TextBox>(form, "serverName").Text = name;
            Find<TextBox>(form, "serverAdress").Text = "127.0.0.1";
            Find<TextBox>(form, "login").Text = "a";
            Find<TextBox>(form, "password").Text = password;
            Find<CheckBox>(form, "dontCheckCap").Checked = true;
            Find<Button>(form, "bOk").PerformClick();
        }

        [Fact]
        public void ServersBaseAddsEditsAndDeletesServers()
        {
            MainWindow window = new MainWindow();
            ListView list = null;

            // The callbacks answer the dialogs in the order they open: the servers base, then
            // three adds (the third closed without OK), then the edit, which must open with
            // one.test filled in.
            List<string> dialogs = Answer(() => Call(window, "bazaSerwerówToolStripMenuItem_Click"), serversBase =>
            {
                list = Find<ListView>(serversBase, "servList");
                Find<Button>(serversBase, "bAdd").PerformClick();
                Find<Button>(serversBase, "bAdd").PerformClick();
                Find<Button>(serversBase, "bAdd").PerformClick();
                // Edit acts on row 0 and delete on row 1. The cancelled add put in no row, so the
                // rows were one.test and two.test; deleting two.test leaves only the edited
                // server.
                list.Items[0].Selected = true;
                Find<Button>(serversBase, "bEdit").PerformClick();
                list.Items[1].Selected = true;
                Find<Button>(serversBase, "bDel").PerformClick();
                serversBase.Close();
            }, form => Fill(form, "one.test", "pa"), form => Fill(form, "two.test", "pa"), form => form.Close(),
            form =>
            {
                Assert.Equal("one.test", Find<TextBox>(form, "serverName").Text);
                Fill(form, "edited.test", "secret");
            });

            Assert.Equal(new[] { "Baza serwerów", "Dodaj serwer", "Dodaj serwer", "Dodaj serwer", "Edytuj" }, dialogs);
            Assert.Single(list.Items);
            Assert.Equal("edited.test", list.Items[0].Text);
            // The password column shows one asterisk per character, so "secret" gives six.
            Assert.Equal("******", list.Items[0].SubItems[3].Text);
            // With dontCheckCap set, the capacity column reads "Nie sprawdzono".
            Assert.Equal("Nie sprawdzono", list.Items[0].SubItems[4].Text);
            End();
            // After a restart the edited server must be loaded back as the only one.
            new MainWindow();
            Assert.Equal("edited.test", Assert.Single(MainWindow.serverList).serverName);
        }

        [Fact]
        public void ShowPasswordsAsksForTheProgramPassword()
        {
            MainWindow window = new MainWindow();
            MainWindow.password = "tajne";
            // The server gets the password "pa" (see the restart test below), so it shows as "**"
            // while masked.
            MainWindow.serverList.Add(NewServer("a", 0, true));
            List<string> seen = new List<string>();
            Action<Form> typePassword(string password) => form =>
            {
                Find<TextBox>(form, "pass").Text = password;
                Find<Button>(form, "bOk").PerformClick();
            };

            List<string> dialogs = Answer(() => Call(window, "bazaSerwerówToolStripMenuItem_Click"), serversBase =>
            {
                ListView list = Find<ListView>(serversBase, "servList");
                CheckBox showPasswords = Find<CheckBox>(serversBase, "showPasswords");
                // The first click meets the wrong password, so the column stays masked and the box
                // unchecked; the second, with the right password, shows "pa" and checks the box.
                Call(serversBase, "showPasswords_Click");
                seen.Add(list.Items[0].SubItems[3].Text + showPasswords.Checked);
                Call(serversBase, "showPasswords_Click");
                seen.Add(list.Items[0].SubItems[3].Text + showPasswords.Checked);
                serversBase.Close();
            }, typePassword("zle"), form => form.Close(), typePassword("tajne"));

            Assert.Equal(new[] { "Baza serwerów", "Hasło", "Podałeś niepoprawne hasło", "Hasło" }, dialogs);
            Assert.Equal(new[] { "**False", "paTrue" }, seen);
        }

        [Fact]
        public void LinkBaseListsTheLinksAndCopiesTheChosenOne()
        {
            MainWindow window = new MainWindow();
            MainWindow.linkList.Add(new LinkClass { link = "http://files.a.test/one.txt", date = "2026-12-01 10:00" });
            MainWindow.linkList.Add(new LinkClass { link = "http://files.a.test/two.txt", date = "2026-12-02 11:00" });
            string[] rows = null;

            Answer(() => Call(window, "bazaLinkówToolStripMenuItem1_Click"), linkBase =>
            {
                ListView list = Find<ListView>(linkBase, "linkList");
                // The rows must appear in list order, each with the link first and then its date.
                rows = list.Items.Cast<ListViewItem>().Select(row => row.Text + " " + row.SubItems[1].Text).ToArray();
                // Selecting the second row must copy the second link, not the first.
                list.Items[1].Selected = true;
                Find<Button>(linkBase, "bCopy").PerformClick();
                linkBase.Close();
            });

            Assert.Equal(new[] { "http://files.a.test/one.txt 2026-12-01 10:00", "http://files.a.test/two.txt 2026-12-02 11:00" }, rows);
            Assert.Equal("http://files.a.test/two.txt", Clipboard());
        }

        [Fact]
        public void OptionsChangesThePasswordOnlyWhenAllIsRight()
        {
            MainWindow window = new MainWindow();
            MainWindow.password = "stare";
            Action<Form> change(string old, string new1, string new2) => options =>
            {
                Find<TextBox>(options, "lastPass").Text = old;
                Find<TextBox>(options, "newPass1").Text = new1;
                Find<TextBox>(options, "newPass2").Text = new2;
                Find<Button>(options, "changePass").PerformClick();
            };

            List<string> dialogs = Answer(() => Call(window, "opcjeToolStripMenuItem_Click"), options =>
            {
                // Three attempts fail in turn: a wrong old password, an empty new one, and two new
                // ones that differ; each shows its own message and leaves the password at "stare".
                change("zle", "nowe", "nowe")(options);
                change("stare", "", "")(options);
                change("stare", "nowe", "inne")(options);
                Assert.Equal("stare", MainWindow.password);
                // Only the fourth attempt, with everything right, changes the password, and the
                // change must still hold after a restart.
                change("stare", "nowe", "nowe")(options);
                options.Close();
            });

            Assert.Equal(new[] { "Opcje", "Podałeś niepoprawne hasło", "Wpisz nowe hasło", "Nowe hasło się nie zgadza z jego potwierdzeniem", "Hasło zostało zmienione" }, dialogs);
            End();
            new MainWindow();
            Assert.Equal("nowe", MainWindow.password);
        }

        [Fact]
        public void DataFuKeepsEverythingAcrossARestart()
        {
            new MainWindow();
            // A fractional capacity and a non-ASCII password check that the values come back
            // exactly as they were saved.
            MainWindow.serverList.Add(NewServer("a", 2.5));
            MainWindow.linkList.Add(new LinkClass { link = "http://files.a.test/x.txt", date = "dziś" });
            MainWindow.password = "hasło";
            MainWindow.useHotkeys = false;
            MainWindow.SaveAll();
            // The first byte of data.fu must equal 255 minus the code of '<' (60), which is 195,
            // so the file does not begin with the plain character.
            Assert.Equal(255 - '<', File.ReadAllBytes("data.fu")[0]);
            End();

            new MainWindow();
            // NewServer("a", 2.5) must come back with all six fields as expected: a name built
            // from "a", the loopback address, login a, password pa, capacity 2.5 and dontCheckCap
            // false.
            Server server = Assert.Single(MainWindow.serverList);
            Assert.Equal(new object[] { "files.a.test", "127.0.0.1", "a", "pa", 2.5, false },
                new object[] { server.serverName, server.serverAdress, server.login, server.password, server.capicity, server.dontCheckCap });
            Assert.Equal("http://files.a.test/x.txt dziś", MainWindow.linkList[0].link + " " + MainWindow.linkList[0].date);
            Assert.Equal("hasło", MainWindow.password);
            // The false hotkey flag must also survive the reload.
            Assert.False(MainWindow.useHotkeys);
        }
    }
}
