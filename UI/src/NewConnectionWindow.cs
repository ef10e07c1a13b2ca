/*
 * Collects serial line settings, opens a SerialPort with them and tests the link by asking the
 * device for its info before handing it to the owner. The constructor fills the port and parity
 * lists, picks the default selections and translates the captions. The accept handler reads the
 * combo selections, with the stop bit and parity indexes mapped straight onto enum values, so list
 * order matters. Success depends on the owner being a Main form, which receives the
 * SerialCommunication and is told to show the device details.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Metro;
using DevComponents.Editors;
using System.IO.Ports;
using Data.Dictionary;
using SettingsLib;
using Communication.Serial;
using TranslateManager;


namespace UI
{
    /// <summary>
    /// This dialog builds and opens a SerialPort from the chosen settings. It keeps the link only
    /// if the device answers DeviceInfo.
    /// </summary>
    public class NewConnectionWindow : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private ButtonX btnAccept;
        private ComboBoxEx cbPort;
        private ComboBoxEx cbParity;
        private LabelX lbBaudrateCaption;
        private LabelX lbParityCaption;
        private ComboBoxEx cbBitStop;
        private ComboItem comboItem6;
        private ComboItem comboItem8;
        private ComboItem comboItem7;
        private ComboBoxEx cbBoudRate;
        private ComboItem comboItem2;
        private ComboItem comboItem3;
        private ComboItem comboItem12;
        private ComboItem comboItem13;
        private ComboItem comboItem14;
        private ComboItem comboItem15;
        private ComboItem comboItem16;
        private ComboItem comboItem17;
        private ComboItem comboItem18;
        private ComboBoxEx cbDataBits;
        private ComboItem comboItem1;
        private ComboItem comboItem9;
        private ComboItem comboItem4;
        private ComboItem comboItem5;
        private LabelX lbStopBitsCaption;
        private LabelX lbDataBitsCaption;
        private LabelX lbPortCaption;
        private ButtonX btnCancel;

        /// <summary>
        /// Releases the designer container only when called from Dispose() rather than a finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. Stop bits, baud rate and data bits get fixed text
        /// items here, while the port and parity lists are left empty for InitializeControlValues
        /// to fill. The two buttons are wired to their click handlers at this point.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAccept = new ButtonX();
            this.cbPort = new ComboBoxEx();
            this.cbParity = new ComboBoxEx();
            this.lbBaudrateCaption = new LabelX();
            this.lbParityCaption = new LabelX();
            this.cbBitStop = new ComboBoxEx();
            this.comboItem6 = new ComboItem();
            this.comboItem8 = new ComboItem();
            this.comboItem7 = new ComboItem();
            this.cbBoudRate = new ComboBoxEx();
            this.comboItem2 = new ComboItem();
            this.comboItem3 = new ComboItem();
            this.comboItem12 = new ComboItem();
            this.comboItem13 = new ComboItem();
            this.comboItem14 = new ComboItem();
            this.comboItem15 = new ComboItem();
            this.comboItem16 = new ComboItem();
            this.comboItem17 = new ComboItem();
            this.comboItem18 = new ComboItem();
            this.cbDataBits = new ComboBoxEx();
            this.comboItem1 = new ComboItem();
            this.comboItem9 = new ComboItem();
            this.comboItem4 = new ComboItem();
            this.comboItem5 = new ComboItem();
            this.lbStopBitsCaption = new LabelX();
            this.lbDataBitsCaption = new LabelX();
            this.lbPortCaption = new LabelX();
            this.btnCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.AccessibleRole = AccessibleRole.PushButton;
            this.btnAccept.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAccept.DialogResult = DialogResult.OK;
            this.btnAccept.Location = new Point(188, 184);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new Size(75, 23);
            this.btnAccept.Style = eDotNetBarStyle.Metro;
            this.btnAccept.TabIndex = 0;
            this.btnAccept.Text = "Akceptuj";
            this.btnAccept.Click += new EventHandler(this.btnConnect_Click);
            // 
            // cbPort
            // 
            this.cbPort.DisplayMember = "Text";
            this.cbPort.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPort.FormattingEnabled = true;
            this.cbPort.ItemHeight = 16;
            this.cbPort.Location = new Point(159, 23);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new Size(185, 22);
            this.cbPort.TabIndex = 13;
            // 
            // cbParity
            // 
            this.cbParity.DisplayMember = "Text";
            this.cbParity.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbParity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbParity.FormattingEnabled = true;
            this.cbParity.ItemHeight = 16;
            this.cbParity.Location = new Point(159, 135);
            this.cbParity.Name = "cbParity";
            this.cbParity.Size = new Size(100, 22);
            this.cbParity.TabIndex = 12;
            // 
            // lbBaudrateCaption
            // 
            this.lbBaudrateCaption.BackColor = Color.Transparent;
            this.lbBaudrateCaption.BackgroundStyle.BackColor = Color.Transparent;
            this.lbBaudrateCaption.BackgroundStyle.BackColor2 = Color.Transparent;
            this.lbBaudrateCaption.BackgroundStyle.CornerType = eCornerType.Square;
            this.lbBaudrateCaption.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lbBaudrateCaption.Location = new Point(39, 51);
            this.lbBaudrateCaption.Name = "lbBaudrateCaption";
            this.lbBaudrateCaption.Size = new Size(100, 24);
            this.lbBaudrateCaption.TabIndex = 16;
            this.lbBaudrateCaption.Text = "Prędkość:";
            // 
            // lbParityCaption
            // 
            this.lbParityCaption.BackColor = Color.Transparent;
            this.lbParityCaption.BackgroundStyle.CornerType = eCornerType.Square;
            this.lbParityCaption.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lbParityCaption.Location = new Point(39, 137);
            this.lbParityCaption.Name = "lbParityCaption";
            this.lbParityCaption.Size = new Size(100, 24);
            this.lbParityCaption.TabIndex = 19;
            this.lbParityCaption.Text = "Parzystość:";
            // 
            // cbBitStop
            // 
            this.cbBitStop.DisplayMember = "Text";
            this.cbBitStop.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbBitStop.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBitStop.FormattingEnabled = true;
            this.cbBitStop.ItemHeight = 16;
            this.cbBitStop.Items.AddRange(new object[] {
            this.comboItem6,
            this.comboItem8,
            this.comboItem7});
            this.cbBitStop.Location = new Point(159, 107);
            this.cbBitStop.Name = "cbBitStop";
            this.cbBitStop.Size = new Size(100, 22);
            this.cbBitStop.TabIndex = 14;
            // 
            // comboItem6
            // 
            this.comboItem6.Text = "1";
            // 
            // comboItem8
            // 
            this.comboItem8.Text = "2";
            // 
            // comboItem7
            // 
            this.comboItem7.Text = "1.5";
            // 
            // cbBoudRate
            // 
            this.cbBoudRate.DisplayMember = "Text";
            this.cbBoudRate.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbBoudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBoudRate.FormattingEnabled = true;
            this.cbBoudRate.ItemHeight = 16;
            this.cbBoudRate.Items.AddRange(new object[] {
            this.comboItem2,
            this.comboItem3,
            this.comboItem12,
            this.comboItem13,
            this.comboItem14,
            this.comboItem15,
            this.comboItem16,
            this.comboItem17,
            this.comboItem18});
            this.cbBoudRate.Location = new Point(159, 51);
            this.cbBoudRate.Name = "cbBoudRate";
            this.cbBoudRate.Size = new Size(100, 22);
            this.cbBoudRate.TabIndex = 20;
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "2400";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "4800";
            // 
            // comboItem12
            // 
            this.comboItem12.Text = "9600";
            // 
            // comboItem13
            // 
            this.comboItem13.Text = "14400";
            // 
            // comboItem14
            // 
            this.comboItem14.Text = "19200";
            // 
            // comboItem15
            // 
            this.comboItem15.Text = "28800";
            // 
            // comboItem16
            // 
            this.comboItem16.Text = "38400";
            // 
            // comboItem17
            // 
            this.comboItem17.Text = "57600";
            // 
            // comboItem18
            // 
            this.comboItem18.Text = "115200";
            // 
            // cbDataBits
            // 
            this.cbDataBits.DisplayMember = "Text";
            this.cbDataBits.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbDataBits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDataBits.FormattingEnabled = true;
            this.cbDataBits.ItemHeight = 16;
            this.cbDataBits.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem9,
            this.comboItem4,
            this.comboItem5});
            this.cbDataBits.Location = new Point(159, 79);
            this.cbDataBits.Name = "cbDataBits";
            this.cbDataBits.Size = new Size(100, 22);
            this.cbDataBits.TabIndex = 15;
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "5";
            // 
            // comboItem9
            // 
            this.comboItem9.Text = "6";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "7";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "8";
            // 
            // lbStopBitsCaption
            // 
            this.lbStopBitsCaption.BackColor = Color.Transparent;
            this.lbStopBitsCaption.BackgroundStyle.CornerType = eCornerType.Square;
            this.lbStopBitsCaption.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lbStopBitsCaption.Location = new Point(39, 107);
            this.lbStopBitsCaption.Name = "lbStopBitsCaption";
            this.lbStopBitsCaption.Size = new Size(100, 24);
            this.lbStopBitsCaption.TabIndex = 18;
            this.lbStopBitsCaption.Text = "Bity stopu:";
            // 
            // lbDataBitsCaption
            // 
            this.lbDataBitsCaption.BackColor = Color.Transparent;
            this.lbDataBitsCaption.BackgroundStyle.CornerType = eCornerType.Square;
            this.lbDataBitsCaption.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lbDataBitsCaption.Location = new Point(39, 81);
            this.lbDataBitsCaption.Name = "lbDataBitsCaption";
            this.lbDataBitsCaption.Size = new Size(100, 24);
            this.lbDataBitsCaption.TabIndex = 17;
            this.lbDataBitsCaption.Text = "Bity danych:";
            // 
            // lbPortCaption
            // 
            this.lbPortCaption.BackColor = Color.Transparent;
            this.lbPortCaption.BackgroundStyle.BackColor = Color.Transparent;
            this.lbPortCaption.BackgroundStyle.BackColor2 = Color.Transparent;
            this.lbPortCaption.BackgroundStyle.CornerType = eCornerType.Square;
            this.lbPortCaption.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lbPortCaption.Location = new Point(39, 23);
            this.lbPortCaption.Name = "lbPortCaption";
            this.lbPortCaption.Size = new Size(100, 24);
            this.lbPortCaption.TabIndex = 21;
            this.lbPortCaption.Text = "Port";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new Point(269, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Style = eDotNetBarStyle.Metro;
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Anuluj";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // NewConnectionWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(358, 229);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbPortCaption);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.cbParity);
            this.Controls.Add(this.lbBaudrateCaption);
            this.Controls.Add(this.lbParityCaption);
            this.Controls.Add(this.cbBitStop);
            this.Controls.Add(this.cbBoudRate);
            this.Controls.Add(this.cbDataBits);
            this.Controls.Add(this.lbStopBitsCaption);
            this.Controls.Add(this.lbDataBitsCaption);
            this.Controls.Add(this.btnAccept);
            this.DoubleBuffered = true;
            this.Name = "NewConnectionWindow";
            this.Text = "Nowe połączenie";
            this.ResumeLayout(false);
        }

        #region Initialize
        public NewConnectionWindow()
        {
            InitializeComponent();

            // This must run before cbParity.SelectedIndex is set, because the parity list is empty
            // until it is filled here.
            InitializeControlValues();

            cbBitStop.SelectedIndex = 0;
            // Index 2 is "9600". Data bits index 3 is "8", and stop bits index 0 is "1".
            cbBoudRate.SelectedIndex = 2;
            cbDataBits.SelectedIndex = 3;
            // Index 0 is the first parity entry added, the "None" string, which the accept handler
            // turns into Parity.None.
            cbParity.SelectedIndex = 0;

            // This replaces the Polish designer captions with strings for the current culture.
            LanguageUpdate();
        }
        /// <summary>
        /// Each caption is looked up by key from the shared translator for the culture in effect at
        /// the time of the call. An already built dialog therefore keeps the language it was
        /// created with.
        /// </summary>
        private void LanguageUpdate()
        {
            this.Text = ResourceTranslateManager.Instance.GetString("NewConnection", ConfigurationSettings.CurrentCulture);
            lbPortCaption.Text = ResourceTranslateManager.Instance.GetString("PortName", ConfigurationSettings.CurrentCulture);
            lbBaudrateCaption.Text = ResourceTranslateManager.Instance.GetString("Baudrate", ConfigurationSettings.CurrentCulture);
            lbDataBitsCaption.Text = ResourceTranslateManager.Instance.GetString("DataBits", ConfigurationSettings.CurrentCulture);
            lbStopBitsCaption.Text = ResourceTranslateManager.Instance.GetString("StopBits", ConfigurationSettings.CurrentCulture);
            lbParityCaption.Text = ResourceTranslateManager.Instance.GetString("Parity", ConfigurationSettings.CurrentCulture);
            btnAccept.Text = ResourceTranslateManager.Instance.GetString("Accept", ConfigurationSettings.CurrentCulture);
            btnCancel.Text = ResourceTranslateManager.Instance.GetString("Cancel", ConfigurationSettings.CurrentCulture);
        }
        #endregion

        /// <summary>
        /// Reads every setting from the combo boxes, so each box must have a selection. Baud rate
        /// and data bits depend on the selected item's ToString giving its shown digits. For
        /// example, "9600" parses to 9600 and "8" parses to 8. Base.Owner is cast to Main, so the
        /// dialog must be shown with a Main owner or the cast throws.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            SerialPort port = new SerialPort();
            port.BaudRate = Int32.Parse(cbBoudRate.SelectedItem.ToString());
            port.DataBits = Int32.Parse(cbDataBits.SelectedItem.ToString());
            // StopBits numbers One=1, Two=2, OnePointFive=3, so index+1 only works while the list
            // stays in the order "1", "2", "1.5". Example: index 2 ("1.5") gives 3, which is
            // OnePointFive.
            port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), (cbBitStop.SelectedIndex + 1).ToString());
            // The index is used directly as a Parity value (None=0, Odd=1, Even=2, Mark=3,
            // Space=4), so the items added in InitializeControlValues must keep that order.
            port.Parity = (Parity)Enum.Parse(typeof(Parity), cbParity.SelectedIndex.ToString());
            // The cast expects each data source item to be a DictionaryItem, whose Name is both
            // shown in the list and used as the port name.
            port.PortName = ((DictionaryItem)cbPort.SelectedItem).Name;
            // Text sent to and read from the device is converted using this code page.
            port.Encoding = System.Text.Encoding.GetEncoding("ISO-8859-2");
            // Only IOException and UnauthorizedAccessException are caught here. Any other
            // exception from Open propagates out of this click handler.
            try
            {
                port.Open();
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                // A port that another program holds or that has gone gets the same message.
                MessageBoxEx.Show(ResourceTranslateManager.Instance.GetString("ConnectionFailure", ConfigurationSettings.CurrentCulture),
                    ConfigurationSettings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            
            // On success the open port stays with this SerialCommunication, which is handed to the
            // owner.
            SerialCommunication serialCommunication = new SerialCommunication(port);
            // A null result is the only failure this handler checks for. The returned device
            // object is not used further here, because the owner reads the details through
            // ShowDeviceInfo.
            Data.View.IDevice device = serialCommunication.DeviceInfo();

            if (device == null)
            {
                string message = ResourceTranslateManager.Instance.GetString("ConnectionFailure", ConfigurationSettings.CurrentCulture);
                MessageBoxEx.Show(message, ConfigurationSettings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The port is closed on failure so a later attempt can open it again.
                port.Close();
                return;
            }

            ((Main)base.Owner).Serial = serialCommunication;
            ((Main)base.Owner).ShowDeviceInfo();
            // Closing comes last, after the owner already holds the link and has shown the device
            // details.
            base.Close();
        }

        /// <summary>
        /// Binds the port list to the collection from SerialPortDictionary and then sets the Accept
        /// button and port list state from how many ports came back. After that it fills the parity
        /// list in the Parity enum's numeric order.
        /// </summary>
        private void InitializeControlValues()
        {
            cbPort.Items.Clear();
            
                cbPort.DisplayMember = "Name";
                // With a DataSource set, Items.Count reflects the bound collection, which is what
                // the count checks below test.
                cbPort.DataSource = SerialPortDictionary.GetPorts();

                // With no ports, Accept is disabled so the connect handler never reads a null port
                // selection. With a single port, the list is locked because there is nothing to
                // choose.
                if (cbPort.Items.Count == 1)
                {
                    btnAccept.Enabled = true;
                    cbPort.Enabled = false;

                    // Selecting the first port explicitly gives the accept handler a non-null
                    // SelectedItem.
                    cbPort.SelectedIndex = 0;
                }
                else
                    if (cbPort.Items.Count > 1)
                    {
                        btnAccept.Enabled = true;
                        cbPort.Enabled = true;
                        cbPort.SelectedIndex = 0;
                    }
                    else
                    {
                        btnAccept.Enabled = false;
                        cbPort.Enabled = false;
                    }

            // Clearing first keeps repeated calls from adding the five parity entries twice, which
            // would break the index-to-enum mapping.
            cbParity.Items.Clear();
            cbParity.Items.Add(ResourceTranslateManager.Instance.GetString("None", ConfigurationSettings.CurrentCulture));
            cbParity.Items.Add(ResourceTranslateManager.Instance.GetString("Odd", ConfigurationSettings.CurrentCulture));
            cbParity.Items.Add(ResourceTranslateManager.Instance.GetString("Even", ConfigurationSettings.CurrentCulture));
            cbParity.Items.Add(ResourceTranslateManager.Instance.GetString("Mark", ConfigurationSettings.CurrentCulture));
            cbParity.Items.Add(ResourceTranslateManager.Instance.GetString("Space", ConfigurationSettings.CurrentCulture));

            
        }
        /// <summary>
        /// Closes without opening any port and without changing the owner's Serial link.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }
    }
}
