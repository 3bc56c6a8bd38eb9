namespace Privifen.Sports.PortLibrary
{
    partial class PortForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lType = new System.Windows.Forms.Label();
            this.lComBaud = new System.Windows.Forms.Label();
            this.lComPortName = new System.Windows.Forms.Label();
            this.lTcpPort = new System.Windows.Forms.Label();
            this.lUdpPort = new System.Windows.Forms.Label();
            this.lTcpAddr = new System.Windows.Forms.Label();
            this.gbComDataBits = new System.Windows.Forms.GroupBox();
            this.rbComDataBitsSeven = new System.Windows.Forms.RadioButton();
            this.rbComDataBitsEight = new System.Windows.Forms.RadioButton();
            this.gbComParity = new System.Windows.Forms.GroupBox();
            this.rbComParityOdd = new System.Windows.Forms.RadioButton();
            this.rbComParityEven = new System.Windows.Forms.RadioButton();
            this.rbComParityNone = new System.Windows.Forms.RadioButton();
            this.gbComStop = new System.Windows.Forms.GroupBox();
            this.rbComStopOnePointFive = new System.Windows.Forms.RadioButton();
            this.rbComStopTwo = new System.Windows.Forms.RadioButton();
            this.rbComStopOne = new System.Windows.Forms.RadioButton();
            this.lTcpListen = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.gbCom = new System.Windows.Forms.GroupBox();
            this.cbComBaud = new System.Windows.Forms.ComboBox();
            this.cbComPortName = new System.Windows.Forms.ComboBox();
            this.gbTcp = new System.Windows.Forms.GroupBox();
            this.rbTcpOut = new System.Windows.Forms.RadioButton();
            this.rbTcpIn = new System.Windows.Forms.RadioButton();
            this.tbTcpAddr = new System.Windows.Forms.TextBox();
            this.tbTcpListen = new System.Windows.Forms.TextBox();
            this.tbTcpPort = new System.Windows.Forms.TextBox();
            this.gbUdp = new System.Windows.Forms.GroupBox();
            this.tbUdpPort = new System.Windows.Forms.TextBox();
            this.gbFile = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bFileName = new System.Windows.Forms.Button();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.gbComDataBits.SuspendLayout();
            this.gbComParity.SuspendLayout();
            this.gbComStop.SuspendLayout();
            this.gbCom.SuspendLayout();
            this.gbTcp.SuspendLayout();
            this.gbUdp.SuspendLayout();
            this.gbFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // lType
            // 
            this.lType.AutoSize = true;
            this.lType.Location = new System.Drawing.Point(12, 9);
            this.lType.Name = "lType";
            this.lType.Size = new System.Drawing.Size(31, 13);
            this.lType.TabIndex = 0;
            this.lType.Text = "Type";
            // 
            // lComBaud
            // 
            this.lComBaud.AutoSize = true;
            this.lComBaud.Location = new System.Drawing.Point(6, 69);
            this.lComBaud.Name = "lComBaud";
            this.lComBaud.Size = new System.Drawing.Size(32, 13);
            this.lComBaud.TabIndex = 2;
            this.lComBaud.Text = "Baud";
            // 
            // lComPortName
            // 
            this.lComPortName.AutoSize = true;
            this.lComPortName.Location = new System.Drawing.Point(12, 42);
            this.lComPortName.Name = "lComPortName";
            this.lComPortName.Size = new System.Drawing.Size(26, 13);
            this.lComPortName.TabIndex = 0;
            this.lComPortName.Text = "Port";
            // 
            // lTcpPort
            // 
            this.lTcpPort.AutoSize = true;
            this.lTcpPort.Location = new System.Drawing.Point(6, 17);
            this.lTcpPort.Name = "lTcpPort";
            this.lTcpPort.Size = new System.Drawing.Size(26, 13);
            this.lTcpPort.TabIndex = 0;
            this.lTcpPort.Text = "Port";
            // 
            // lUdpPort
            // 
            this.lUdpPort.AutoSize = true;
            this.lUdpPort.Location = new System.Drawing.Point(139, 38);
            this.lUdpPort.Name = "lUdpPort";
            this.lUdpPort.Size = new System.Drawing.Size(26, 13);
            this.lUdpPort.TabIndex = 0;
            this.lUdpPort.Text = "Port";
            // 
            // lTcpAddr
            // 
            this.lTcpAddr.AutoSize = true;
            this.lTcpAddr.Location = new System.Drawing.Point(97, 39);
            this.lTcpAddr.Name = "lTcpAddr";
            this.lTcpAddr.Size = new System.Drawing.Size(183, 13);
            this.lTcpAddr.TabIndex = 6;
            this.lTcpAddr.Text = "Addresses (separate with semicolons)";
            // 
            // gbComDataBits
            // 
            this.gbComDataBits.Controls.Add(this.rbComDataBitsSeven);
            this.gbComDataBits.Controls.Add(this.rbComDataBitsEight);
            this.gbComDataBits.Location = new System.Drawing.Point(118, 31);
            this.gbComDataBits.Name = "gbComDataBits";
            this.gbComDataBits.Size = new System.Drawing.Size(66, 65);
            this.gbComDataBits.TabIndex = 4;
            this.gbComDataBits.TabStop = false;
            this.gbComDataBits.Text = "Data Bits";
            // 
            // rbComDataBitsSeven
            // 
            this.rbComDataBitsSeven.AutoSize = true;
            this.rbComDataBitsSeven.Location = new System.Drawing.Point(6, 42);
            this.rbComDataBitsSeven.Name = "rbComDataBitsSeven";
            this.rbComDataBitsSeven.Size = new System.Drawing.Size(31, 17);
            this.rbComDataBitsSeven.TabIndex = 1;
            this.rbComDataBitsSeven.Text = "7";
            this.rbComDataBitsSeven.UseVisualStyleBackColor = false;
            // 
            // rbComDataBitsEight
            // 
            this.rbComDataBitsEight.AutoSize = true;
            this.rbComDataBitsEight.Checked = true;
            this.rbComDataBitsEight.Location = new System.Drawing.Point(6, 19);
            this.rbComDataBitsEight.Name = "rbComDataBitsEight";
            this.rbComDataBitsEight.Size = new System.Drawing.Size(31, 17);
            this.rbComDataBitsEight.TabIndex = 0;
            this.rbComDataBitsEight.TabStop = true;
            this.rbComDataBitsEight.Text = "8";
            this.rbComDataBitsEight.UseVisualStyleBackColor = false;
            // 
            // gbComParity
            // 
            this.gbComParity.Controls.Add(this.rbComParityOdd);
            this.gbComParity.Controls.Add(this.rbComParityEven);
            this.gbComParity.Controls.Add(this.rbComParityNone);
            this.gbComParity.Location = new System.Drawing.Point(190, 19);
            this.gbComParity.Name = "gbComParity";
            this.gbComParity.Size = new System.Drawing.Size(66, 88);
            this.gbComParity.TabIndex = 5;
            this.gbComParity.TabStop = false;
            this.gbComParity.Text = "Parity";
            // 
            // rbComParityOdd
            // 
            this.rbComParityOdd.AutoSize = true;
            this.rbComParityOdd.Location = new System.Drawing.Point(6, 65);
            this.rbComParityOdd.Name = "rbComParityOdd";
            this.rbComParityOdd.Size = new System.Drawing.Size(45, 17);
            this.rbComParityOdd.TabIndex = 2;
            this.rbComParityOdd.Text = "Odd";
            this.rbComParityOdd.UseVisualStyleBackColor = false;
            // 
            // rbComParityEven
            // 
            this.rbComParityEven.AutoSize = true;
            this.rbComParityEven.Location = new System.Drawing.Point(6, 42);
            this.rbComParityEven.Name = "rbComParityEven";
            this.rbComParityEven.Size = new System.Drawing.Size(50, 17);
            this.rbComParityEven.TabIndex = 1;
            this.rbComParityEven.Text = "Even";
            this.rbComParityEven.UseVisualStyleBackColor = false;
            // 
            // rbComParityNone
            // 
            this.rbComParityNone.AutoSize = true;
            this.rbComParityNone.Checked = true;
            this.rbComParityNone.Location = new System.Drawing.Point(5, 19);
            this.rbComParityNone.Name = "rbComParityNone";
            this.rbComParityNone.Size = new System.Drawing.Size(51, 17);
            this.rbComParityNone.TabIndex = 0;
            this.rbComParityNone.TabStop = true;
            this.rbComParityNone.Text = "None";
            this.rbComParityNone.UseVisualStyleBackColor = false;
            // 
            // gbComStop
            // 
            this.gbComStop.Controls.Add(this.rbComStopOnePointFive);
            this.gbComStop.Controls.Add(this.rbComStopTwo);
            this.gbComStop.Controls.Add(this.rbComStopOne);
            this.gbComStop.Location = new System.Drawing.Point(262, 19);
            this.gbComStop.Name = "gbComStop";
            this.gbComStop.Size = new System.Drawing.Size(66, 88);
            this.gbComStop.TabIndex = 6;
            this.gbComStop.TabStop = false;
            this.gbComStop.Text = "Stop Bits";
            // 
            // rbComStopOnePointFive
            // 
            this.rbComStopOnePointFive.AutoSize = true;
            this.rbComStopOnePointFive.Location = new System.Drawing.Point(6, 42);
            this.rbComStopOnePointFive.Name = "rbComStopOnePointFive";
            this.rbComStopOnePointFive.Size = new System.Drawing.Size(40, 17);
            this.rbComStopOnePointFive.TabIndex = 1;
            this.rbComStopOnePointFive.Text = "1.5";
            this.rbComStopOnePointFive.UseVisualStyleBackColor = false;
            // 
            // rbComStopTwo
            // 
            this.rbComStopTwo.AutoSize = true;
            this.rbComStopTwo.Location = new System.Drawing.Point(6, 65);
            this.rbComStopTwo.Name = "rbComStopTwo";
            this.rbComStopTwo.Size = new System.Drawing.Size(31, 17);
            this.rbComStopTwo.TabIndex = 2;
            this.rbComStopTwo.Text = "2";
            this.rbComStopTwo.UseVisualStyleBackColor = false;
            // 
            // rbComStopOne
            // 
            this.rbComStopOne.AutoSize = true;
            this.rbComStopOne.Checked = true;
            this.rbComStopOne.Location = new System.Drawing.Point(6, 19);
            this.rbComStopOne.Name = "rbComStopOne";
            this.rbComStopOne.Size = new System.Drawing.Size(31, 17);
            this.rbComStopOne.TabIndex = 0;
            this.rbComStopOne.TabStop = true;
            this.rbComStopOne.Text = "1";
            this.rbComStopOne.UseVisualStyleBackColor = false;
            // 
            // lTcpListen
            // 
            this.lTcpListen.AutoSize = true;
            this.lTcpListen.Enabled = false;
            this.lTcpListen.Location = new System.Drawing.Point(6, 59);
            this.lTcpListen.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lTcpListen.Name = "lTcpListen";
            this.lTcpListen.Size = new System.Drawing.Size(48, 13);
            this.lTcpListen.TabIndex = 4;
            this.lTcpListen.Text = "Listen IP";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(12, 25);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(72, 21);
            this.cbType.TabIndex = 1;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // bOK
            // 
            this.bOK.ForeColor = System.Drawing.Color.Black;
            this.bOK.Location = new System.Drawing.Point(102, 171);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 6;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.ForeColor = System.Drawing.Color.Black;
            this.bCancel.Location = new System.Drawing.Point(183, 171);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 7;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // gbCom
            // 
            this.gbCom.Controls.Add(this.gbComParity);
            this.gbCom.Controls.Add(this.gbComStop);
            this.gbCom.Controls.Add(this.gbComDataBits);
            this.gbCom.Controls.Add(this.cbComBaud);
            this.gbCom.Controls.Add(this.cbComPortName);
            this.gbCom.Controls.Add(this.lComBaud);
            this.gbCom.Controls.Add(this.lComPortName);
            this.gbCom.Location = new System.Drawing.Point(12, 52);
            this.gbCom.Name = "gbCom";
            this.gbCom.Size = new System.Drawing.Size(334, 113);
            this.gbCom.TabIndex = 2;
            this.gbCom.TabStop = false;
            this.gbCom.Text = "COM Options";
            // 
            // cbComBaud
            // 
            this.cbComBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbComBaud.FormattingEnabled = true;
            this.cbComBaud.Items.AddRange(new object[] {
            "300",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbComBaud.Location = new System.Drawing.Point(44, 67);
            this.cbComBaud.Name = "cbComBaud";
            this.cbComBaud.Size = new System.Drawing.Size(68, 21);
            this.cbComBaud.TabIndex = 3;
            // 
            // cbComPortName
            // 
            this.cbComPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbComPortName.FormattingEnabled = true;
            this.cbComPortName.Location = new System.Drawing.Point(44, 39);
            this.cbComPortName.Name = "cbComPortName";
            this.cbComPortName.Size = new System.Drawing.Size(68, 21);
            this.cbComPortName.TabIndex = 1;
            // 
            // gbTcp
            // 
            this.gbTcp.Controls.Add(this.rbTcpOut);
            this.gbTcp.Controls.Add(this.rbTcpIn);
            this.gbTcp.Controls.Add(this.tbTcpAddr);
            this.gbTcp.Controls.Add(this.tbTcpListen);
            this.gbTcp.Controls.Add(this.tbTcpPort);
            this.gbTcp.Controls.Add(this.lTcpAddr);
            this.gbTcp.Controls.Add(this.lTcpListen);
            this.gbTcp.Controls.Add(this.lTcpPort);
            this.gbTcp.Location = new System.Drawing.Point(352, 52);
            this.gbTcp.Name = "gbTcp";
            this.gbTcp.Size = new System.Drawing.Size(334, 113);
            this.gbTcp.TabIndex = 4;
            this.gbTcp.TabStop = false;
            this.gbTcp.Text = "TCP/IP Options";
            // 
            // rbTcpOut
            // 
            this.rbTcpOut.AutoSize = true;
            this.rbTcpOut.Checked = true;
            this.rbTcpOut.Location = new System.Drawing.Point(212, 19);
            this.rbTcpOut.Name = "rbTcpOut";
            this.rbTcpOut.Size = new System.Drawing.Size(65, 17);
            this.rbTcpOut.TabIndex = 3;
            this.rbTcpOut.TabStop = true;
            this.rbTcpOut.Text = "Connect";
            this.rbTcpOut.UseVisualStyleBackColor = true;
            this.rbTcpOut.CheckedChanged += new System.EventHandler(this.rbTcpInOut_CheckedChanged);
            // 
            // rbTcpIn
            // 
            this.rbTcpIn.AutoSize = true;
            this.rbTcpIn.Location = new System.Drawing.Point(100, 19);
            this.rbTcpIn.Name = "rbTcpIn";
            this.rbTcpIn.Size = new System.Drawing.Size(53, 17);
            this.rbTcpIn.TabIndex = 2;
            this.rbTcpIn.TabStop = true;
            this.rbTcpIn.Text = "Listen";
            this.rbTcpIn.UseVisualStyleBackColor = true;
            this.rbTcpIn.CheckedChanged += new System.EventHandler(this.rbTcpInOut_CheckedChanged);
            // 
            // tbTcpAddr
            // 
            this.tbTcpAddr.AcceptsReturn = true;
            this.tbTcpAddr.Location = new System.Drawing.Point(100, 55);
            this.tbTcpAddr.Multiline = true;
            this.tbTcpAddr.Name = "tbTcpAddr";
            this.tbTcpAddr.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbTcpAddr.Size = new System.Drawing.Size(228, 52);
            this.tbTcpAddr.TabIndex = 7;
            // 
            // tbTcpListen
            // 
            this.tbTcpListen.Enabled = false;
            this.tbTcpListen.Location = new System.Drawing.Point(6, 75);
            this.tbTcpListen.MaxLength = 15;
            this.tbTcpListen.Name = "tbTcpListen";
            this.tbTcpListen.Size = new System.Drawing.Size(88, 20);
            this.tbTcpListen.TabIndex = 5;
            // 
            // tbTcpPort
            // 
            this.tbTcpPort.Location = new System.Drawing.Point(6, 33);
            this.tbTcpPort.MaxLength = 5;
            this.tbTcpPort.Name = "tbTcpPort";
            this.tbTcpPort.Size = new System.Drawing.Size(57, 20);
            this.tbTcpPort.TabIndex = 1;
            // 
            // gbUdp
            // 
            this.gbUdp.Controls.Add(this.tbUdpPort);
            this.gbUdp.Controls.Add(this.lUdpPort);
            this.gbUdp.Location = new System.Drawing.Point(692, 52);
            this.gbUdp.Name = "gbUdp";
            this.gbUdp.Size = new System.Drawing.Size(334, 113);
            this.gbUdp.TabIndex = 5;
            this.gbUdp.TabStop = false;
            this.gbUdp.Text = "UDP/IP Options";
            // 
            // tbUdpPort
            // 
            this.tbUdpPort.Location = new System.Drawing.Point(139, 54);
            this.tbUdpPort.MaxLength = 5;
            this.tbUdpPort.Name = "tbUdpPort";
            this.tbUdpPort.Size = new System.Drawing.Size(57, 20);
            this.tbUdpPort.TabIndex = 1;
            // 
            // gbFile
            // 
            this.gbFile.Controls.Add(this.label1);
            this.gbFile.Controls.Add(this.bFileName);
            this.gbFile.Controls.Add(this.tbFileName);
            this.gbFile.Location = new System.Drawing.Point(1032, 52);
            this.gbFile.Name = "gbFile";
            this.gbFile.Size = new System.Drawing.Size(334, 113);
            this.gbFile.TabIndex = 5;
            this.gbFile.TabStop = false;
            this.gbFile.Text = "File Options";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "File path and name";
            // 
            // bFileName
            // 
            this.bFileName.Location = new System.Drawing.Point(304, 52);
            this.bFileName.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.bFileName.Name = "bFileName";
            this.bFileName.Size = new System.Drawing.Size(24, 23);
            this.bFileName.TabIndex = 1;
            this.bFileName.Text = "...";
            this.bFileName.UseVisualStyleBackColor = true;
            this.bFileName.Click += new System.EventHandler(this.bFileName_Click);
            // 
            // tbFileName
            // 
            this.tbFileName.Location = new System.Drawing.Point(6, 54);
            this.tbFileName.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new System.Drawing.Size(298, 20);
            this.tbFileName.TabIndex = 0;
            // 
            // PortForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(1378, 206);
            this.ControlBox = false;
            this.Controls.Add(this.gbFile);
            this.Controls.Add(this.gbUdp);
            this.Controls.Add(this.gbTcp);
            this.Controls.Add(this.gbCom);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Port Configuration";
            this.Shown += new System.EventHandler(this.PortForm_Shown);
            this.gbComDataBits.ResumeLayout(false);
            this.gbComDataBits.PerformLayout();
            this.gbComParity.ResumeLayout(false);
            this.gbComParity.PerformLayout();
            this.gbComStop.ResumeLayout(false);
            this.gbComStop.PerformLayout();
            this.gbCom.ResumeLayout(false);
            this.gbCom.PerformLayout();
            this.gbTcp.ResumeLayout(false);
            this.gbTcp.PerformLayout();
            this.gbUdp.ResumeLayout(false);
            this.gbUdp.PerformLayout();
            this.gbFile.ResumeLayout(false);
            this.gbFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.GroupBox gbCom;
        private System.Windows.Forms.ComboBox cbComBaud;
        private System.Windows.Forms.ComboBox cbComPortName;
        private System.Windows.Forms.RadioButton rbComParityOdd;
        private System.Windows.Forms.RadioButton rbComParityEven;
        private System.Windows.Forms.RadioButton rbComParityNone;
        private System.Windows.Forms.RadioButton rbComStopTwo;
        private System.Windows.Forms.RadioButton rbComStopOne;
        private System.Windows.Forms.RadioButton rbComDataBitsSeven;
        private System.Windows.Forms.RadioButton rbComDataBitsEight;
        private System.Windows.Forms.RadioButton rbComStopOnePointFive;
        private System.Windows.Forms.GroupBox gbTcp;
        private System.Windows.Forms.TextBox tbTcpAddr;
        private System.Windows.Forms.TextBox tbTcpPort;
        private System.Windows.Forms.GroupBox gbUdp;
        private System.Windows.Forms.TextBox tbUdpPort;
        private System.Windows.Forms.Label lTcpListen;
        private System.Windows.Forms.TextBox tbTcpListen;
        private System.Windows.Forms.RadioButton rbTcpOut;
        private System.Windows.Forms.RadioButton rbTcpIn;
        private System.Windows.Forms.GroupBox gbComParity;
        private System.Windows.Forms.GroupBox gbComStop;
        private System.Windows.Forms.GroupBox gbComDataBits;
        private System.Windows.Forms.Label lTcpAddr;
        private System.Windows.Forms.Label lType;
        private System.Windows.Forms.Label lComBaud;
        private System.Windows.Forms.Label lComPortName;
        private System.Windows.Forms.Label lTcpPort;
        private System.Windows.Forms.Label lUdpPort;
        private System.Windows.Forms.GroupBox gbFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bFileName;
        private System.Windows.Forms.TextBox tbFileName;
    }
}
