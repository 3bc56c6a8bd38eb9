namespace Privifen.TalsaVel
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonSendAll = new System.Windows.Forms.Button();
            this.listBoxHome = new System.Windows.Forms.ListBox();
            this.listBoxAway = new System.Windows.Forms.ListBox();
            this.labelHome = new System.Windows.Forms.Label();
            this.labelAway = new System.Windows.Forms.Label();
            this.textBoxFieldInput = new System.Windows.Forms.TextBox();
            this.radioButtonAddHome = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonClearHome = new System.Windows.Forms.Button();
            this.buttonClearAway = new System.Windows.Forms.Button();
            this.buttonRemoveAway = new System.Windows.Forms.Button();
            this.buttonRemoveHome = new System.Windows.Forms.Button();
            this.buttonMoveToHome = new System.Windows.Forms.Button();
            this.buttonMoveToAway = new System.Windows.Forms.Button();
            this.buttonPortSetup = new System.Windows.Forms.Button();
            this.radioButtonAddAway = new System.Windows.Forms.RadioButton();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.labelPortInfo = new System.Windows.Forms.Label();
            this.labelHomeOutput = new System.Windows.Forms.Label();
            this.labelAwayOutput = new System.Windows.Forms.Label();
            this.labelScoreboardPreview = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonSendAll
            // 
            this.buttonSendAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonSendAll.Location = new System.Drawing.Point(187, 280);
            this.buttonSendAll.Name = "buttonSendAll";
            this.buttonSendAll.Size = new System.Drawing.Size(186, 39);
            this.buttonSendAll.TabIndex = 0;
            this.buttonSendAll.TabStop = false;
            this.buttonSendAll.Text = "Send";
            this.toolTip.SetToolTip(this.buttonSendAll, "Send the data");
            this.buttonSendAll.UseVisualStyleBackColor = true;
            this.buttonSendAll.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // listBoxHome
            // 
            this.listBoxHome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listBoxHome.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listBoxHome.FormattingEnabled = true;
            this.listBoxHome.ItemHeight = 20;
            this.listBoxHome.Location = new System.Drawing.Point(40, 89);
            this.listBoxHome.Name = "listBoxHome";
            this.listBoxHome.Size = new System.Drawing.Size(209, 184);
            this.listBoxHome.TabIndex = 8;
            this.listBoxHome.TabStop = false;
            this.listBoxHome.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // listBoxAway
            // 
            this.listBoxAway.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxAway.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxAway.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listBoxAway.FormattingEnabled = true;
            this.listBoxAway.ItemHeight = 20;
            this.listBoxAway.Location = new System.Drawing.Point(311, 89);
            this.listBoxAway.Name = "listBoxAway";
            this.listBoxAway.Size = new System.Drawing.Size(209, 184);
            this.listBoxAway.TabIndex = 9;
            this.listBoxAway.TabStop = false;
            this.listBoxAway.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // labelHome
            // 
            this.labelHome.AutoSize = true;
            this.labelHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.labelHome.Location = new System.Drawing.Point(44, 54);
            this.labelHome.Name = "labelHome";
            this.labelHome.Size = new System.Drawing.Size(62, 24);
            this.labelHome.TabIndex = 3;
            this.labelHome.Text = "Home";
            // 
            // labelAway
            // 
            this.labelAway.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelAway.AutoSize = true;
            this.labelAway.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.labelAway.Location = new System.Drawing.Point(460, 54);
            this.labelAway.Name = "labelAway";
            this.labelAway.Size = new System.Drawing.Size(56, 24);
            this.labelAway.TabIndex = 4;
            this.labelAway.Text = "Away";
            // 
            // textBoxFieldInput
            // 
            this.textBoxFieldInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxFieldInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBoxFieldInput.ForeColor = System.Drawing.Color.Gray;
            this.textBoxFieldInput.Location = new System.Drawing.Point(161, 53);
            this.textBoxFieldInput.Name = "textBoxFieldInput";
            this.textBoxFieldInput.Size = new System.Drawing.Size(244, 26);
            this.textBoxFieldInput.TabIndex = 1;
            this.textBoxFieldInput.Text = "Add text here";
            this.toolTip.SetToolTip(this.textBoxFieldInput, "Enter text to be displayed on the scoreboard");
            this.textBoxFieldInput.Enter += new System.EventHandler(this.textBoxFieldInput_Enter);
            this.textBoxFieldInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFieldInput_KeyPress);
            this.textBoxFieldInput.Leave += new System.EventHandler(this.textBoxFieldInput_Leave);
            // 
            // radioButtonAddHome
            // 
            this.radioButtonAddHome.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAddHome.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonAddHome.BackgroundImage = (System.Drawing.Image)resources.GetObject("radioButtonAddHome.BackgroundImage");
            this.radioButtonAddHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.radioButtonAddHome.Checked = true;
            this.radioButtonAddHome.Location = new System.Drawing.Point(112, 53);
            this.radioButtonAddHome.Name = "radioButtonAddHome";
            this.radioButtonAddHome.Size = new System.Drawing.Size(43, 26);
            this.radioButtonAddHome.TabIndex = 5;
            this.radioButtonAddHome.TabStop = true;
            this.radioButtonAddHome.Tag = "";
            this.toolTip.SetToolTip(this.radioButtonAddHome, "Add text to Home list box");
            this.radioButtonAddHome.UseVisualStyleBackColor = false;
            this.radioButtonAddHome.Click += new System.EventHandler(this.radioButtonAdd_Click);
            // 
            // buttonClearHome
            // 
            this.buttonClearHome.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.xO;
            this.buttonClearHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonClearHome.Location = new System.Drawing.Point(8, 53);
            this.buttonClearHome.Name = "buttonClearHome";
            this.buttonClearHome.Size = new System.Drawing.Size(30, 30);
            this.buttonClearHome.TabIndex = 15;
            this.buttonClearHome.TabStop = false;
            this.toolTip.SetToolTip(this.buttonClearHome, "Clear the Home list");
            this.buttonClearHome.UseVisualStyleBackColor = true;
            this.buttonClearHome.Visible = false;
            this.buttonClearHome.Click += new System.EventHandler(this.buttonClearListBox_Click);
            // 
            // buttonClearAway
            // 
            this.buttonClearAway.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClearAway.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.xO;
            this.buttonClearAway.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonClearAway.Location = new System.Drawing.Point(522, 53);
            this.buttonClearAway.Name = "buttonClearAway";
            this.buttonClearAway.Size = new System.Drawing.Size(30, 30);
            this.buttonClearAway.TabIndex = 14;
            this.buttonClearAway.TabStop = false;
            this.toolTip.SetToolTip(this.buttonClearAway, "Clear the Away list");
            this.buttonClearAway.UseVisualStyleBackColor = true;
            this.buttonClearAway.Visible = false;
            this.buttonClearAway.Click += new System.EventHandler(this.buttonClearListBox_Click);
            // 
            // buttonRemoveAway
            // 
            this.buttonRemoveAway.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRemoveAway.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.redX;
            this.buttonRemoveAway.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonRemoveAway.Location = new System.Drawing.Point(526, 89);
            this.buttonRemoveAway.Name = "buttonRemoveAway";
            this.buttonRemoveAway.Size = new System.Drawing.Size(22, 22);
            this.buttonRemoveAway.TabIndex = 13;
            this.buttonRemoveAway.TabStop = false;
            this.toolTip.SetToolTip(this.buttonRemoveAway, "Remove the selected item");
            this.buttonRemoveAway.UseVisualStyleBackColor = true;
            this.buttonRemoveAway.Visible = false;
            this.buttonRemoveAway.Click += new System.EventHandler(this.buttonRemoveItem_Click);
            // 
            // buttonRemoveHome
            // 
            this.buttonRemoveHome.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.redX;
            this.buttonRemoveHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonRemoveHome.Location = new System.Drawing.Point(12, 89);
            this.buttonRemoveHome.Name = "buttonRemoveHome";
            this.buttonRemoveHome.Size = new System.Drawing.Size(22, 22);
            this.buttonRemoveHome.TabIndex = 12;
            this.buttonRemoveHome.TabStop = false;
            this.toolTip.SetToolTip(this.buttonRemoveHome, "Remove the selected item");
            this.buttonRemoveHome.UseVisualStyleBackColor = true;
            this.buttonRemoveHome.Visible = false;
            this.buttonRemoveHome.Click += new System.EventHandler(this.buttonRemoveItem_Click);
            // 
            // buttonMoveToHome
            // 
            this.buttonMoveToHome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonMoveToHome.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonMoveToHome.BackgroundImage");
            this.buttonMoveToHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonMoveToHome.Location = new System.Drawing.Point(283, 89);
            this.buttonMoveToHome.Name = "buttonMoveToHome";
            this.buttonMoveToHome.Size = new System.Drawing.Size(22, 22);
            this.buttonMoveToHome.TabIndex = 11;
            this.buttonMoveToHome.TabStop = false;
            this.toolTip.SetToolTip(this.buttonMoveToHome, "Move the selected item to the HOME list");
            this.buttonMoveToHome.UseVisualStyleBackColor = true;
            this.buttonMoveToHome.Visible = false;
            this.buttonMoveToHome.Click += new System.EventHandler(this.buttonMoveItem_Click);
            // 
            // buttonMoveToAway
            // 
            this.buttonMoveToAway.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.rightArrow;
            this.buttonMoveToAway.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonMoveToAway.Location = new System.Drawing.Point(255, 89);
            this.buttonMoveToAway.Name = "buttonMoveToAway";
            this.buttonMoveToAway.Size = new System.Drawing.Size(22, 22);
            this.buttonMoveToAway.TabIndex = 10;
            this.buttonMoveToAway.TabStop = false;
            this.toolTip.SetToolTip(this.buttonMoveToAway, "Move the selected item to the AWAY list");
            this.buttonMoveToAway.UseVisualStyleBackColor = true;
            this.buttonMoveToAway.Visible = false;
            this.buttonMoveToAway.Click += new System.EventHandler(this.buttonMoveItem_Click);
            // 
            // buttonPortSetup
            // 
            this.buttonPortSetup.Location = new System.Drawing.Point(12, 12);
            this.buttonPortSetup.Name = "buttonPortSetup";
            this.buttonPortSetup.Size = new System.Drawing.Size(75, 23);
            this.buttonPortSetup.TabIndex = 16;
            this.buttonPortSetup.TabStop = false;
            this.buttonPortSetup.Text = "Setup Port";
            this.toolTip.SetToolTip(this.buttonPortSetup, "Click to configure the port settings");
            this.buttonPortSetup.UseVisualStyleBackColor = true;
            this.buttonPortSetup.Click += new System.EventHandler(this.buttonPortSetup_Click);
            // 
            // radioButtonAddAway
            // 
            this.radioButtonAddAway.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.radioButtonAddAway.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAddAway.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonAddAway.BackgroundImage = global::Privifen.TalsaVel.Properties.Resources.downRightArrowInactive;
            this.radioButtonAddAway.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.radioButtonAddAway.Location = new System.Drawing.Point(411, 53);
            this.radioButtonAddAway.Name = "radioButtonAddAway";
            this.radioButtonAddAway.Size = new System.Drawing.Size(43, 26);
            this.radioButtonAddAway.TabIndex = 2;
            this.radioButtonAddAway.Tag = "";
            this.toolTip.SetToolTip(this.radioButtonAddAway, "Add text to Away list box");
            this.radioButtonAddAway.UseVisualStyleBackColor = false;
            this.radioButtonAddAway.Click += new System.EventHandler(this.radioButtonAdd_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonHelp.Location = new System.Drawing.Point(473, 12);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 22;
            this.buttonHelp.TabStop = false;
            this.buttonHelp.Text = "Help";
            this.toolTip.SetToolTip(this.buttonHelp, "Click for instructions");
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonAbout
            // 
            this.buttonAbout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAbout.Location = new System.Drawing.Point(392, 12);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(75, 23);
            this.buttonAbout.TabIndex = 23;
            this.buttonAbout.TabStop = false;
            this.buttonAbout.Text = "About";
            this.toolTip.SetToolTip(this.buttonAbout, "Click to view information about this softare");
            this.buttonAbout.UseVisualStyleBackColor = true;
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // labelPortInfo
            // 
            this.labelPortInfo.AutoSize = true;
            this.labelPortInfo.Location = new System.Drawing.Point(93, 17);
            this.labelPortInfo.Name = "labelPortInfo";
            this.labelPortInfo.Size = new System.Drawing.Size(81, 13);
            this.labelPortInfo.TabIndex = 17;
            this.labelPortInfo.Text = "Port Information";
            // 
            // labelHomeOutput
            // 
            this.labelHomeOutput.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelHomeOutput.AutoSize = true;
            this.labelHomeOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelHomeOutput.Location = new System.Drawing.Point(36, 360);
            this.labelHomeOutput.Name = "labelHomeOutput";
            this.labelHomeOutput.Size = new System.Drawing.Size(56, 20);
            this.labelHomeOutput.TabIndex = 20;
            this.labelHomeOutput.Text = "Home:";
            // 
            // labelAwayOutput
            // 
            this.labelAwayOutput.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.labelAwayOutput.AutoSize = true;
            this.labelAwayOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelAwayOutput.Location = new System.Drawing.Point(307, 360);
            this.labelAwayOutput.Name = "labelAwayOutput";
            this.labelAwayOutput.Size = new System.Drawing.Size(51, 20);
            this.labelAwayOutput.TabIndex = 21;
            this.labelAwayOutput.Text = "Away:";
            // 
            // labelScoreboardPreview
            // 
            this.labelScoreboardPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelScoreboardPreview.AutoSize = true;
            this.labelScoreboardPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.labelScoreboardPreview.Location = new System.Drawing.Point(36, 331);
            this.labelScoreboardPreview.Name = "labelScoreboardPreview";
            this.labelScoreboardPreview.Size = new System.Drawing.Size(254, 20);
            this.labelScoreboardPreview.TabIndex = 24;
            this.labelScoreboardPreview.Text = "Currently Displayed on Scoreboard";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 394);
            this.Controls.Add(this.labelScoreboardPreview);
            this.Controls.Add(this.buttonAbout);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.labelAwayOutput);
            this.Controls.Add(this.labelHomeOutput);
            this.Controls.Add(this.labelPortInfo);
            this.Controls.Add(this.buttonPortSetup);
            this.Controls.Add(this.buttonClearHome);
            this.Controls.Add(this.buttonClearAway);
            this.Controls.Add(this.buttonRemoveAway);
            this.Controls.Add(this.buttonRemoveHome);
            this.Controls.Add(this.buttonMoveToHome);
            this.Controls.Add(this.buttonMoveToAway);
            this.Controls.Add(this.radioButtonAddAway);
            this.Controls.Add(this.radioButtonAddHome);
            this.Controls.Add(this.textBoxFieldInput);
            this.Controls.Add(this.labelAway);
            this.Controls.Add(this.labelHome);
            this.Controls.Add(this.listBoxAway);
            this.Controls.Add(this.listBoxHome);
            this.Controls.Add(this.buttonSendAll);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximumSize = new System.Drawing.Size(568, 856);
            this.MinimumSize = new System.Drawing.Size(568, 428);
            this.Name = "MainForm";
            this.Text = "TalsaVel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonSendAll;
        private System.Windows.Forms.ListBox listBoxHome;
        private System.Windows.Forms.ListBox listBoxAway;
        private System.Windows.Forms.Label labelHome;
        private System.Windows.Forms.Label labelAway;
        private System.Windows.Forms.TextBox textBoxFieldInput;
        private System.Windows.Forms.RadioButton radioButtonAddHome;
        private System.Windows.Forms.RadioButton radioButtonAddAway;
        private System.Windows.Forms.Button buttonMoveToAway;
        private System.Windows.Forms.Button buttonMoveToHome;
        private System.Windows.Forms.Button buttonRemoveHome;
        private System.Windows.Forms.Button buttonRemoveAway;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonClearAway;
        private System.Windows.Forms.Button buttonClearHome;
        private System.Windows.Forms.Button buttonPortSetup;
        private System.Windows.Forms.Label labelPortInfo;
        private System.Windows.Forms.Label labelHomeOutput;
        private System.Windows.Forms.Label labelAwayOutput;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonAbout;
        private System.Windows.Forms.Label labelScoreboardPreview;
    }
}
