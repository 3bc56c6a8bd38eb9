/*
 * Runs a WinForms form that keeps two editable lists of team-name strings, sends the selected Home
 * and Away entries as one formatted packet through an output port, and saves both the port
 * settings and the lists between runs. The constructor reads config.xml, which may replace the
 * default unconfigured port, then opens the port and reloads the saved lists. Closing the form
 * closes the port and saves the lists. The portOut field is shared by the setup dialog, the send
 * handler and the config writer. Floating remove and move buttons are repositioned beside the
 * selected row on every selection change and on every owner-drawn row paint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Privifen.Sports.PortLibrary;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using Privifen.Sports.About;
using System.Text;
using Privifen.TalsaVel.Properties;


namespace Privifen.TalsaVel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Vertical step between rows, used to place the floating row buttons. It is set to
        /// buttonRemoveHome.Height - 2, which is 20 with the designer's 22-pixel button and matches
        /// the lists' ItemHeight of 20.
        /// </summary>
        private readonly int BUTTON_OFFSET;
        /// <summary>
        /// Y position of the row buttons for the first visible row: listBoxHome.Top + 1, which is
        /// 90 with the designer layout.
        /// </summary>
        private readonly int BUTTON_LOCATION;
        /// <summary>
        /// Maximum characters per team field. It caps both the text box input and each Field built
        /// in FormatRTD.
        /// </summary>
        private readonly int FIELD_LENGTH;

        /// <summary>
        /// Starts unconfigured. ReadConfig may replace it with saved settings, and
        /// buttonPortSetup_Click replaces it with the dialog's port.
        /// </summary>
        private Port portOut = new UnconfiguredPort(PortDirection.Output);
        /// <summary>
        /// A single setup dialog is reused on every click; the constructor hands it the current
        /// port.
        /// </summary>
        private PortForm portForm = new PortForm();
        private object sendButtonLock = new object();

        /// <summary>
        /// Snapshot of both lists, written and read by DataContractSerializer in SaveListBox and
        /// LoadListBox. A default instance has null lists, which LoadListBox treats as nothing
        /// saved.
        /// </summary>
        [Serializable]
        private struct SerializedLists
        {
            public List<string> homeItems;
            public List<string> awayItems;

            /// <summary>
            /// Copies items in display order. Any item that is not a string would become null
            /// through the as cast.
            /// </summary>
            public SerializedLists(ListBox listBoxHome, ListBox listBoxAway)
            {
                this.homeItems = new List<string>();
                this.awayItems = new List<string>();
                foreach (var item in listBoxHome.Items)
                    this.homeItems.Add(item as string);
                foreach (var item in listBoxAway.Items)
                    this.awayItems.Add(item as string);
            }
        }

        /// <summary>
        /// Same folder that AppendToLocalFilesPath builds. SaveListBox does not create the folder;
        /// it relies on ReadConfig having created it in the constructor.
        /// </summary>
        private static string listPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                            Path.Combine("Privifen", Path.Combine("TalsaVel", "savedLists.bin")));

        public MainForm()
        {
            InitializeComponent();

            // These readonly values read control sizes, so they can only be computed after
            // InitializeComponent has built the controls.
            BUTTON_OFFSET = buttonRemoveHome.Height - 2;
            BUTTON_LOCATION = listBoxHome.Top + 1;
            FIELD_LENGTH = 20;
            textBoxFieldInput.MaxLength = FIELD_LENGTH;

            // Add event handlers for the custom list boxes
            listBoxAway.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
            listBoxHome.DrawItem += new DrawItemEventHandler(listBox_DrawItem);

            // ReadConfig must run before Open so that the saved port, not the default unconfigured
            // one, is opened and handed to portForm.
            ReadConfig();
            portOut.Open();
            portForm.Port = portOut;
            portForm.Direction = PortDirection.Output;
            portForm.AllowFile = false;
            labelPortInfo.Text = (portOut != null) ? portOut.Description : "";
            // The clear buttons start hidden in the designer, so they are shown here only for
            // lists that the saved file refilled.
            LoadListBox(listBoxHome, listBoxAway);

            // Show the clear buttons if there are items in a list
            if (listBoxHome.Items.Count > 0)
                this.buttonClearHome.Visible = true;
            if (listBoxAway.Items.Count > 0)
                this.buttonClearAway.Visible = true;
        }

        /// <summary>
        /// Acts only on OK. The old port is closed and polled every 50 ms until its Status reports
        /// Closed, and the UI thread waits during that time. The dialog's port then becomes
        /// portOut, is opened and is written to config.xml.
        /// </summary>
        private void buttonPortSetup_Click(object sender, EventArgs e)
        {
            if (portForm.ShowDialog() == DialogResult.OK)
            {
                portOut.Close();
                while (portOut.Status != PortStatus.Closed)
                {
                    System.Threading.Thread.Sleep(50);
                }
                portOut = portForm.Port;
                labelPortInfo.Text = portOut.Description;
                portOut.Open();
                WriteConfig();
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            string helpMessage = "1) Setup a port that will send data to an AllSport configured with an AS5-Basketball.ITF:" +
                                 Environment.NewLine + "\ta) Click the '" + buttonPortSetup.Text + "' button to configure the port settings." +
                                 Environment.NewLine + "\tb) Once configured, the port settings will be displayed next to the button." +
                                 Environment.NewLine + "2) Add items to the Home and Away list boxes by selecting a list box:" +
                                 Environment.NewLine + "\ta) Click the arrow pointing to the desired list box OR Toggle between list boxes using the tab key." +
                                 Environment.NewLine + "\tb) Type the text you wish to add into the 'Add Data' text box." +
                                 Environment.NewLine + "\tc) Press 'Enter' OR Click the arrow pointing to the desired list box." +
                                 Environment.NewLine + "3) Send the data across the port:" +
                                 Environment.NewLine + "\ta) Select one item from each list box to write to the corresponding field on the scoreboard (Home Team or Away Team)." +
                                 Environment.NewLine + "\tb) Press the 'Send Home' button to send just the 'Home Team' field and clear out the 'Away Team' field." +
                                 Environment.NewLine + "\tc) Press the 'Send Away' button to send jsut the 'Away Team' field and clear out the 'Home Team' field." +
                                 Environment.NewLine + "\td) Press the 'Send All' button to send both the 'Home Team' and 'Away Team' fields to the scoreboard." +
                                 Environment.NewLine + Environment.NewLine + "Notes:" + Environment.NewLine + Environment.NewLine + "You may add new items to the list boxes at any time and may resend data at any time." +
                                 Environment.NewLine + "To move an item from one list box to the other, select the item and click the green arrow next to the item." +
                                 Environment.NewLine + "To remove an item from a list box, select the item and then click the red 'X' next to the item." +
                                 Environment.NewLine + "To clear all items from a list box, click the red circle containing an 'X' above the list box." +
                                 Environment.NewLine + "Port settings and items in the list box will be saved and will load the next time you run the application." + Environment.NewLine;
            MessageBox.Show(helpMessage, "Operation Instructions");
        }

        /// <summary>
        /// The version line combines the application file version from Program.GetVersion with the
        /// port library's own version.
        /// </summary>
        private void buttonAbout_Click(object sender, EventArgs e)
        {
            formAbout appAbout = new formAbout();
            appAbout.Title = "TalsaVel";
            appAbout.Version = "v. " + Program.GetVersion() + ", (PortLibrary " + Port.GetVersion() + ")";
            appAbout.ShowDialog();
        }


        /// <summary>
        /// The pressed button is disabled while the body runs, then re-enabled and given focus. A
        /// list with no selection contributes an empty string, so its preview label reads "Home: "
        /// and an empty field is sent. The preview labels update even when no port is configured.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            lock (sendButtonLock)
            {
                Button currentButton = sender as Button;
                currentButton.Enabled = false;

                string listHome = (String)listBoxHome.SelectedItem ?? "";
                string listAway = (String)listBoxAway.SelectedItem ?? "";

                labelHomeOutput.Text = "Home: " + listHome;
                labelAwayOutput.Text = "Away: " + listAway;

                // Sending needs a port whose Type is not Unconfigured; otherwise the operator is told
                // to set one up.
                if (portOut.Type != PortType.Unconfigured)
                {
                    byte[] packet = FormatRTD(listHome, listAway);

                    portOut.SendData(packet);
                }
                else
                {
                    MessageBox.Show("You have not set up a port yet.", "Error");
                }
                currentButton.Enabled = true;
                currentButton.Focus();
            }
        }

        /// <summary>
        /// Enter adds the text to the chosen list through the same handler the arrow buttons use.
        /// Tab switches which list is chosen, because ProcessDialogKey keeps Tab from moving focus.
        /// </summary>
        private void textBoxFieldInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)    //carriage return
            {
                this.radioButtonAdd_Click(sender, e);
            }
            else if (e.KeyChar == 9)     //tab
            {
                ToggleAddButtons();
            }
        }

        /// <summary>
        /// Repaints the two arrow images to show the active list, then adds the text only if it is
        /// not blank after trimming. The untrimmed text is stored, duplicates included, and that
        /// list's clear button is shown. If neither radio button is checked, the method returns
        /// without adding.
        /// </summary>
        private void radioButtonAdd_Click(object sender, EventArgs e)
        {
            ListBox addToList;
            Button clearList;
            textBoxFieldInput.Focus();
            textBoxFieldInput.SelectAll();
            if (radioButtonAddHome.Checked)
            {
                addToList = this.listBoxHome;
                clearList = this.buttonClearHome;
                radioButtonAddHome.BackgroundImage = Resources.downleftArrowActive;
                radioButtonAddAway.BackgroundImage = Resources.downRightArrowInactive;
            }
            else if (radioButtonAddAway.Checked)
            {
                addToList = this.listBoxAway;
                clearList = this.buttonClearAway;
                radioButtonAddAway.BackgroundImage = Resources.downRightArrowActive;
                radioButtonAddHome.BackgroundImage = Resources.downLeftArrowInactive;
            }
            else
                return;
            if (textBoxFieldInput.Text.Trim() != "")
            {
                addToList.Items.Add(textBoxFieldInput.Text);
                clearList.Visible = true;
            }
        }

        /// <summary>
        /// Moves the selected entry to the end of the other list. The source list's clear button is
        /// hidden once that list is empty.
        /// </summary>
        private void buttonMoveItem_Click(object sender, EventArgs e)
        {
            Button currentButton = sender as Button;
            ListBox sourceList, destList;
            Button sourceClearButton, destClearButton;
            if (currentButton == buttonMoveToAway)
            {
                sourceList = this.listBoxHome;
                destList = this.listBoxAway;
                sourceClearButton = this.buttonClearHome;
                destClearButton = this.buttonClearAway;
            }
            else if (currentButton == buttonMoveToHome)
            {
                sourceList = this.listBoxAway;
                destList = this.listBoxHome;
                sourceClearButton = this.buttonClearAway;
                destClearButton = this.buttonClearHome;
            }
            else
                return;

            if (sourceList.SelectedItem != null)
            {
                // The item is added before RemoveAt so it is read while SelectedIndex still points
                // at it.
                destList.Items.Add(sourceList.Items[sourceList.SelectedIndex]);
                sourceList.Items.RemoveAt(sourceList.SelectedIndex);
            }
            destClearButton.Visible = true;
            if (sourceList.Items.Count <= 0)
                sourceClearButton.Visible = false;
        }

        /// <summary>
        /// Removes the selected entry. The remove buttons are shown only when
        /// listBox_SelectedIndexChanged finds a selected row.
        /// </summary>
        private void buttonRemoveItem_Click(object sender, EventArgs e)
        {
            Button currentButton = sender as Button;
            ListBox removeFromList;
            Button clearButton;
            if (currentButton == buttonRemoveHome)
            {
                removeFromList = this.listBoxHome;
                clearButton = this.buttonClearHome;
            }
            else if (currentButton == buttonRemoveAway)
            {
                removeFromList = this.listBoxAway;
                clearButton = this.buttonClearAway;
            }
            else
                return;

            removeFromList.Items.RemoveAt(removeFromList.SelectedIndex);
            if (removeFromList.Items.Count == 0)
                clearButton.Visible = false;
        }

        /// <summary>
        /// Empties one list and hides its row buttons and the clear button itself, since no row can
        /// be selected afterward.
        /// </summary>
        private void buttonClearListBox_Click(object sender, EventArgs e)
        {
            Button currentButton = sender as Button;
            ListBox clearList;
            Button removeButton;
            Button moveButton;
            if (currentButton == buttonClearHome)
            {
                clearList = this.listBoxHome;
                removeButton = this.buttonRemoveHome;
                moveButton = this.buttonMoveToAway;
            }
            else if (currentButton == buttonClearAway)
            {
                clearList = this.listBoxAway;
                removeButton = this.buttonRemoveAway;
                moveButton = this.buttonMoveToHome;
            }
            else
                return;

            clearList.Items.Clear();
            removeButton.Visible = false;
            moveButton.Visible = false;
            currentButton.Visible = false;

        }

        /// <summary>
        /// Places the remove and move buttons beside the selected row, or hides them. With the
        /// designer sizes, BUTTON_LOCATION 90, BUTTON_OFFSET 20, SelectedIndex 3 and TopIndex 1
        /// give 90 + (3 - 1) * 20 = 130, so the buttons show. SelectedIndex 0 with TopIndex 1 gives
        /// 70, which is not above Top 89, so they hide.
        /// </summary>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox control = sender as ListBox;
            Button removeButton;
            Button moveButton;
            if (control == listBoxHome)
            {
                removeButton = this.buttonRemoveHome;
                moveButton = this.buttonMoveToAway;
            }
            else if (control == listBoxAway)
            {
                removeButton = this.buttonRemoveAway;
                moveButton = this.buttonMoveToHome;
            }
            else
                return;

            if ((control.SelectedItem != null) && (control.SelectedIndex != -1))
            {
                int buttonY = BUTTON_LOCATION + ((control.SelectedIndex - control.TopIndex) * BUTTON_OFFSET);
                // Both lists share the same Top and height in the designer, so listBoxHome's
                // bounds serve either list. Rows past Bottom - 5 also hide the buttons.
                if (buttonY > listBoxHome.Top && buttonY < listBoxHome.Bottom - 5)
                {
                    removeButton.Top = buttonY;
                    moveButton.Top = buttonY;
                    removeButton.Visible = true;
                    moveButton.Visible = true;
                    return;
                }
            }
            removeButton.Visible = false;
            moveButton.Visible = false;
        }

        /// <summary>
        /// Placeholder handling: on entry, the grey "Add text here" text is cleared and the normal
        /// window text colour is restored.
        /// </summary>
        private void textBoxFieldInput_Enter(object sender, EventArgs e)
        {
            TextBox sendingTextBox = sender as TextBox;
            if (sendingTextBox.Text == "Add text here")
            {
                sendingTextBox.Text = "";
                sendingTextBox.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
            }
        }

        /// <summary>
        /// Leaving the box empty puts the grey placeholder back.
        /// </summary>
        private void textBoxFieldInput_Leave(object sender, EventArgs e)
        {
            TextBox sendingTextBox = sender as TextBox;
            if (sendingTextBox.Text == "")
            {
                sendingTextBox.Text = "Add text here";
                sendingTextBox.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// The designer sets DrawMode to OwnerDrawFixed, so every row is painted here in the list's
        /// ForeColor. Afterwards listBox_SelectedIndexChanged is rerun, so the row buttons follow
        /// the selection when scrolling changes TopIndex without a selection change.
        /// </summary>
        void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox control = sender as ListBox;
            e.DrawBackground();

            Brush brush = new SolidBrush(control.ForeColor);
            if (control.Items.Count > 0)    // for some reason it gets called with a count of 0 and an index of 0 sometimes.  causes exception
            {
                e.Graphics.DrawString(control.Items[e.Index].ToString(), e.Font, brush, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            }
            brush.Dispose();
            e.DrawFocusRectangle();
            listBox_SelectedIndexChanged(control, e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                // Disable tab input because it interferes with our use of it for  swapping radio buttons
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Closes the port and then saves the lists to listPath. A save failure shows a message but
        /// does not cancel closing.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            portOut.Close();
            SaveListBox(this.listBoxHome, this.listBoxAway);
        }

        /// <summary>
        /// Flips the checked radio button and swaps the active and inactive images. It then returns
        /// focus to the text box with its text selected, so the next typing replaces it.
        /// </summary>
        private void ToggleAddButtons()
        {
            if (radioButtonAddHome.Checked)
            {
                radioButtonAddAway.Checked = true;
                radioButtonAddHome.BackgroundImage = Resources.downLeftArrowInactive;
                radioButtonAddAway.BackgroundImage = Resources.downRightArrowActive;
            }
            else if (radioButtonAddAway.Checked)
            {
                radioButtonAddHome.Checked = true;
                radioButtonAddHome.BackgroundImage = Resources.downleftArrowActive;
                radioButtonAddAway.BackgroundImage = Resources.downRightArrowInactive;
            }
            textBoxFieldInput.Focus();
            textBoxFieldInput.SelectAll();
        }

        /// <summary>
        /// Builds two left-justified fields of FIELD_LENGTH (20) characters from the team names.
        /// They are passed to Ertd.FormatSendDataPacket with the fixed value 47, and the returned
        /// bytes are sent unchanged.
        /// </summary>
        private byte[] FormatRTD(string homeTeam, string awayTeam)
        {
            Field homeField = new Field(FIELD_LENGTH, RtdJustify.Left, homeTeam);
            Field awayField = new Field(FIELD_LENGTH, RtdJustify.Left, awayTeam);

            return Ertd.FormatSendDataPacket(47, homeField, awayField);
        }

        /// <summary>
        /// Builds CommonApplicationData, then Privifen, then TalsaVel, then fileName, joined by the
        /// platform separator. This is the same folder as listPath.
        /// </summary>
        private string AppendToLocalFilesPath(string fileName)
        {
            StringBuilder pathName = new StringBuilder();
            pathName.Append(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            pathName.Append(Path.DirectorySeparatorChar);
            pathName.Append("Privifen");
            pathName.Append(Path.DirectorySeparatorChar);
            pathName.Append("TalsaVel");
            pathName.Append(Path.DirectorySeparatorChar);
            pathName.Append(fileName);
            return pathName.ToString();
        }

        /// <summary>
        /// Overwrites config.xml with a Config root holding an Input element, into which the
        /// current port writes its own settings. The folder is created if needed, and any failure
        /// shows a message instead of propagating.
        /// </summary>
        private void WriteConfig()
        {
            Stream configStream = null;

            try
            {
                string configFile = AppendToLocalFilesPath("config.xml");
                if (!Directory.Exists(Path.GetDirectoryName(configFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(configFile));

                configStream = File.Open(configFile, FileMode.Create, FileAccess.Write, FileShare.None);
                XmlTextWriter xmlWriter = new XmlTextWriter(configStream, Encoding.UTF8);

                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartElement("Config");

                xmlWriter.WriteStartElement("Input");
                portOut.WriteConfig(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.Flush();
                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to save port settings: " + ex.Message);
            }
            finally
            {
                // The file is let go even when writing failed.
                if (configStream != null) configStream.Close();
            }
        }

        /// <summary>
        /// Scans config.xml for Port elements, and each one found replaces portOut, so the last one
        /// wins. A missing file is silent and leaves the default unconfigured port. Any other error
        /// shows a message and keeps whatever portOut held at that point.
        /// </summary>
        private void ReadConfig()
        {
            XmlTextReader xmlReader = null;

            try
            {
                string configFile = AppendToLocalFilesPath("config.xml");
                // Creating the folder here at startup also provides the folder that SaveListBox
                // later writes into.
                if (!Directory.Exists(Path.GetDirectoryName(configFile)))
                    Directory.CreateDirectory(Path.GetDirectoryName(configFile));

                xmlReader = new XmlTextReader(File.Open(configFile,
                    FileMode.Open, FileAccess.Read, FileShare.Read));
                // With a null resolver, external references in the file are not fetched while
                // parsing.
                xmlReader.XmlResolver = null;

                while (!xmlReader.EOF)
                {
                    xmlReader.Read();

                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (xmlReader.Name)
                            {
                                case "Port":
                                    portOut = Port.FromXml(xmlReader, PortDirection.Output);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
                xmlReader.Close();
            }
            catch (Exception ex)
            {
                // The type is compared exactly, so only FileNotFoundException itself is silent.
                if (ex.GetType() != typeof(FileNotFoundException))
                {
                    MessageBox.Show("An error occurred while loading the configuration file.\nDefaults will be loaded instead.");
                }
            }
            finally
            {
                // The file is let go even when reading failed, so WriteConfig can open it.
                if (xmlReader != null) xmlReader.Close();
            }
        }

        /// <summary>
        /// The snapshot is taken before the try, so only file and serializer errors are reported.
        /// FileMode.Create replaces any previous save.
        /// </summary>
        private static void SaveListBox(ListBox listBoxHome, ListBox listBoxAway)
        {
            Stream outFile = null;

            SerializedLists savedList = new SerializedLists(listBoxHome, listBoxAway);

            try
            {
                DataContractSerializer formatter = new DataContractSerializer(typeof(SerializedLists));

                outFile = new FileStream(listPath, FileMode.Create, FileAccess.Write, FileShare.None);

                formatter.WriteObject(outFile, savedList);
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to save the lists: " + e.Message);
            }
            finally
            {
                if (outFile != null) outFile.Close();
            }
        }

        /// <summary>
        /// Any read or deserialize failure, including a missing file, is swallowed. That leaves
        /// savedList at its default with null lists, so nothing is added. On success, items are
        /// appended after whatever the lists already hold.
        /// </summary>
        private static void LoadListBox(ListBox listBoxHome, ListBox listBoxAway)
        {
            Stream inFile = null;

            SerializedLists savedList;
            savedList = new SerializedLists();

            try
            {
                DataContractSerializer formatter = new DataContractSerializer(typeof(SerializedLists));

                inFile = new FileStream(listPath, FileMode.Open, FileAccess.Read, FileShare.None);

                savedList = (SerializedLists)formatter.ReadObject(inFile);
            }
            catch { }
            finally
            {
                if (inFile != null) inFile.Close();
            }

            if (savedList.homeItems != null)
                foreach (string item in savedList.homeItems)
                {
                    listBoxHome.Items.Add(item);
                }
            if (savedList.awayItems != null)
                foreach (string item in savedList.awayItems)
                {
                    listBoxAway.Items.Add(item);
                }
        }
    }
}
