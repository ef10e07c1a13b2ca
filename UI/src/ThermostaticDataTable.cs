/*
 * Shows a device's recorded readings in a read-only grid and exports them to a text file. The
 * constructor builds the designer controls first. It then creates a temperature converter tied to
 * the device, and only after that adds the columns, because the column headers ask that converter
 * for the scale symbol. The columns bind by property name to whatever list is later placed in the
 * public grid's DataSource. The Txt ribbon button reads that same list back and passes it, with
 * the device and a new file stream, to TextFile.SaveAs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Common.SavingData;
using TranslateManager;
using Data;
using Data.View;
using Common;
using Settings = SettingsLib;

namespace UI
{
    public class ThermostaticDataTable : BaseForm
    {
        public ThermostaticDataTable(Main hMain, IDevice device)
        {
            InitializeComponent();
            this.hMain = hMain;
            this.device = device;
            temperatureConverter = new TemperatureConverter();
            temperatureConverter.DeviceConfiguration = device;
            // Must stay after the converter setup above, since the Temperature and Additional
            // headers call GetDegreeWithScaleSymbol on it.
            CreateDataGridView();
        }

        /// <summary>
        /// Adds the bound columns in a fixed order: Date and Temperature always, then Humidity,
        /// Additional and Door only when the device reports the matching sensor. The null checks
        /// mean a null device yields just the first two columns.
        /// </summary>
        private void CreateDataGridView()
        {
            // With auto-generation off, only the columns added below appear, and any other
            // property of the bound rows stays hidden.
            dgvRecorder.AutoGenerateColumns = false;
            // This and the wrap mode below replace the designer's DisableResizing and no-wrap
            // settings. That works only because this method runs after InitializeComponent, and it
            // lets long translated headers and cell texts wrap while the header row grows to fit.
            dgvRecorder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvRecorder.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            DataGridViewCellStyle dgvDateHeaderStyle = new DataGridViewCellStyle();
            // Dates show as year-month-day with a 24-hour clock, whatever the current culture is,
            // and a null date shows as a dash.
            dgvDateHeaderStyle.Format = "yyyy-MM-dd HH:mm:ss";
            dgvDateHeaderStyle.NullValue = "-";
            dgvDateHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn dateTimeColumn = new DataGridViewTextBoxColumn();
            dateTimeColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Date", Settings.ConfigurationSettings.CurrentCulture);
            dateTimeColumn.DataPropertyName = "Date";
            dateTimeColumn.DefaultCellStyle = dgvDateHeaderStyle;
            dateTimeColumn.Name = "dateTimeColumn";
            dateTimeColumn.Width = 150;
            dateTimeColumn.ValueType = typeof(DateTime);

            dgvRecorder.Columns.Add(dateTimeColumn);

            DataGridViewCellStyle dgvHeaderStyle = new DataGridViewCellStyle();
            dgvHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewTextBoxColumn dataGridViewTemperature = new DataGridViewTextBoxColumn();
            // The header is the translated word plus the scale symbol in brackets. It is set once
            // here, so a later change of the device's scale does not reach it while this form
            // exists.
            dataGridViewTemperature.HeaderText = ResourceTranslateManager.Instance.GetString("Temperature", Settings.ConfigurationSettings.CurrentCulture)
                + " [" + temperatureConverter.GetDegreeWithScaleSymbol() + "]";
            // Name and DataPropertyName share one string, so the column can be found by the same
            // name as the row property it shows.
            dataGridViewTemperature.DataPropertyName = dataGridViewTemperature.Name = "Temperature";
            dataGridViewTemperature.DefaultCellStyle = dgvHeaderStyle;
            dataGridViewTemperature.Width = 120;
            dataGridViewTemperature.ValueType = typeof(double);
            // Only the Date column keeps the default sort mode; every reading column is made not
            // sortable.
            dataGridViewTemperature.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvRecorder.Columns.Add(dataGridViewTemperature);

            if (device != null && device.IsHumiditySensor)
            {
                DataGridViewCellStyle dgvRHHeaderStyle = new DataGridViewCellStyle();
                dgvRHHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridViewTextBoxColumn dataGridViewHumidity = new DataGridViewTextBoxColumn();
                // Humidity needs no converter, so its unit is a literal percent sign.
                dataGridViewHumidity.HeaderText = ResourceTranslateManager.Instance.GetString("Humidity", Settings.ConfigurationSettings.CurrentCulture) + " [%]";
                dataGridViewHumidity.DataPropertyName = dataGridViewHumidity.Name = "Humidity";
                dataGridViewHumidity.DefaultCellStyle = dgvRHHeaderStyle;
                dataGridViewHumidity.Width = 120;
                dataGridViewHumidity.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(dataGridViewHumidity);
            }

            if (device != null && device.IsAdditionalTemperatureSensor)
            {
                DataGridViewCellStyle dgvAdditionalHeaderStyle = new DataGridViewCellStyle();
                dgvAdditionalHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridViewTextBoxColumn additionalColumn = new DataGridViewTextBoxColumn();
                additionalColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Additional", Settings.ConfigurationSettings.CurrentCulture)
                    + " [" + temperatureConverter.GetDegreeWithScaleSymbol() + "]";
                additionalColumn.DataPropertyName = additionalColumn.Name = "Additional";
                additionalColumn.DefaultCellStyle = dgvAdditionalHeaderStyle;
                additionalColumn.Width = 110;
                additionalColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(additionalColumn);
            }

            if (device != null && device.IsOpenDoorSensor)
            {
                DataGridViewCellStyle dgvDoorHeaderStyle = new DataGridViewCellStyle();
                dgvDoorHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridViewTextBoxColumn isDoorOpenDescriptionColumn = new DataGridViewTextBoxColumn();
                isDoorOpenDescriptionColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Door", Settings.ConfigurationSettings.CurrentCulture);
                // Binds to the description text rather than the raw open state.
                isDoorOpenDescriptionColumn.DataPropertyName = isDoorOpenDescriptionColumn.Name = "IsDoorOpenDescription";
                isDoorOpenDescriptionColumn.DefaultCellStyle = dgvDoorHeaderStyle;
                isDoorOpenDescriptionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(isDoorOpenDescriptionColumn);
            }

        }

        /// <summary>
        /// Wired to the Txt ribbon button in InitializeComponent.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveAsTxtFile();
        }

        /// <summary>
        /// Public, so it can also run without the button. Cancelling the dialog writes nothing and
        /// shows no message; a completed save shows a translated information box.
        /// </summary>
        public void SaveAsTxtFile()
        {
            string txtCaption;
            string txtMessage;

            SaveFileDialog sfdExportRecorder = new SaveFileDialog();
            sfdExportRecorder.FileName = "";
            // With this prompt off and FileMode.Create below, picking an existing file replaces
            // its contents without asking.
            sfdExportRecorder.OverwritePrompt = false;
            sfdExportRecorder.Filter = ResourceTranslateManager.Instance.GetString("TxtFileFilter", Settings.ConfigurationSettings.CurrentCulture);
            try
            {
                if (sfdExportRecorder.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = File.Open(sfdExportRecorder.FileName, FileMode.Create);
                    // The as-cast gives null when the grid is unbound or bound to another list
                    // type, and that null is passed to SaveAs as it is.
                    IList<RecorderPointValue> recorder = dgvRecorder.DataSource as IList<RecorderPointValue>;
                    Common.SavingData.TextFile.SaveAs(device, recorder, fileStream);

                    txtCaption = ResourceTranslateManager.Instance.GetString("Information", Settings.ConfigurationSettings.CurrentCulture);
                    txtMessage = ResourceTranslateManager.Instance.GetString("SavingRecorderCompleted", Settings.ConfigurationSettings.CurrentCulture);
                    MessageBoxEx.Show(txtMessage, txtCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            catch
            {
                // Any exception from the dialog, from opening the file or from writing lands here
                // and is reduced to a generic translated error; its details are discarded.
                txtCaption = ResourceTranslateManager.Instance.GetString("Error", Settings.ConfigurationSettings.CurrentCulture);
                txtMessage = ResourceTranslateManager.Instance.GetString("SavingRecorderError", Settings.ConfigurationSettings.CurrentCulture);
                MessageBoxEx.Show(txtMessage, txtCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        #region Private Members
        private Main hMain;
        /// <summary>
        /// Read when building columns and when exporting; column building tolerates null.
        /// </summary>
        private IDevice device;
        /// <summary>
        /// Used only for the scale symbol in column headers.
        /// </summary>
        private TemperatureConverter temperatureConverter;
        #endregion

        #region Dispose This class

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code assigns it. base.Dispose then disposes
            // the child controls, including the grid.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose This class

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThermostaticDataTable));
            this.dgvRecorder = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ribbonBarMergeContainer1 = new DevComponents.DotNetBar.RibbonBarMergeContainer();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.btnExportToTXT = new DevComponents.DotNetBar.ButtonItem();
            this.btnExportToCSV = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecorder)).BeginInit();
            this.ribbonBarMergeContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvRecorder
            // 
            this.dgvRecorder.AllowUserToAddRows = false;
            this.dgvRecorder.AllowUserToDeleteRows = false;
            this.dgvRecorder.AllowUserToOrderColumns = true;
            this.dgvRecorder.AllowUserToResizeColumns = false;
            this.dgvRecorder.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRecorder.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRecorder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvRecorder.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.dgvRecorder.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRecorder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRecorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecorder.EnableHeadersVisualStyles = false;
            this.dgvRecorder.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.dgvRecorder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgvRecorder.Location = new System.Drawing.Point(0, 0);
            this.dgvRecorder.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRecorder.Name = "dgvRecorder";
            this.dgvRecorder.ReadOnly = true;
            this.dgvRecorder.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvRecorder.RowHeadersWidth = 60;
            this.dgvRecorder.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvRecorder.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvRecorder.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecorder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvRecorder.SelectAllSignVisible = false;
            this.dgvRecorder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecorder.ShowCellErrors = false;
            this.dgvRecorder.ShowCellToolTips = false;
            this.dgvRecorder.ShowEditingIcon = false;
            this.dgvRecorder.ShowRowErrors = false;
            this.dgvRecorder.Size = new System.Drawing.Size(871, 368);
            this.dgvRecorder.TabIndex = 1;
            // 
            // ribbonBarMergeContainer1
            // 
            this.ribbonBarMergeContainer1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarMergeContainer1.Controls.Add(this.ribbonBar1);
            this.ribbonBarMergeContainer1.Location = new System.Drawing.Point(227, 189);
            this.ribbonBarMergeContainer1.Name = "ribbonBarMergeContainer1";
            this.ribbonBarMergeContainer1.Size = new System.Drawing.Size(200, 100);
            // 
            // 
            // 
            this.ribbonBarMergeContainer1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBarMergeContainer1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBarMergeContainer1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBarMergeContainer1.TabIndex = 2;
            this.ribbonBarMergeContainer1.Visible = false;
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.ribbonBar1.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar1.ContainerControlProcessDialogKey = true;
            this.ribbonBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExportToTXT,
            this.btnExportToCSV});
            this.ribbonBar1.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.ribbonBar1.Location = new System.Drawing.Point(0, 0);
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Size = new System.Drawing.Size(120, 100);
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonBar1.TabIndex = 0;
            this.ribbonBar1.Text = "Export danych";
            // 
            // 
            // 
            this.ribbonBar1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.ribbonBar1.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btnExportToTXT
            // 
            this.btnExportToTXT.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportToTXT.Name = "btnExportToTXT";
            this.btnExportToTXT.SubItemsExpandWidth = 14;
            this.btnExportToTXT.Text = "Txt";
            this.btnExportToTXT.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.Image")));
            this.btnExportToCSV.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnExportToCSV.Name = "btnExportToCSV";
            this.btnExportToCSV.SubItemsExpandWidth = 14;
            this.btnExportToCSV.Text = "Csv";
            // 
            // ThermostaticDataTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(871, 368);
            this.Controls.Add(this.ribbonBarMergeContainer1);
            this.Controls.Add(this.dgvRecorder);
            this.DoubleBuffered = true;
            this.Name = "ThermostaticDataTable";
            this.Text = "ThermostaticDataTable";
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecorder)).EndInit();
            this.ribbonBarMergeContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public so outside code can set its DataSource. The export expects an
        /// IList&lt;RecorderPointValue&gt; there.
        /// </summary>
        public DevComponents.DotNetBar.Controls.DataGridViewX dgvRecorder;
        private DevComponents.DotNetBar.RibbonBarMergeContainer ribbonBarMergeContainer1;
        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.ButtonItem btnExportToTXT;
        private DevComponents.DotNetBar.ButtonItem btnExportToCSV;
    }
}
