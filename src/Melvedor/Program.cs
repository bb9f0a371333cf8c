/*
 * Enables visual styles, then runs the message loop on the form Database.Open returns for the
 * startup folder.
 */
using System;
using System.Windows.Forms;

namespace Melvedor
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(Database.Open(Application.StartupPath));
        }
    }
}
