using System;
using System.Windows.Forms;

namespace EngineInterfaceConfigNet
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
