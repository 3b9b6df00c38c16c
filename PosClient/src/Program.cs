/*
 * Starts the application. It enables visual styles, routes unhandled exceptions on the UI thread
 * to ExceptionHandler.ProcessException, and runs FrmMain as the main form.
 */
using System;
using System.Threading;

namespace PosClient
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // Attached before Application.Run, so exceptions raised in the message loop reach this
            // handler.
            System.Windows.Forms.Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                ExceptionHandler.ProcessException(e.Exception);
            };
            System.Windows.Forms.Application.Run(new FrmMain());
        }
    }
}
