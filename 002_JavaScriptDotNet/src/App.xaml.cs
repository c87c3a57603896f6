using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Browser;

namespace JavaScriptDotNet
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // testing init parameters
            int param1 = -1;
            // Missing keys keep the defaults, but a present non-numeric param1 makes Int32.Parse
            // throw during startup.
            if (e.InitParams.ContainsKey("param1"))
                param1 = Int32.Parse(e.InitParams["param1"]);
            string param2 = "- not set -";
            if (e.InitParams.ContainsKey("param2"))
                param2 = e.InitParams["param2"];

            // Page registers itself for scripting in its constructor, so script can reach "Page"
            // only after this line.
            this.RootVisual = new Page(param1, param2);
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                try
                {
                    string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                    // Escapes backslashes first, then turns double quotes into single quotes and
                    // line breaks into \n, so the text stays a valid double-quoted script string
                    // literal.
                    errorMsg = errorMsg.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                    // Rethrowing in script surfaces the error in the browser's script error
                    // reporting; the empty catch keeps a failing Eval from raising a second
                    // unhandled exception.
                    System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
