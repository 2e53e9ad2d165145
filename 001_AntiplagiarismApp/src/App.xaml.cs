/*
 * Logs every unhandled exception in the process as an error, hooking the handler when the WPF
 * application is activated.
 */
using System;
using System.Windows;

namespace AntiplagiarismApp
{
    public partial class App : Application
    {
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            AddGlobalExceptionHandler();
        }

        private void AddGlobalExceptionHandler()
        {
            // Activation can happen many times, so unsubscribing first keeps exactly one
            // subscription and stops duplicate log entries.
            AppDomain.CurrentDomain.UnhandledException -= GlobalExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException += GlobalExceptionHandler;
        }

        private void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Logger.Error("Runtime exception", (Exception)args.ExceptionObject);
        }
    }
}
