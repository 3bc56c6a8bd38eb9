/*
 * Drives the port setup dialog as a user would: a helper clicks MainForm's button, finds the
 * visible PortForm, sets its controls on the dialog's thread and clicks OK or Cancel. The click is
 * queued rather than waited on, so a validation message box raised by it cannot stall the test;
 * the returned IAsyncResult goes to App.TakeMessage. Results are checked twice, through MainForm's
 * port label and by parsing the saved config file. The last test shows PortForm directly with COM
 * settings hidden and a forced baud rate.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Privifen.Sports.PortLibrary;
using Xunit;

namespace TalsaVel.Tests
{
    public class SetupPortTests
    {
        /// <summary>Opens the port dialog from MainForm's button, fills it in on its thread and presses a button.</summary>
        private static IAsyncResult Dialog(App app, Action<PortForm> fill)
        {
            app.Click("buttonPortSetup");
            PortForm dialog = (PortForm)App.WaitForForm(f => f is PortForm && f.Visible);
            return Press(dialog, fill, "bOK");
        }

        /// <summary>
        /// fill runs with Invoke and finishes before the click is queued; the click uses
        /// BeginInvoke because its handler may block on a message box until the test reads it.
        /// </summary>
        private static IAsyncResult Press(PortForm dialog, Action<PortForm> fill, string button)
        {
            dialog.Invoke((Action)(() => fill(dialog)));
            return dialog.BeginInvoke((Action)(() => Control<Button>(dialog, button).PerformClick()));
        }

        private static T Control<T>(PortForm dialog, string name) => App.Get<T>(dialog, name);

        /// <summary>
        /// Done when no PortForm is visible any more.
        /// </summary>
        private static void WaitClosed(App app) => App.WaitFor(() => !App.OpenForms().OfType<PortForm>().Any(f => f.Visible));

        /// <summary>
        /// Reads the first Port element of the saved config as an output port, so the stored
        /// settings can be compared with the label's description.
        /// </summary>
        private static string ConfigDescription()
        {
            using (XmlTextReader reader = new XmlTextReader(App.ConfigFile))
            {
                reader.ReadToFollowing("Port");
                return Port.FromXml(reader, PortDirection.Output).Description;
            }
        }

        private static string Label(App app) => app.Do(() => app.Get<Label>("labelPortInfo").Text);

        /// <summary>Waits for Setup Port's click to end, which changes the port's description.</summary>
        private static string NewLabel(App app, string before) => App.Wait(() => Label(app) != before ? Label(app) : null);

        [Fact]
        public void SetupPort_GivesComTcpAndUdpPorts_WritesConfigAndShowsDescription()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int tcp = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The line stays open for the whole test, so "/dev/ttyS92" can be chosen in the
            // dialog; it is disposed only after the app.
            using (new PortTests.Line("/dev/ttyS92"))
            {
                using (App app = new App().Start())
                {
                    // Set inside the dialog callback; Invoke has returned by the time it is read.
                    string first = null;
                    // A new COM port's name (COM1) is not listed here; OK still gives a port on the first listed name.
                    Dialog(app, d =>
                    {
                        Assert.Equal(new object[] { "COM", "TCP/IP", "UDP/IP" }, Control<ComboBox>(d, "cbType").Items.Cast<object>());
                        first = (string)Control<ComboBox>(d, "cbComPortName").SelectedItem;
                    });
                    string label = NewLabel(app, "Unconfigured port");
                    // Nothing was chosen, so the port takes 19200 bps and 8N1.
                    Assert.StartsWith(first + ", 19200bps, 8N1", label);

                    // Reopening the dialog shows the port saved last time.
                    Dialog(app, d =>
                    {
                        Assert.Equal(first, Control<ComboBox>(d, "cbComPortName").SelectedItem);
                        Control<ComboBox>(d, "cbComPortName").SelectedItem = "/dev/ttyS92";
                        Control<ComboBox>(d, "cbComBaud").SelectedItem = "9600";
                        Control<RadioButton>(d, "rbComParityEven").Checked = true;
                    });
                    // Even parity turns 8N1 into 8E1.
                    Assert.Equal("/dev/ttyS92, 9600bps, 8E1", NewLabel(app, label));
                    Assert.Equal("/dev/ttyS92, 9600bps, 8E1", ConfigDescription());
                    App.WaitFor(() => app.Get<Port>("portOut").Status == PortStatus.Open);

                    // Index 1 is "TCP/IP" in the item list checked above.
                    Dialog(app, d =>
                    {
                        Control<ComboBox>(d, "cbType").SelectedIndex = 1;
                        Control<TextBox>(d, "tbTcpPort").Text = tcp.ToString();
                        Control<RadioButton>(d, "rbTcpOut").Checked = true;
                        Control<TextBox>(d, "tbTcpAddr").Text = "127.0.0.1";
                    });
                    // rbTcpOut makes the app connect out, so this accept completes once the new
                    // port is applied.
                    using (Socket scoreboard = listener.AcceptSocket())
                    {
                        Assert.Equal("TCP (port " + tcp + ") to 127.0.0.1", NewLabel(app, "/dev/ttyS92, 9600bps, 8E1"));
                        Assert.Equal("TCP (port " + tcp + ") to 127.0.0.1", ConfigDescription());
                    }

                    Dialog(app, d =>
                    {
                        // Index 2 is "UDP/IP"; only the port number is set, and the description
                        // reads Broadcast.
                        Control<ComboBox>(d, "cbType").SelectedIndex = 2;
                        Control<TextBox>(d, "tbUdpPort").Text = "4200";
                    });
                    Assert.Equal("UDP (port 4200) Broadcast", NewLabel(app, "TCP (port " + tcp + ") to 127.0.0.1"));
                    Assert.Equal("UDP (port 4200) Broadcast", ConfigDescription());
                }
            }
            listener.Stop();
        }

        [Fact]
        public void SetupPort_RefusesBadPortNumberMissingAndBadAddress()
        {
            using (App app = new App().Start())
            {
                // 70000 is above 65535.
                IAsyncResult ok = Dialog(app, d =>
                {
                    Control<ComboBox>(d, "cbType").SelectedIndex = 1;
                    Control<TextBox>(d, "tbTcpPort").Text = "70000";
                });
                // Index 1 is the message text; the refused dialog stays open and is found again
                // below.
                Assert.Equal("The TCP/IP port number must be an integer in the range [0 - 65535].", App.TakeMessage(ok)[1]);

                PortForm dialog = (PortForm)App.WaitForForm(f => f is PortForm && f.Visible);
                // The port is now valid, but an empty address list is refused.
                ok = Press(dialog, d => { Control<TextBox>(d, "tbTcpPort").Text = "4100"; Control<TextBox>(d, "tbTcpAddr").Text = ""; }, "bOK");
                Assert.Equal("TCP/IP requires at least one destination address when connecting.", App.TakeMessage(ok)[1]);
                // Entries are split at ';' and keep their leading space, as the message shows.
                ok = Press(dialog, d => Control<TextBox>(d, "tbTcpAddr").Text = "127.0.0.1; scoreboard", "bOK");
                Assert.Equal("The entry \" scoreboard\" is not a valid IP address", App.TakeMessage(ok)[1]);
                // Switching to UDP with -1 is checked against the same 0–65535 range.
                ok = Press(dialog, d => { Control<ComboBox>(d, "cbType").SelectedIndex = 2; Control<TextBox>(d, "tbUdpPort").Text = "-1"; }, "bOK");
                Assert.Equal("The UDP/IP port number must be an integer in the range [0 - 65535].", App.TakeMessage(ok)[1]);

                // Cancel after the refusals saves nothing: the label stays and no config file
                // appears.
                Press(dialog, d => { }, "bCancel");
                WaitClosed(app);
                Assert.Equal("Unconfigured port", Label(app));
                Assert.False(File.Exists(App.ConfigFile));
            }
        }

        /// <summary>Shows the dialog on a thread of its own, as a caller does, and presses OK.</summary>
        private static ComPort ShowWithForcedBaud(int baud)
        {
            // AllowComSettings false hides the COM choices, and ForceComBaud supplies the rate to
            // use instead.
            PortForm dialog = new PortForm { Direction = PortDirection.Output, AllowComSettings = false, ForceComBaud = baud };
            // ShowDialog blocks, so it runs on its own STA thread, which WinForms needs.
            Thread ui = new Thread(() => dialog.ShowDialog());
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits until the dialog can take Invoke calls.
            App.WaitFor(() => dialog.IsHandleCreated && dialog.Visible);
            Press(dialog, d => { }, "bOK");
            // Joins for at most 10 seconds so a dialog that stays open fails the test instead of
            // hanging it.
            Assert.True(ui.Join(10000), "the dialog did not close");
            return (ComPort)dialog.Port;
        }

        [Fact]
        public void PortForm_WithoutComSettings_TakesForcedBaud_KeepsSelectionWhenNotListed()
        {
            // 9600 is one of the listed rates, so it is taken as forced; parity stays None.
            ComPort forced = ShowWithForcedBaud(9600);
            Assert.Equal(9600, forced.ComBaud);
            Assert.Equal(System.IO.Ports.Parity.None, forced.ComParity);
            // 14400 is not listed, so the selection keeps its 19200 default.
            Assert.Equal(19200, ShowWithForcedBaud(14400).ComBaud);
        }
    }
}
