/*
 * Tests each port type of the library against real local endpoints: a pty for the serial port,
 * loopback TCP in both connect and listen modes, UDP broadcast, and a watched temp file. It also
 * tests the receive buffering and the XML settings round trip. Ports open, read and close on
 * threads of their own. So the helpers wait on Status rather than on the calls returning. Received
 * gathers ReceiveData under a lock because the event arrives on a port thread while the test
 * thread reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Privifen.Sports.PortLibrary;
using Xunit;

namespace TalsaVel.Tests
{
    public class PortTests
    {
        /// <summary>Collects what a port passes on through ReceiveData, one entry a packet.</summary>
        internal sealed class Received
        {
            /// <summary>
            /// Packets is locked both when the event adds to it and when Text reads it, because the
            /// two run on different threads.
            /// </summary>
            public readonly List<byte[]> Packets = new List<byte[]>();
            public Received(Port port) { port.ReceiveData += (p, data) => { lock (Packets) Packets.Add(data); }; }
            /// <summary>
            /// All packets are joined into one string, so WaitFor matches however the bytes were
            /// split into packets.
            /// </summary>
            public string Text { get { lock (Packets) return string.Concat(Packets.Select(Encoding.ASCII.GetString)); } }
            public void WaitFor(string text) => App.WaitFor(() => Text == text);
        }

        internal static int FreePort()
        {
            // Binding to port 0 lets the system choose an unused port. The listener is stopped at
            // once, so a test can bind that number again.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static void Open(Port port)
        {
            port.Open();
            // Open returns while the status is still Opening, so the wait lasts until any other
            // status. The Description is the assertion's message, and on failure it carries the
            // error text.
            App.WaitFor(() => port.Status != PortStatus.Opening);
            Assert.True(port.Status == PortStatus.Open, port.Description);
        }

        internal static void Close(Port port)
        {
            port.Close();
            // Close also finishes on the port's thread, so the wait lasts until the status reads
            // Closed.
            App.WaitFor(() => port.Status == PortStatus.Closed);
        }

        /// <summary>
        /// The serial-line stand-in: a socat pty linked as a serial device name, whose other end
        /// is socat's own stdin and stdout. The link is removed before and after.
        /// </summary>
        internal sealed class Line : IDisposable
        {
            public readonly Process Socat;
            private readonly string device;

            public Line(string device)
            {
                this.device = device;
                // A link left over from an earlier run is removed first. File.Delete does nothing
                // when the file is missing.
                File.Delete(device);
                // With "raw" and "echo=0", bytes pass through the pty unchanged and are not echoed
                // back. The "stdio" end ties the other side to the redirected standard input and
                // output streams.
                Socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + device + " stdio")
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                // The port must not open before the link path exists.
                App.WaitFor(() => File.Exists(device));
            }

            public void Dispose()
            {
                // The process is killed and awaited before its link is deleted.
                Socat.Kill();
                Socat.WaitForExit();
                File.Delete(device);
            }
        }

        [Fact]
        public void Com_SendsAndReceivesThroughThePtyStandIn()
        {
            using (Line line = new Line("/dev/ttyS91"))
            {
                ComPort port = new ComPort(PortDirection.Bidirectional) { ComPortName = "/dev/ttyS91" };
                Received received = new Received(port);
                Open(port);

                port.SendData(Encoding.ASCII.GetBytes("to board"));
                byte[] data = new byte[8];
                // A stream read can return fewer bytes than asked for, so the loop reads until all
                // 8 bytes of "to board" have arrived.
                for (int read = 0; read < data.Length; )
                    read += line.Socat.StandardOutput.BaseStream.Read(data, read, data.Length - read);
                Assert.Equal("to board", Encoding.ASCII.GetString(data));

                line.Socat.StandardInput.BaseStream.Write(Encoding.ASCII.GetBytes("from board"), 0, 10);
                // The flush pushes the 10 bytes of "from board" out of the pipe's buffer to the
                // pty.
                line.Socat.StandardInput.BaseStream.Flush();
                received.WaitFor("from board");
                Close(port);
            }
        }

        [Fact]
        public void TcpConnect_SendsToListener()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The listener on port 0 supplies its chosen port number to the TCP port it is meant
            // to reach.
            TcpPort port = new TcpPort(PortDirection.Output) { TcpNetworkPort = ((IPEndPoint)listener.LocalEndpoint).Port };
            port.TcpAddrs.Add(IPAddress.Loopback);
            List<string> transmitted = new List<string>();
            port.TransmitData += (p, data) => transmitted.Add(Encoding.ASCII.GetString(data));
            Open(port);
            // AcceptSocket blocks until the port's open thread has connected.
            using (Socket peer = listener.AcceptSocket())
            {
                port.SendData(Encoding.ASCII.GetBytes("score"));
                // Reading exactly 5 bytes takes all of "score". The TransmitData handler is then
                // expected to have seen the same text.
                Assert.Equal("score", Encoding.ASCII.GetString(SendTests.Read(peer, 5)));
                App.WaitFor(() => transmitted.Contains("score"));
            }
            // The listener's end has gone: a send fails, and the port closes.
            App.WaitFor(() => { port.SendData(new byte[1]); return port.Status == PortStatus.Closed; });

            // Closed while its open thread connects: the close waits for that thread, which opens, then closes.
            SlowTcpPort slow = new SlowTcpPort { TcpNetworkPort = port.TcpNetworkPort };
            slow.TcpAddrs.Add(IPAddress.Loopback);
            slow.Open();
            // Close runs on a thread of its own, so a hang shows up as a failed 5 s Join rather
            // than a stuck test. The listener is still running, so the delayed open can connect
            // before the close finishes.
            Thread closing = new Thread(slow.Close) { IsBackground = true };
            closing.Start();
            Assert.True(closing.Join(5000), "Close while opening did not return");
            App.WaitFor(() => slow.Status == PortStatus.Closed);
            listener.Stop();
        }

        /// <summary>A TCP port whose open thread starts late, as on a slow network.</summary>
        private sealed class SlowTcpPort : TcpPort
        {
            public SlowTcpPort() : base(PortDirection.Output) { }
            /// <summary>
            /// The 200 ms sleep delays the open thread, so the Close from the test arrives before
            /// any connect.
            /// </summary>
            protected override void OpenProc() { Thread.Sleep(200); base.OpenProc(); }
        }

        [Fact]
        public void TcpConnect_Refused_ClosesWithError()
        {
            // Nothing listens on a port just found free, so the connect is refused and the port
            // ends Closed with an error.
            TcpPort port = new TcpPort(PortDirection.Output) { TcpNetworkPort = FreePort() };
            port.TcpAddrs.Add(IPAddress.Loopback);
            port.Open();
            App.WaitFor(() => port.Status == PortStatus.Closed);
            Assert.NotEqual(string.Empty, port.ErrorString);
            // The Description is expected to name the port and the address, followed by "[Error: "
            // and the error text.
            Assert.StartsWith("TCP (port " + port.TcpNetworkPort + ") to 127.0.0.1 [Error: ", port.Description);
        }

        [Fact]
        public void TcpListen_AcceptsAndReceives_CloseWhileWaitingEndsClosed()
        {
            // This listening input port counts a connection as Open only once a client connects,
            // so the client is made first and the status awaited after.
            TcpPort port = new TcpPort(PortDirection.Input) { TcpListen = true, TcpListenAddr = IPAddress.Loopback, TcpNetworkPort = FreePort() };
            Received received = new Received(port);
            port.Open();
            using (TcpClient client = Connect(port.TcpNetworkPort))
            {
                App.WaitFor(() => port.Status == PortStatus.Open);
                client.GetStream().Write(Encoding.ASCII.GetBytes("12:00"), 0, 5);
                // Received.WaitFor waits for the exact text of the 5 bytes sent.
                received.WaitFor("12:00");
            }
            // The peer has closed the connection, and the port closes with it.
            App.WaitFor(() => port.Status == PortStatus.Closed);

            // With no client ever connecting, the port is still Opening after 200 ms. Closing it
            // must then pass through Closing on the way to Closed, and seen records that.
            TcpPort waiting = new TcpPort(PortDirection.Input) { TcpListen = true, TcpListenAddr = IPAddress.Loopback, TcpNetworkPort = FreePort() };
            List<PortStatus> seen = new List<PortStatus>();
            waiting.StatusChanged += (p, status) => { lock (seen) seen.Add(status); };
            waiting.Open();
            Thread.Sleep(200);
            Assert.Equal(PortStatus.Opening, waiting.Status);
            Close(waiting);
            Assert.Contains(PortStatus.Closing, seen);
        }

        /// <summary>Connects once the port listens; its open thread binds after Open returns.</summary>
        internal static TcpClient Connect(int number)
        {
            // The port binds on its open thread, so a connect can be refused at first. Wait
            // retries every 20 ms for up to 10 s, closing each failed client, and returns the
            // first client that connects.
            return App.Wait(() =>
            {
                TcpClient client = new TcpClient();
                try { client.Connect(IPAddress.Loopback, number); return client; }
                catch (SocketException) { client.Close(); return null; }
            });
        }

        [Fact]
        public void Udp_OutputBroadcastReachesInputOnSamePort()
        {
            // UdpPort sends to 255.255.255.255; only the README's own network namespace keeps that
            // on this machine.
            Assert.True(NetworkInterface.GetAllNetworkInterfaces().All(i => i.NetworkInterfaceType == NetworkInterfaceType.Loopback),
                "run the tests with the README's command, in a network namespace with only loopback");
            // Both ports share one port number. The input port is opened first, so it is bound
            // before the broadcast goes out.
            int number = FreePort();
            UdpPort input = new UdpPort(PortDirection.Input) { UdpNetworkPort = number };
            UdpPort output = new UdpPort(PortDirection.Output) { UdpNetworkPort = number };
            Received received = new Received(input);
            Open(input);
            Open(output);
            output.SendData(Encoding.ASCII.GetBytes("HOME 21"));
            received.WaitFor("HOME 21");
            Close(output);
            Close(input);
        }

        [Fact]
        public void FileInput_DeliversContentAtOpenAndAfterChange()
        {
            // A Guid in the folder name keeps runs apart, and the whole folder is deleted at the
            // end.
            string dir = Path.Combine(Path.GetTempPath(), "talsavel-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "score.txt");
            File.WriteAllText(file, "first");
            FilePort port = new FilePort(PortDirection.Input) { FileName = file };
            Received received = new Received(port);
            Open(port);
            received.WaitFor("first");
            // Each new write waits over a second after the last one before the file is written
            // again.
            Thread.Sleep(1100);
            File.WriteAllText(file, "second");
            // EndsWith is used because Text holds every delivery so far, such as "firstsecond".
            App.WaitFor(() => received.Text.EndsWith("second"));

            // A change seen while the writing program still holds the file is read once it lets go.
            // The writer itself waits for any read still running to let go first.
            Thread.Sleep(1100);
            // FileShare.None opens the file only when nothing else has it open, so an IOException
            // means a port read still holds it, and Wait retries. While the writer holds it for 2
            // s, the port's reads cannot open it. The test expects "third" once it is released.
            using (FileStream writer = App.Wait(() => { try { return new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None); } catch (IOException) { return null; } }))
            {
                writer.Write(Encoding.ASCII.GetBytes("third"), 0, 5);
                writer.Flush();
                Thread.Sleep(2000);
            }
            App.WaitFor(() => received.Text.EndsWith("third"));
            Close(port);
            Directory.Delete(dir, true);
        }

        /// <summary>A port of the test's own, to hand bytes to the receive buffering as a port's reader does.</summary>
        private sealed class BufferingPort : UnconfiguredPort
        {
            public BufferingPort() : base(PortDirection.Input) { }
            /// <summary>
            /// A zeroed array of the given length goes to BufferReceivedData, as a port's reader
            /// would hand over its bytes.
            /// </summary>
            public void Receive(int count) => BufferReceivedData(new byte[count]);
        }

        [Fact]
        public void Receiving_FlushesAfterPacketTimeout_OrAtOnceAt1024Bytes()
        {
            BufferingPort port = new BufferingPort();
            Received received = new Received(port);
            int active = 0;
            port.Active += p => Interlocked.Increment(ref active);

            // Trace: 600 bytes stay buffered. Adding 500 makes 1100, which is at least 1024, so
            // one packet of 1100 is passed on at once, inside the Receive call. That is why no
            // wait comes before the assert.
            port.Receive(600);
            Assert.Empty(received.Packets);
            port.Receive(500);
            Assert.Equal(new[] { 1100 }, received.Packets.Select(p => p.Length));

            // 10 bytes are under the limit, so they stay until the packet timeout and then form a
            // second packet. The 200 ms pause shows nothing more follows. Active has fired at
            // least once for each packet.
            port.Receive(10);
            Assert.Single(received.Packets);
            App.WaitFor(() => received.Packets.Count == 2);
            Assert.Equal(10, received.Packets[1].Length);
            Thread.Sleep(200);
            Assert.Equal(2, received.Packets.Count);
            Assert.True(active >= 2);

            // Chunks each well inside the timeout of the one before make one packet, ended by the quiet gap.
            for (int i = 0; i < 10; i++) { port.Receive(1); Thread.Sleep(10); }
            App.WaitFor(() => received.Packets.Count == 3);
            Thread.Sleep(200);
            Assert.Equal(new[] { 1100, 10, 10 }, received.Packets.Select(p => p.Length));
        }

        [Fact]
        public void Settings_EachTypeWrittenAndReadBackTheSame()
        {
            // Each port type gets settings away from its defaults, so a field not written or not
            // read back would change the XML or the Description.
            ComPort com = new ComPort(PortDirection.Output) { ComPortName = "/dev/ttyS7", ComBaud = 9600, ComDataBits = 7,
                ComParity = System.IO.Ports.Parity.Even, ComStopBits = System.IO.Ports.StopBits.Two };
            TcpPort connect = new TcpPort(PortDirection.Output) { TcpNetworkPort = 3001 };
            connect.TcpAddrs.Add(IPAddress.Parse("127.0.0.1"));
            connect.TcpAddrs.Add(IPAddress.Parse("127.0.0.2"));
            TcpPort listen = new TcpPort(PortDirection.Input) { TcpListen = true, TcpListenAddr = IPAddress.Loopback, TcpNetworkPort = 3002 };
            UdpPort udp = new UdpPort(PortDirection.Output) { UdpNetworkPort = 3003 };
            FilePort file = new FilePort(PortDirection.Input) { FileName = "/tmp/score.txt" };

            foreach (Port port in new Port[] { com, connect, listen, udp, file })
            {
                string xml = Write(port);
                // The Port element is wrapped with an After element behind it. After FromXml, the
                // very next node must be After, which proves FromXml read exactly to the end of
                // its own element.
                XmlTextReader reader = new XmlTextReader(new StringReader("<Config>" + xml + "<After/></Config>"));
                reader.ReadToFollowing("Port");
                Port read = Port.FromXml(reader, port.Direction);

                Assert.Equal(port.GetType(), read.GetType());
                // Writing the port that was read must give back the same XML text, as well as the
                // same type and Description.
                Assert.Equal(xml, Write(read));
                Assert.Equal(port.Description, read.Description);
                Assert.True(reader.Read() && reader.Name == "After", "FromXml reads to the end of its element");
            }
        }

        private static string Write(Port port)
        {
            StringWriter text = new StringWriter();
            // The writer emits no XML declaration here, so the text can be dropped inside the
            // Config wrapper. Flush makes sure the StringWriter holds all of the output before it
            // is read.
            XmlTextWriter writer = new XmlTextWriter(text);
            port.WriteConfig(writer);
            writer.Flush();
            return text.ToString();
        }
    }
}
