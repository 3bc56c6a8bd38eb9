/*
 * Tests the port monitor window the way the library's example runs it: on an STA thread of its own
 * whose message loop ends when the monitor closes. Text and the other reads find a view by the
 * name SetupView gives it, searching child controls, and always read through Invoke on the
 * monitor's thread. One test checks which views an input port shows. The other sends real bytes
 * both ways over a loopback TCP connection, checks their escaped form and the Dark colours, then
 * closes the monitor and the port.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using Privifen.Sports.PortLibrary;
using Xunit;

namespace TalsaVel.Tests
{
    public class MonitorTests
    {
        private static string Text(Form monitor, string view) =>
            (string)monitor.Invoke((Func<string>)(() => monitor.Controls.Find(view, true)[0].Text));

        /// <summary>As the library's example runs it: the monitor's thread runs until the monitor closes.</summary>
        private static Thread ShowMonitor(Port port, out Form monitor)
        {
            // WinForms windows need an STA thread. As a background thread, it cannot keep the test
            // process alive if a test fails.
            Thread ui = new Thread(() =>
            {
                port.ShowMonitor(FormColorScheme.Dark);
                Application.Run(Application.OpenForms.OfType<MonitorForm>().First());
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // The wait lasts until the window's handle exists and it is visible, so Invoke on it
            // can succeed.
            monitor = App.WaitForForm(f => f is MonitorForm && f.IsHandleCreated && f.Visible);
            return ui;
        }

        [Fact]
        public void Monitor_OfInputPort_ShowsOnlyTheReceivedView()
        {
            UdpPort port = new UdpPort(PortDirection.Input);
            Form monitor;
            Thread ui = ShowMonitor(port, out monitor);
            // A control in a collapsed split panel reports Visible as false. For an Input port the
            // sent panel is collapsed, so the expected result is { true, false }.
            bool[] visible = (bool[])monitor.Invoke((Func<bool[]>)(() => new[] {
                monitor.Controls.Find("textBoxReceived", true)[0].Visible, monitor.Controls.Find("textBoxSent", true)[0].Visible }));
            port.CloseMonitor();
            // CloseMonitor is expected to close the form, which ends Application.Run and so the
            // thread. The visibility assert runs only after this, so a failure never leaves the
            // thread running.
            Assert.True(ui.Join(5000), "the monitor did not close");
            Assert.Equal(new[] { true, false }, visible);
        }

        [Fact]
        public void Monitor_ShowsReceivedAndSentData_InDarkScheme_ClosesOnCloseMonitor()
        {
            // The TCP port listens on loopback at a port found free, so the test's own client can
            // connect to it.
            TcpPort port = new TcpPort(PortDirection.Bidirectional) { TcpListen = true, TcpListenAddr = IPAddress.Loopback, TcpNetworkPort = PortTests.FreePort() };
            port.Open();
            Form monitor;
            Thread ui = ShowMonitor(port, out monitor);
            Assert.StartsWith("Bidirectional Monitor - TCP (port ", (string)monitor.Invoke((Func<string>)(() => monitor.Text)));

            using (TcpClient client = PortTests.Connect(port.TcpNetworkPort))
            {
                App.WaitFor(() => port.Status == PortStatus.Open);
                // 0x16 is outside printable ASCII and shows as "<16>", while 'H' and 'i' show as
                // themselves. The three bytes come from one write, and the received packet becomes
                // one line ending in NewLine.
                client.GetStream().Write(new byte[] { 0x16, (byte)'H', (byte)'i' }, 0, 3);
                App.WaitFor(() => Text(monitor, "textBoxReceived") == "<16>Hi" + Environment.NewLine);

                // The client must read the same three bytes back before the sent view is checked.
                // EOT (0x04) shows there as "<04>".
                port.SendData(Encoding.ASCII.GetBytes("Ok\x04"));
                Assert.Equal("Ok\x04", Encoding.ASCII.GetString(SendTests.Read(client.Client, 3)));
                App.WaitFor(() => Text(monitor, "textBoxSent") == "Ok<04>" + Environment.NewLine);
            }

            // The form background, a text box background and a text box foreground must match the
            // fields of the Dark scheme that was passed to ShowMonitor.
            Color[] colours = (Color[])monitor.Invoke((Func<Color[]>)(() => new[] { monitor.BackColor,
                monitor.Controls.Find("textBoxReceived", true)[0].BackColor, monitor.Controls.Find("textBoxSent", true)[0].ForeColor }));
            Assert.Equal(new[] { FormColorScheme.Dark.formBack, FormColorScheme.Dark.controlBack, FormColorScheme.Dark.controlText }, colours);

            port.CloseMonitor();
            Assert.True(ui.Join(5000), "the monitor did not close");
            Assert.DoesNotContain(monitor, App.OpenForms());
            // The close is awaited here, so the port is fully Closed before the test ends.
            PortTests.Close(port);
        }
    }
}
