/*
 * Drives the global hotkeys from outside through X11 tools: xclip sets and reads the clipboard and
 * xdotool presses the keys, so the keys reach the program the way a user's would. Ctrl+Alt+L must
 * copy the text of lastLink. Ctrl+Alt+S must upload a file only when the clipboard holds exactly
 * one copied file. The Options switch must turn both keys off and back on, and the off state must
 * still hold after a restart.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FTPUploader.Tests
{
    public class HotkeyTests : UiTest
    {
        /// <summary>
        /// The type is the X11 selection target: UTF8_STRING offers plain text, while the upload
        /// tests pass text/uri-list so that the clipboard looks like copied files.
        /// </summary>
        static void CopyToClipboard(string text, string type = "UTF8_STRING")
        {
            // The text is handed to xclip on its standard input, which the -i option makes it
            // read.
            Run("xclip", "-selection clipboard -t " + type + " -i", text);
            // xclip takes the selection after it has gone to the background.
            WaitFor(() => Run("xclip", "-o -selection clipboard -t " + type) == text);
        }

        [Fact]
        public void ClickOnTheLastLinkCopiesIt()
        {
            MainWindow window = new MainWindow();
            // Non-ASCII letters in the link check that it reaches the clipboard with no characters
            // lost.
            Get<TextBox>(window, "lastLink").Text = "http://files.a.test/zażółć.txt";
            Call(window, "lastLink_Click");
            Assert.Equal("http://files.a.test/zażółć.txt", Clipboard());
        }

        [Fact]
        public void CtrlAltLCopiesTheLastLink()
        {
            MainWindow window = new MainWindow();
            Get<TextBox>(window, "lastLink").Text = "http://files.a.test/l.txt";
            // A different value goes in first, so the WaitFor below can only pass once the hotkey
            // has replaced it.
            CopyToClipboard("przed");
            Run("xdotool", "key ctrl+alt+l");
            WaitFor(() => Clipboard() == "http://files.a.test/l.txt");
        }

        [Fact]
        public void CtrlAltSUploadsTheOneCopiedFile()
        {
            MainWindow window = Started();
            // The capacity of 100 leaves room for the small file, and the folder "a" under FtpRoot
            // is where the upload is looked for afterwards.
            MainWindow.serverList.Add(NewServer("a", 100));
            File.WriteAllText("s p.txt", "skrót");
            // The URI carries %20 where the file name has a space; the expected link and the file
            // on the server show that space turned into an underscore, so "s p.txt" arrives as
            // s_p.txt.
            CopyToClipboard("file://" + Path.GetFullPath("s%20p.txt") + "\n", "text/uri-list");
            Func<bool> sent = BalloonSent();
            // The list of dialogs opened during the key press must stay empty: the upload must end
            // with the new link and a balloon, with no dialog or message box.
            Assert.Empty(Answer(() =>
            {
                Run("xdotool", "key ctrl+alt+s");
                WaitFor(() => Get<TextBox>(window, "lastLink").Text == "http://files.a.test/s_p.txt" && sent());
            }));
            // The uploaded file must keep its content, including the non-ASCII letter.
            Assert.Equal("skrót", File.ReadAllText(Path.Combine(FtpRoot, "a", "s_p.txt")));
        }

        [Fact]
        public void UploadByHotkeyNeedsExactlyOneFile()
        {
            MainWindow window = new MainWindow();
            MainWindow.serverList.Add(NewServer("a", 100));
            File.WriteAllText("a.txt", "a");
            File.WriteAllText("b.txt", "b");
            // Both clipboards must be refused: two file URIs at once, and a bare path given as
            // plain text rather than as a uri-list.
            foreach (string[] clipboard in new[] {
                new[] { "file://" + Path.GetFullPath("a.txt") + "\nfile://" + Path.GetFullPath("b.txt") + "\n", "text/uri-list" },
                new[] { Path.GetFullPath("a.txt"), "UTF8_STRING" } })
            {
                CopyToClipboard(clipboard[0], clipboard[1]);
                // The handler is called directly with null sender and args, so only the clipboard
                // content decides; Pump gives any started work time to show before the check.
                MainWindow.UploadByHotkey(null, null);
                Pump(500);
                Assert.Equal("", Get<TextBox>(window, "filePath").Text);
            }
            // Neither case may have put a file on the server.
            Assert.Empty(Directory.GetFiles(Path.Combine(FtpRoot, "a")));
        }

        [Fact]
        public void OptionsSwitchTurnsTheHotkeysOffAndOn()
        {
            MainWindow window = new MainWindow();
            Get<TextBox>(window, "lastLink").Text = "http://files.a.test/o.txt";
            Options options = new Options();
            // The first click of the switch turns the hotkeys off.
            Call(options, "useGlobalHotkeys_Click");
            CopyToClipboard("przed");
            Run("xdotool", "key ctrl+alt+l");
            Pump(500);
            // The key press must leave the earlier clipboard text in place.
            Assert.Equal("przed", Clipboard());

            // After End and a fresh MainWindow the off state is read back, which shows that the
            // switch is saved.
            End();
            window = new MainWindow();
            Assert.False(MainWindow.useHotkeys);
            Get<TextBox>(window, "lastLink").Text = "http://files.a.test/o.txt";
            Run("xdotool", "key ctrl+alt+l");
            Pump(500);
            Assert.Equal("przed", Clipboard());

            options = new Options();
            // A second click turns the keys on again, and they work without a restart.
            Call(options, "useGlobalHotkeys_Click");
            Run("xdotool", "key ctrl+alt+l");
            WaitFor(() => Clipboard() == "http://files.a.test/o.txt");
        }
    }
}
