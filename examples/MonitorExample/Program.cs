using System;
using System.Linq;
using System.Windows.Forms;
using Privifen.Sports.PortLibrary;

namespace MonitorExample
{
    /// <summary>
    /// The port library's example: choose a port in the port dialog, open it, and watch the data
    /// it receives and sends in the monitor until the monitor is closed.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            PortForm portForm = new PortForm();
            portForm.Direction = PortDirection.Bidirectional;
            if (portForm.ShowDialog() != DialogResult.OK)
                return;

            Port port = portForm.Port;
            port.Open();
            port.ShowMonitor(FormColorScheme.Dark);
            Application.Run(Application.OpenForms.OfType<MonitorForm>().First());
            port.Close();
        }
    }
}
