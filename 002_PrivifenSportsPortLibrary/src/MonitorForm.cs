using System;
using System.Text;
using System.Windows.Forms;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// Shows the data a port receives, sends, or both, as its Direction says, one packet a line.
   /// Bytes outside printable ASCII are shown as two hex digits in angle brackets, e.g. &lt;16&gt;.
   /// </summary>
   public class MonitorForm : ColorSchemeForm
   {
      private GroupBox groupReceived = new GroupBox();
      private GroupBox groupSent = new GroupBox();
      private TextBox textBoxReceived = new TextBox();
      private TextBox textBoxSent = new TextBox();
      private PortDirection direction = PortDirection.Bidirectional;

      public MonitorForm()
      {
         this.Size = new System.Drawing.Size(500, 400);
         this.SetupView(this.groupReceived, this.textBoxReceived, "Received", "textBoxReceived");
         this.SetupView(this.groupSent, this.textBoxSent, "Sent", "textBoxSent");
         this.groupSent.Dock = DockStyle.Bottom;
         // Added last so it docks first: the sent view takes the bottom, the received view the rest.
         this.Controls.Add(this.groupReceived);
         this.Controls.Add(this.groupSent);
         this.Resize += delegate { this.groupSent.Height = this.ClientSize.Height / 2; };
         this.groupSent.Height = this.ClientSize.Height / 2;
      }

      /// <summary>Input shows the received view, Output the sent view, Bidirectional both.</summary>
      public PortDirection Direction
      {
         get { return this.direction; }
         set
         {
            this.direction = value;
            this.groupReceived.Visible = (value != PortDirection.Output);
            this.groupSent.Visible = (value != PortDirection.Input);
            this.groupSent.Dock = (value == PortDirection.Output) ? DockStyle.Fill : DockStyle.Bottom;
         }
      }

      public void DataIn(Port port, byte[] data)
      {
         this.Append(this.textBoxReceived, data);
      }

      public void DataOut(Port port, byte[] data)
      {
         this.Append(this.textBoxSent, data);
      }

      private void SetupView(GroupBox group, TextBox textBox, string title, string name)
      {
         group.Text = title;
         group.Dock = DockStyle.Fill;
         textBox.Name = name;
         textBox.Multiline = true;
         textBox.ReadOnly = true;
         textBox.ScrollBars = ScrollBars.Vertical;
         textBox.Dock = DockStyle.Fill;
         group.Controls.Add(textBox);
      }

      /// <summary>
      /// Port threads call this; BeginInvoke hands the text to the form's thread without waiting,
      /// so a port thread never blocks on a busy UI thread.
      /// </summary>
      private void Append(TextBox textBox, byte[] data)
      {
         StringBuilder sb = new StringBuilder();
         foreach (byte b in data)
         {
            if (b >= 0x20 && b < 0x7F)
               sb.Append((char)b);
            else
               sb.AppendFormat("<{0:X2}>", b);
         }
         sb.Append(Environment.NewLine);
         string line = sb.ToString();
         if (this.InvokeRequired)
            this.BeginInvoke((MethodInvoker)delegate { textBox.AppendText(line); });
         else
            textBox.AppendText(line);
      }
   }
}
