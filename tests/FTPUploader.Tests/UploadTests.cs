/*
 * Checks the uploader against a local FTP server whose account folders sit under FtpRoot: tests
 * write or read files there directly and compare them with what the program or a BytesRoad
 * FtpClient sees on port 21. The UI tests start a MainWindow, fill its static server and link
 * lists, then run an upload through Upload. Upload sets the path and clicks the handler inside
 * Answer, which records and closes the dialogs, and pumps messages until the test's condition
 * holds. The checks then look at the stored files, the link list, the last-link box, the clipboard
 * and the dialog texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BytesRoad.Net.Ftp;
using Xunit;

namespace FTPUploader.Tests
{
    public class UploadTests : UiTest
    {
        static string OnServer(string user, string name)
        {
            return Path.Combine(FtpRoot, user, name);
        }

        // Open control connections to the FTP server, of any process here (/proc/net/tcp: remote port 21, ESTABLISHED).
        static int FtpConnections()
        {
            // Skip(1) drops the header row; ":0015" is port 21 in hex.
            return File.ReadAllLines("/proc/net/tcp").Skip(1).Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Count(f => f[2].EndsWith(":0015") && f[3] == "01");
        }

        static FtpClient LoggedIn(string user, string password)
        {
            FtpClient client = new FtpClient();
            client.PassiveMode = true;
            client.Connect(-1, "127.0.0.1", 21);
            client.Login(-1, user, password);
            return client;
        }

        /// <summary>
        /// Clicks "Wyślij" for path and waits until done holds (given whether the balloon that ends
        /// a sent upload has opened); returns the messages shown.
        /// </summary>
        static List<string> Upload(MainWindow window, string path, Func<Func<bool>, bool> done)
        {
            Get<TextBox>(window, "filePath").Text = path;
            // Taken before the click, so only a balloon opened by this upload counts.
            Func<bool> sent = BalloonSent();
            return Answer(() =>
            {
                Call(window, "upload_Click");
                // done is handed sent so that each caller decides whether to wait for the balloon
                // as well.
                WaitFor(() => done(sent));
            });
        }

        [Fact]
        public void FtpClientListsATreePutsFilesAndRefusesAWrongPassword()
        {
            Directory.CreateDirectory(OnServer("a", "d 1/sub"));
            File.WriteAllBytes(OnServer("a", "d 1/sub/f x.bin"), new byte[700]);
            File.WriteAllBytes(OnServer("a", "top.bin"), new byte[5]);
            FtpClient client = LoggedIn("a", "pa");

            FtpItem[] root = client.GetDirectoryList(-1, "/");
            // Directories carry no size here, and the entries are sorted because the listing order
            // isn't fixed.
            Assert.Equal(new[] { "d 1 Directory", "top.bin File 5" }, root.Select(i => i.Name + " " + i.ItemType + (i.ItemType == FtpItemType.File ? " " + i.Size : "")).OrderBy(x => x));
            // 705 is 700 bytes in "d 1/sub" plus 5 in top.bin, so the count descends into
            // subdirectories.
            Assert.Equal(705, ServersBase.CalcUsedSpace("/", client));

            client.PutFile(-1, "nowy plik.txt", new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(OnServer("a", "nowy plik.txt")));

            Exception refused = Assert.ThrowsAny<Exception>(() => LoggedIn("a", "zle"));
            // 530 is the FTP reply for a refused login.
            Assert.Contains("530", refused.Message);
        }

        [Fact]
        public void UploadStoresTheFileAndKeepsTheNewest20Links()
        {
            MainWindow window = Started();
            MainWindow.serverList.Add(NewServer("a", 100));
            for (int i = 0; i < 20; i++)
                MainWindow.linkList.Add(new LinkClass { link = "http://old/" + i });
            File.WriteAllText("x#y z.txt", "zawartość");
            // '#' is escaped as %23 in the link, while the space becomes '_' in the stored name
            // x#y_z.txt.
            string link = "http://files.a.test/x%23y_z.txt";
            TextBox lastLink = Get<TextBox>(window, "lastLink");

            List<string> messages = Upload(window, Path.GetFullPath("x#y z.txt"), sent => lastLink.Text == link && sent());

            Assert.Empty(messages);
            Assert.Equal(File.ReadAllBytes("x#y z.txt"), File.ReadAllBytes(OnServer("a", "x#y_z.txt")));
            // 20 old links plus the new one make 21; old/0 is dropped, so old/1 comes first and
            // the count stays 20.
            Assert.Equal(20, MainWindow.linkList.Count);
            Assert.Equal("http://old/1", MainWindow.linkList[0].link);
            WaitFor(() => Clipboard() == link);
            End();
            // A fresh window loads the link list again, so the new link must have been saved by
            // the upload.
            new MainWindow();
            Assert.Equal(link, MainWindow.linkList.Last().link);
        }

        [Fact]
        public void UploadFallsBackToAServerWithRoom()
        {
            MainWindow window = Started();
            MainWindow.serverList.Add(NewServer("a", 0));
            MainWindow.serverList.Add(NewServer("b", 100));
            TextBox lastLink = Get<TextBox>(window, "lastLink");

            // The first server is drawn at random: four uploads try the fallback with odds of 15 in 16.
            for (int i = 0; i < 4; i++)
            {
                File.WriteAllText("f" + i + ".txt", "plik " + i);
                string link = "http://files.b.test/f" + i + ".txt";
                Assert.Empty(Upload(window, Path.GetFullPath("f" + i + ".txt"), sent => lastLink.Text == link && sent()));
                Assert.True(File.Exists(OnServer("b", "f" + i + ".txt")));
            }
            // Server a has capacity 0, so none of the four uploads may land there.
            Assert.Empty(Directory.GetFiles(OnServer("a", "")));
        }

        [Fact]
        public void UploadErrorsSayWhatIsWrongAndGiveTheButtonsBack()
        {
            MainWindow window = Started();
            Button upload = Get<Button>(window, "upload");
            File.WriteAllText("f.txt", "plik");
            string path = Path.GetFullPath("f.txt");

            // An empty path is refused at once, so nothing needs to be waited for.
            Assert.Equal(new[] { "Podaj ścieżkę do pliku" }, Upload(window, "", sent => true));
            Assert.Equal(new[] { "Brak serwerów w bazie" }, Upload(window, path, sent => Dialogs.Count == 1));
            MainWindow.serverList.Add(NewServer("a", 0));
            // Waits for the button too, since the buttons come back only after the message.
            Assert.Equal(new[] { "Brak miejsca na serwerach" }, Upload(window, path, sent => Dialogs.Count == 1 && upload.Enabled));
            MainWindow.serverList[0].password = "zle";
            Get<TextBox>(window, "lastLink").Text = "http://files.a.test/stary.txt";
            // The server's 530 reply becomes the message; sent() turns true after 3 s because a
            // failed upload opens no balloon.
            Assert.StartsWith("530", Upload(window, path, sent => Dialogs.Count == 1 && upload.Enabled && sent()).Single());
            Assert.True(Get<Button>(window, "chooseFile").Enabled && Get<TextBox>(window, "filePath").Enabled);
            // A failed upload must not copy the previous link to the clipboard.
            Assert.NotEqual("http://files.a.test/stary.txt", Clipboard());
        }

        [Fact]
        public void CapacityColumnShowsUsedRoomOrWhyNot()
        {
            new MainWindow();
            Directory.CreateDirectory(OnServer("a", "d 1/sub"));
            File.WriteAllBytes(OnServer("a", "d 1/sub/f.bin"), new byte[1048576]);
            File.WriteAllBytes(OnServer("a", "top.bin"), new byte[524288]);
            ServersBase serversBase = new ServersBase();
            Server wrong = NewServer("a", 3);
            wrong.password = "zle";
            int connections = FtpConnections();

            // 1 MB + 0.5 MB = 1.5 MB used, shown truncated as "1 MB", while the percentage uses
            // 1.5/3 = 50%.
            Assert.Equal("1 MB /3 MB [50%]", serversBase.GetServerCapicity(NewServer("a", 3)));
            // With dontCheckCap set, the text is "Nie sprawdzono".
            Assert.Equal("Nie sprawdzono", serversBase.GetServerCapicity(NewServer("a", 3, true)));
            string text = null;
            List<string> messages = Answer(() => text = serversBase.GetServerCapicity(wrong));
            Assert.StartsWith("Podane dane serwera są nieprawidłowe lub serwer nie odpowiada.", messages.Single());
            // A refused login yields an empty text, and the dialog carries the reason.
            Assert.Equal("", text);
            // Compared with the count taken before, so connections of other processes don't
            // matter.
            Assert.True(FtpConnections() <= connections, "a control connection was left open");
        }
    }
}
