/*
 * A modal dialog for choosing a port type (COM, TCP/IP, UDP/IP or File) and editing its settings.
 * The caller sets the Allow* flags, Direction and optionally Port before showing it, because
 * PortForm_Shown reads them to build the type list and to create a default port when the given one
 * is missing or not allowed. SetControlsFromPort copies the port into the controls, and cbType
 * only switches which option group is visible. On OK, bOK_Click calls the Setup* method for the
 * selected type, which checks the input and replaces port with a new object; the caller reads Port
 * after DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Collections.Generic;

namespace Privifen.Sports.PortLibrary
{
    public partial class PortForm : ColorSchemeForm
    {
        /// <summary>
        /// Replaced by a newly built object on a successful OK, so a reference taken before the
        /// dialog still points at the old port.
        /// </summary>
        private Port port;
        /// <summary>
        /// Passed to every port constructor, and only Output offers the File type.
        /// </summary>
        private PortDirection direction;
        /// <summary>
        /// Mirrors rbTcpIn; it is written by rbTcpInOut_CheckedChanged and read by SetupTcpPort.
        /// </summary>
        private bool tcpListen;

        private bool allowCom = true;
        private bool allowTcp = true;
        private bool allowUdp = true;
        private bool allowFile = true;
        private bool allowTcpListen = true;
        private bool allowComSettings = true;
        /// <summary>
        /// Filled in the same order as cbType items, so entry i is the PortType of combo item i;
        /// every handler maps SelectedIndex through it.
        /// </summary>
        private List<PortType> typeEntries = new List<PortType>();
        /// <summary>
        /// Used only when AllowComSettings is false, and it is shown only if its text is one of the
        /// cbComBaud items.
        /// </summary>
        private int forceComBaud = 115200;

        public bool AllowCom { get { return allowCom; } set { allowCom = value; } }
        public bool AllowTcp { get { return allowTcp; } set { allowTcp = value; } }
        public bool AllowUdp { get { return allowUdp; } set { allowUdp = value; } }
        public bool AllowFile { get { return allowFile; } set { allowFile = value; } }
        /// <summary>
        /// The setter also toggles the listen controls at once, which works because the constructor
        /// has already created them.
        /// </summary>
        public bool AllowTcpListen {
            get { return allowTcpListen; }
            set {
                allowTcpListen = value;
                rbTcpIn.Enabled = value;
                lTcpListen.Enabled = value;
                tbTcpListen.Enabled = value;
            }
        }

        /// <summary>
        /// Locks baud, data bits, parity and stop bits, but the port name stays selectable.
        /// </summary>
        public bool AllowComSettings {
            get { return allowComSettings; }
            set {
                allowComSettings = value;
                cbComBaud.Enabled = value;
                gbComDataBits.Enabled = value;
                gbComParity.Enabled = value;
                gbComStop.Enabled = value;
            }
        }
        public int ForceComBaud { get { return forceComBaud; } set { forceComBaud = value; } }
        public Port Port { get { return port; } set { port = value; } }
        public PortDirection Direction { get { return direction; } set { direction = value; } }

        /// <summary>
        /// All four option groups are moved to one spot so that ShowPage's visibility switch shows
        /// one at a time, and the form shrinks from its wide design size. SelectedIndex 0 is valid
        /// because DetectComPorts always adds at least one name.
        /// </summary>
        public PortForm()
        {
            InitializeComponent();
            DetectComPorts();

            gbTcp.Location = gbCom.Location;
            gbUdp.Location = gbCom.Location;
            gbFile.Location = gbCom.Location;

            this.Size = new System.Drawing.Size(364, 231);

            cbComPortName.SelectedIndex = 0;
            cbComBaud.SelectedItem = "19200";
        }

        private void PortForm_Shown(object sender, EventArgs e) {

            // Configure combo-box type
            cbType.Items.Clear();
            if(allowCom) { cbType.Items.Add("COM"); typeEntries.Add(PortType.Com); }
            if(allowTcp) { cbType.Items.Add("TCP/IP"); typeEntries.Add(PortType.Tcp); }
            if(allowUdp) { cbType.Items.Add("UDP/IP"); typeEntries.Add(PortType.Udp); }
            if(allowFile && (direction == PortDirection.Output)) { cbType.Items.Add("File"); typeEntries.Add(PortType.File); }
            // With no allowed types the dialog closes without DialogResult.OK.
            if(cbType.Items.Count == 0) { Close(); return; }

            // Create the port itself, if needed
            if(port == null || port.Type == PortType.Unconfigured || typeEntries.IndexOf(port.Type) == -1) {
                // Types are tried in the order Com, Tcp, Udp, File, so the first allowed type
                // becomes the default.
                if(typeEntries.Contains(PortType.Com)) { port = new ComPort(direction); }
                else if(typeEntries.Contains(PortType.Tcp)) { port = new TcpPort(direction); }
                else if(typeEntries.Contains(PortType.Udp)) { port = new UdpPort(direction); }
                else if(typeEntries.Contains(PortType.File)) { port = new FilePort(direction); }
                else { Close(); return; }
            }

            // Select the correct combo box entry
            cbType.SelectedIndex = typeEntries.IndexOf(port.Type);

            // Setup controls
            SetControlsFromPort();

            // Fallback when the port's type has no entry: the first type is selected and its page
            // shown explicitly.
            if(cbType.SelectedIndex == -1) { cbType.SelectedIndex = 0; ShowPage(typeEntries[0]); }
        }

        private void ShowPage(PortType type) {
            gbCom.Visible = (type == PortType.Com);
            gbTcp.Visible = (type == PortType.Tcp);
            gbUdp.Visible = (type == PortType.Udp);
            gbFile.Visible = (type == PortType.File);
        }

        private void SetControlsFromPort() {
            ShowPage(port.Type);
            switch(port.Type) {
                case PortType.Com:
                    ComPort comPort = port as ComPort;

                    // Resets to the first name and then picks the stored one only if it is listed,
                    // so a port that is no longer detected falls back to the first entry.
                    cbComPortName.SelectedIndex = 0;
                    if(cbComPortName.Items.Contains(comPort.ComPortName)) { cbComPortName.SelectedItem = comPort.ComPortName; }
                    if(allowComSettings) {
                        // Displaying settings (including Baud) using cbComBaud.Text is broken in .Net 4. Reverting to selection only.
                        cbComBaud.SelectedIndex = 0;
                        // Baud is stored as an int but matched as text; a value outside the list,
                        // e.g. 250000, leaves the first item (300) selected.
                        if(cbComBaud.Items.Contains(comPort.ComBaud.ToString())) { cbComBaud.SelectedItem = comPort.ComBaud.ToString(); }
                        // Each radio button is set by equality, so a stored value that matches
                        // none, e.g. 6 data bits, leaves the whole group unchecked, and
                        // SetupComPort then assigns nothing for that group.
                        rbComDataBitsEight.Checked = (comPort.ComDataBits == 8);
                        rbComDataBitsSeven.Checked = (comPort.ComDataBits == 7);
                        rbComParityNone.Checked = (comPort.ComParity == Parity.None);
                        rbComParityOdd.Checked = (comPort.ComParity == Parity.Odd);
                        rbComParityEven.Checked = (comPort.ComParity == Parity.Even);
                        rbComStopOne.Checked = (comPort.ComStopBits == StopBits.One);
                        rbComStopOnePointFive.Checked = (comPort.ComStopBits == StopBits.OnePointFive);
                        rbComStopTwo.Checked = (comPort.ComStopBits == StopBits.Two);
                    }
                    else {
                        // With settings locked, the form shows the forced baud and 8 data bits, no
                        // parity and 1 stop bit.
                        if(cbComBaud.Items.Contains(forceComBaud.ToString())) { cbComBaud.SelectedItem = forceComBaud.ToString(); }
                        rbComDataBitsEight.Checked = true;
                        rbComParityNone.Checked = true;
                        rbComStopOne.Checked = true;
                    }

                    break;
                
                case PortType.Tcp:
                    TcpPort tcpPort = port as TcpPort;

                    tbTcpPort.Text = tcpPort.TcpNetworkPort.ToString();
                    tcpListen = tcpPort.TcpListen;
                    // "any" does not parse in SetupTcpPort, which then falls back to
                    // IPAddress.Any, so the round trip keeps Any.
                    if(tcpPort.TcpListenAddr.Equals(IPAddress.Any)) { tbTcpListen.Text = "any"; }
                    else { tbTcpListen.Text = tcpPort.TcpListenAddr.ToString(); }
                    rbTcpIn.Checked = tcpListen;
                    rbTcpOut.Checked = !tcpListen;
                    // Called directly because setting Checked to its current value raises no
                    // event, and the enabled states and tcpListen still need syncing.
                    rbTcpInOut_CheckedChanged(null, null);

                    System.Text.StringBuilder st = new System.Text.StringBuilder();
                    bool bFirst = true;
                    foreach(IPAddress a in tcpPort.TcpAddrs) {
                        st.AppendFormat("{1}{0}", a.ToString(), bFirst ? string.Empty : "; ");
                        bFirst = false;
                    }
                    tbTcpAddr.Text = st.ToString();
                    break;

                case PortType.Udp:
                    UdpPort udpPort = port as UdpPort;

                    tbUdpPort.Text = udpPort.UdpNetworkPort.ToString();
                    break;

                case PortType.File:
                    FilePort filePort = port as FilePort;

                    tbFileName.Text = filePort.FileName;
                    break;
            }

        }

        /// <summary>
        /// Only the visible page changes; port is untouched until OK.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e) {
            PortType selectedType = typeEntries[cbType.SelectedIndex];
            ShowPage(selectedType);
        }

        #region COM Port editing
        private void DetectComPorts() {
            cbComPortName.Items.Clear();

            string[] ports = SerialPort.GetPortNames();

            if(ports.Length >= 1) {
                foreach(string port in ports) {
                    cbComPortName.Items.Add(port);
                }
            }
            else {
                // When none are detected, COM1 to COM256 are offered so the list is never empty.
                for(int i = 1; i <= 256; i++) {
                    cbComPortName.Items.Add("COM" + i.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Cannot fail: both combo boxes are drop-down lists, so their items are always names or
        /// numbers from the lists.
        /// </summary>
        private bool SetupComPort() {
            ComPort comPort = new ComPort(direction);

            // COM Port
            comPort.ComPortName = cbComPortName.SelectedItem.ToString();
            comPort.ComBaud = Convert.ToInt32(cbComBaud.SelectedItem.ToString());
            if(rbComDataBitsEight.Checked) { comPort.ComDataBits = 8; }
            if(rbComDataBitsSeven.Checked) { comPort.ComDataBits = 7; }
            if(rbComParityNone.Checked) { comPort.ComParity = Parity.None; }
            if(rbComParityOdd.Checked) { comPort.ComParity = Parity.Odd; }
            if(rbComParityEven.Checked) { comPort.ComParity = Parity.Even; }
            if(rbComStopOne.Checked) { comPort.ComStopBits = StopBits.One; }
            if(rbComStopOnePointFive.Checked) { comPort.ComStopBits = StopBits.OnePointFive; }
            if(rbComStopTwo.Checked) { comPort.ComStopBits = StopBits.Two; }

            port = comPort;

            return true;
        }

        private bool SetupTcpPort() {
            TcpPort tcpPort = new TcpPort(direction);
            IPAddress addr;

            tcpPort.TcpListen = tcpListen;

            // Port
            try {
                // Convert.ToUInt16 throws on empty, non-numeric or too large text, e.g. "70000";
                // the catch keeps the old port and the dialog open.
                ushort p = Convert.ToUInt16(tbTcpPort.Text);
                tcpPort.TcpNetworkPort = p;
            }
            catch {
                MessageBox.Show("The TCP/IP port number must be an integer in the range [0 - 65535].");
                return false;
            }

            if(tcpListen) {
                // Address
                if(IPAddress.TryParse(tbTcpListen.Text, out addr)) {
                    tcpPort.TcpListenAddr = addr;
                }
                else {
                    tcpPort.TcpListenAddr = IPAddress.Any;
                }

                // Listen mode keeps no destination addresses.
                tcpPort.TcpAddrs.Clear();
            }
            else {
                // Addresses
                if(tbTcpAddr.Text.Replace(';', ' ').Trim().Length == 0) { MessageBox.Show("TCP/IP requires at least one destination address when connecting."); return false; }
                string[] addrs = tbTcpAddr.Text.Split(';');
                foreach(string a in addrs) {
                    if(a.Trim().Length != 0) {
                        if(IPAddress.TryParse(a.Trim(), out addr)) {
                            tcpPort.TcpAddrs.Add(addr);
                        }
                        else {
                            // Stops at the first bad entry and shows it untrimmed; no partial port
                            // is kept.
                            MessageBox.Show(string.Format("The entry \"{0}\" is not a valid IP address", a));
                            return false;
                        }
                    }
                }
            }

            port = tcpPort;

            return true;
        }

        private bool SetupUdpPort() {
            UdpPort udpPort = new UdpPort(direction);

            // Port
            try {
                // Same rule as the TCP port: only whole numbers 0 to 65535 are accepted.
                ushort p = Convert.ToUInt16(tbUdpPort.Text);
                udpPort.UdpNetworkPort = p;
            }
            catch {
                MessageBox.Show("The UDP/IP port number must be an integer in the range [0 - 65535].");
                return false;
            }

            port = udpPort;

            return true;
        }

        /// <summary>
        /// The path is checked by building a FileSystemWatcher on its directory with the file name
        /// as filter and disposing it at once; a missing or invalid directory, a root path with no
        /// directory, or a name ending in a separator all land in the catch.
        /// </summary>
        private bool SetupFilePort() {
            FilePort filePort = new FilePort(direction);

            try {
                string path = Path.GetDirectoryName(tbFileName.Text);
                string file = Path.GetFileName(tbFileName.Text);
                if(file == string.Empty) { throw new ArgumentException(); }
                FileSystemWatcher watcher = new FileSystemWatcher(path, file);
                watcher.Dispose();
            }
            catch {
                MessageBox.Show("The chosen file's containing directory cannot be monitored for changes.");
                return false;
            }

            filePort.FileName = tbFileName.Text;

            port = filePort;

            return true;
        }

        /// <summary>
        /// A failed Setup* call returns without closing so the user can correct the input; Cancel
        /// leaves port as it was.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e) {
            switch(typeEntries[cbType.SelectedIndex]) {
                case PortType.Com:
                    if(!SetupComPort()) { return; }
                    break;
                
                case PortType.Tcp:
                    if(!SetupTcpPort()) { return; }
                    break;

                case PortType.Udp:
                    if(!SetupUdpPort()) { return; }
                    break;

                case PortType.File:
                    if(!SetupFilePort()) { return; }
                    break;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void rbTcpInOut_CheckedChanged(object sender, EventArgs e) {
            // Listen mode enables the listen IP and disables the destination list; connect mode
            // does the reverse.
            tcpListen = tbTcpListen.Enabled = lTcpListen.Enabled = rbTcpIn.Checked;
            tbTcpAddr.Enabled = lTcpAddr.Enabled = !rbTcpIn.Checked;
        }

        private void bFileName_Click(object sender, EventArgs e) {
            OpenFileDialog file = new OpenFileDialog();

            file.Multiselect = false;
            file.Filter = "All files (*.*)|*.*";
            string dir = null;
            // GetDirectoryName can throw on malformed text, which is treated as having no
            // directory.
            try { dir = Path.GetDirectoryName(tbFileName.Text); }
            catch { }
            // Starts in the user's documents folder unless the current text names an existing
            // directory.
            if(dir == null || !Directory.Exists(dir)) { file.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
            else { file.InitialDirectory = dir; }

            if(file.ShowDialog() == DialogResult.OK) {
                tbFileName.Text = file.FileName;
            }
            file.Dispose();
        }
    }
}
