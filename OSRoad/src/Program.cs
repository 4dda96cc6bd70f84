/*
 * Starts the program with visual styles and GDI text rendering as control defaults, then runs the
 * message loop until the main form closes.
 */
using System;
using System.Windows.Forms;

namespace Dalrinex.NorreRio.OSRoad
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
            Application.Run(new FormMain());
        }
    }
}
