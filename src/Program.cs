/*
 * Entry point: enables visual styles and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace 人事信息管理软件
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
