/*
 * Starts the program by running MainWindow's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace FTPUploader
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainWindow());
        }
    }
}
