/*
 * A fixed, non-resizable dialog, centred on its owner, that shows a bold title above a version
 * line and closes through its OK button. Callers set Title and Version before showing it, and
 * setting Title also sets the window caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Privifen.Sports.About
{
    /// <summary>
    /// The About dialog: the program's title and its version text, and an OK button.
    /// </summary>
    public class formAbout : Form
    {
        private Label labelTitle = new Label();
        private Label labelVersion = new Label();
        private Button buttonOK = new Button();

        public formAbout()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 120);

            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold);
            this.labelTitle.SetBounds(12, 12, 296, 30);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.SetBounds(12, 48, 296, 20);
            this.buttonOK.Text = "OK";
            // With DialogResult set on the button, a click closes a ShowDialog call with OK and
            // needs no Click handler.
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.SetBounds(233, 85, 75, 23);

            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOK);
            // AcceptButton lets the Enter key press OK, so the dialog closes from the keyboard
            // too.
            this.AcceptButton = this.buttonOK;
        }

        public string Title
        {
            get { return this.labelTitle.Text; }
            set
            {
                this.labelTitle.Text = value;
                // The caption gets a prefix, so a Title of "TalsaVel" gives the caption "About
                // TalsaVel".
                this.Text = "About " + value;
            }
        }

        public string Version
        {
            get { return this.labelVersion.Text; }
            set { this.labelVersion.Text = value; }
        }
    }
}
