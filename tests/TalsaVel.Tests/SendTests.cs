/*
 * Checks what pressing Send All puts on the wire: the app is configured to connect out to a
 * loopback TcpListener, the test fills the home and away lists, clicks the button, and reads the
 * packet from the accepted socket. The expected bytes come from Ertd.FormatSendDataPacket and are
 * also pinned against literal text. The Send test's calls must run in order: start the listener,
 * start the app, accept its connection, wait for the port to open, then send.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Privifen.Sports.PortLibrary;
using Xunit;

namespace TalsaVel.Tests
{
    public class SendTests
    {
        /// <summary>
        /// Listen is False and Address is loopback, so the app dials the given port rather than
        /// waiting for a caller; the tests run a listener there.
        /// </summary>
        public static string TcpConfig(int port) =>
            "<Config><Input><Port type=\"Tcp\"><Listen>False</Listen><NetworkPort>" + port + "</NetworkPort><Address>127.0.0.1</Address></Port></Input></Config>";

        /// <summary>
        /// Receive may return fewer bytes than asked, so the loop keeps reading until exactly count
        /// bytes are in the buffer.
        /// </summary>
        public static byte[] Read(Socket socket, int count)
        {
            byte[] data = new byte[count];
            // A 10000 ms timeout makes a missing packet throw instead of hanging the test.
            socket.ReceiveTimeout = 10000;
            for (int read = 0; read < count; )
                read += socket.Receive(data, read, count - read, SocketFlags.None);
            return data;
        }

        [Fact]
        public void Send_WritesHomeAndAwayPacketToConfiguredTcpPort()
        {
            // Port 0 lets the system pick a free port, which is read back on the next lines and
            // put into the config.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // AcceptSocket blocks until the started app connects, so the scoreboard socket is the
            // app's output link.
            using (App app = new App(TcpConfig(port)).Start())
            using (Socket scoreboard = listener.AcceptSocket())
            {
                Assert.Equal("TCP (port " + port + ") to 127.0.0.1", app.Do(() => app.Get<Label>("labelPortInfo").Text));
                // Sending before the port reports Open could lose the packet.
                App.WaitFor(() => app.Get<Port>("portOut").Status == PortStatus.Open);
                app.Do(() =>
                {
                    app.Get<ListBox>("listBoxHome").Items.Add("Eagles");
                    app.Get<ListBox>("listBoxAway").Items.Add("Hawks");
                    app.Get<ListBox>("listBoxHome").SelectedIndex = 0;
                    app.Get<ListBox>("listBoxAway").SelectedIndex = 0;
                });
                app.Click("buttonSendAll");

                // Two 20-wide left-justified fields, home then away, with the same number the app
                // is expected to use.
                string expected = Encoding.ASCII.GetString(Ertd.FormatSendDataPacket(47,
                    new Field(20, RtdJustify.Left, "Eagles"), new Field(20, RtdJustify.Left, "Hawks")));
                Assert.Equal(expected, Encoding.ASCII.GetString(Read(scoreboard, expected.Length)));
                // "Eagles" (6) gets 14 spaces and "Hawks" (5) gets 15, each filling 20 characters.
                Assert.Contains("\x01" + "0040100047\x02" + "Eagles" + new string(' ', 14) + "Hawks" + new string(' ', 15) + "\x04", expected);
                Assert.Equal("Home: Eagles", app.Do(() => app.Get<Label>("labelHomeOutput").Text));
                Assert.Equal("Away: Hawks", app.Do(() => app.Get<Label>("labelAwayOutput").Text));

                // A list with no selection sends its field blank.
                app.Do(() => app.Get<ListBox>("listBoxAway").SelectedIndex = -1);
                app.Click("buttonSendAll");
                // Blank away field: 14 spaces after "Eagles" plus 20 blank characters gives 34
                // before the end byte; the packet length is unchanged.
                Assert.Contains("Eagles" + new string(' ', 34) + "\x04", Encoding.ASCII.GetString(Read(scoreboard, expected.Length)));
                Assert.Equal("Away: ", app.Do(() => app.Get<Label>("labelAwayOutput").Text));
            }
            // Stopped only after the app and accepted socket are disposed.
            listener.Stop();
        }

        [Fact]
        public void Send_WithNoPort_SaysSoAndSendsNothing()
        {
            // No config is given, so the app has no port set up.
            using (App app = new App().Start())
            {
                int sent = 0;
                // Counts any transmit attempt, so a send that slipped past the check would show.
                app.Get<Port>("portOut").TransmitData += (p, d) => sent++;
                Assert.Equal(new[] { "Error", "You have not set up a port yet." }, App.TakeMessage(app.Click("buttonSendAll")));
                Assert.Equal(0, sent);
                // The refusal leaves the button usable.
                Assert.True(app.Do(() => app.Get<Button>("buttonSendAll").Enabled));
            }
        }

        /// <summary>
        /// Pure formatter test with no app or socket.
        /// </summary>
        [Fact]
        public void Packet_FillsCutsAndChecksumsAsTheWorkedExample()
        {
            // "hello" is exactly 5 characters, so the field needs no fill or cut.
            Assert.Equal("\x16" + "20000000\x01" + "0040100035\x02hello\x04" + "8A\x17",
                Encoding.ASCII.GetString(Ertd.FormatSendDataPacket(35, new Field(5, RtdJustify.Left, "hello"))));
            // "hi" is filled to "hi   " and "toolong" cut to "too"; the checksum follows the bytes.
            Assert.Equal("\x16" + "20000000\x01" + "0040109999\x02hi   too\x04" + "15\x17",
                Encoding.ASCII.GetString(Ertd.FormatSendDataPacket(9999, new Field(5, RtdJustify.Left, "hi"), new Field(3, RtdJustify.Left, "toolong"))));
        }
    }
}
