/*
 * Enables visual styles, turns off compatible GDI+ text rendering, and runs MainWindow on an STA
 * thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace DalveLia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
