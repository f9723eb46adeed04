/*
 * Starts the Windows Forms application on MainForm. Before the message loop starts, it hooks two
 * handlers: one for exceptions on the UI thread and one for unhandled exceptions in the app
 * domain. Both handlers log the exception through Logger.Error and then call Application.Exit.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;


namespace Jp.Co.Talvolia.Alpha.SettingTool {
    static class Program {
        /// <summary>
        /// エントリーポイント
        /// </summary>
        [STAThread]
        static void Main() {
            Application.ThreadException += new ThreadExceptionEventHandler(AppllicationThreadException);
            Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(ApplicationUnhandledException);
            // SetUnhandledExceptionMode only works if it is called before any form is created, so
            // it must stay ahead of Application.Run. CatchException sends UI-thread exceptions to
            // the ThreadException handler instead of letting them end the process.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, false);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void AppllicationThreadException(object sender, ThreadExceptionEventArgs e) {
            ShowErrorMessage(e.Exception, "ThreadExceptionによる例外通知");
            Application.Exit();
        }

        private static void ApplicationUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // ExceptionObject is typed as object and need not be an Exception. In that case
            // nothing is logged, but the application still exits.
            if (e.ExceptionObject is Exception exception) {
                ShowErrorMessage(exception, "UnhandledExceptionによる例外通知");
            }
            Application.Exit();
        }

        private static void ShowErrorMessage(Exception e, string errorMessage) {
            // Nothing is displayed here. The context label, the message and the stack trace are
            // only logged, joined by blank lines.
            Logger.Error(errorMessage + "\n\n" +
                                               e.Message + "\n\n" +
                                               e.StackTrace);
        }
    }
}
