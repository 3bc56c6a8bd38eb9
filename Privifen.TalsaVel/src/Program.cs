/*
 * Starts the application by enabling visual styles and running MainForm. Any exception that
 * escapes, including one raised while opening a port in MainForm's constructor, becomes a message
 * box chosen by exception type and message text. It also supplies the file version shown in the
 * About box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Privifen.TalsaVel.Properties;

namespace Privifen.TalsaVel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception e)
            {
                CheckException(e);
            }
        }

        /// <summary>
        /// Reads the FileVersion resource of the running executable.
        /// </summary>
        public static string GetVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        /// <summary>
        /// Types are compared exactly, so subclasses of the listed exceptions get the generic
        /// message. The branches also depend on the exceptions' message wording.
        /// </summary>
        private static void CheckException(Exception e)
        {
            if (e.GetType() == typeof(System.ComponentModel.Win32Exception))
            {
                if (e.Message == "The requested resource is in use")
                    MessageBox.Show("Request failed; the requested communications port is in use and the device could not be initialized.  Possible cause: Is this program already open?");
                else
                    MessageBox.Show("The port could not be opened.");
            }
            else if (e.GetType() == typeof(System.IO.IOException) || e.GetType() == typeof(UnauthorizedAccessException))
            {
                if (e.Message.Contains("Access to the port"))
                    MessageBox.Show("Access to the port was denied; the requested port may already be in use.");
                else
                    MessageBox.Show("The port could not be opened.");
            }
            else
                MessageBox.Show("An error occurred while initializing the application.");
        }
    }
}
