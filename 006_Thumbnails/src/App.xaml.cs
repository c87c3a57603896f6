/*
 * Hosts the Silverlight application. The constructor wires the startup, exit and
 * unhandled-exception handlers before loading the XAML. Startup shows a Page, and when no debugger
 * is attached, unhandled errors are reported to the browser instead of stopping the app.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;
namespace Thumbnails
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.OnStartup;
            this.Exit += this.OnExit;
            this.UnhandledException += this.Application_UnhandledException;
            InitializeComponent();
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void OnExit(object sender, EventArgs e)
        {
        }
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                e.Handled = true;
                try
                {
                    // The message and stack trace are joined with a literal backslash-n. Quotes
                    // and CRLFs are escaped so the text stays a valid script string literal inside
                    // the Eval call.
                    string errorMsg = e.ExceptionObject.Message + "\\n" + e.ExceptionObject.StackTrace;
                    errorMsg = errorMsg.Replace("\"", "\\\"").Replace("\r\n", "\\n");
                    HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application: " + errorMsg + "\");");
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
