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
      private SplitContainer split = new SplitContainer();
      private TextBox textBoxReceived = new TextBox();
      private TextBox textBoxSent = new TextBox();
      private PortDirection direction = PortDirection.Bidirectional;

      public MonitorForm()
      {
         this.Size = new System.Drawing.Size(500, 400);
         this.split.Dock = DockStyle.Fill;
         this.split.Orientation = Orientation.Horizontal;
         this.SetupView(this.split.Panel1, this.textBoxReceived, "Received", "textBoxReceived");
         this.SetupView(this.split.Panel2, this.textBoxSent, "Sent", "textBoxSent");
         this.Controls.Add(this.split);
         this.split.SplitterDistance = this.split.Height / 2;
      }

      /// <summary>Input shows the received view, Output the sent view, Bidirectional both.</summary>
      public PortDirection Direction
      {
         get { return this.direction; }
         set
         {
            this.direction = value;
            this.split.Panel1Collapsed = (value == PortDirection.Output);
            this.split.Panel2Collapsed = (value == PortDirection.Input);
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

      /// <summary>A title over a read-only text box that fills the rest of the panel.</summary>
      private void SetupView(Control panel, TextBox textBox, string title, string name)
      {
         Label label = new Label();
         label.Text = title;
         label.Dock = DockStyle.Top;
         textBox.Name = name;
         textBox.Multiline = true;
         textBox.ReadOnly = true;
         textBox.ScrollBars = ScrollBars.Vertical;
         textBox.Dock = DockStyle.Fill;
         // The label is added last so that it docks first, at the top.
         panel.Controls.Add(textBox);
         panel.Controls.Add(label);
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
