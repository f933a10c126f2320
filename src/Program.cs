using System;
using System.Windows.Forms;

namespace WinDockCLR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Form1 keeps itself hidden at launch; the tray icon opens it.
            Application.Run(new Form1());
        }
    }
}
