/*
 * Entry point: enables visual styles and runs MainForm with the raw command-line arguments, which
 * MainForm_Load interprets.
 */
using System;
using System.Windows.Forms;

namespace ANnote
{
    static class Program
    {
        /// <summary>
        /// 程序入口：无参数打开主窗口；一个文件则打开它；-note [文件] 以便签窗口打开
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
