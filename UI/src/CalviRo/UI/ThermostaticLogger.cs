namespace CalviRo.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Common;
    using global::Data.Events;
    using global::Data.View;
    using DevComponents.DotNetBar;
    using SettingsLib;
    using TranslateManager;
    using global::UI;

    /// <summary>
    /// Represents a form to display a thermostatic logger data.
    /// </summary>
    public class ThermostaticLogger : global::UI.BaseForm, global::UI.Controls.ILoggerControl
    {
        /// <summary>
        /// Represents a shared <see cref="IDevice"/> object for user interface
        /// and logger.
        /// </summary>
        private IDevice device;

        /// <summary>
        /// Represents a logger connection name.
        /// </summary>
        private string ConnectionName;
        private bool TableChar = true;
        private string FileName = "";

        /// <summary>
        /// Represents a main view.
        /// </summary>
        private Main hMain;

        /// <summary>
        /// Represents a logger connection index.
        /// </summary>
        private int ConnectionIndex;

        /// <summary>
        /// Represents a row index in <see cref="DataGridView"/> where were recently added data.
        /// </summary>
        private int RowIndex = 1;

        /// <summary>
        /// Represents a selected row index in <see cref="DataGridView"/>.
        /// </summary>
        private int selectedRowIndex = -1;

        /// <summary>
        /// Represents a value that tells to write data to file just after add data to <see cref="DataGridView"/>.
        /// Declared in class level to check whether we saved previously data before we get it.
        /// </summary>
        private bool CurrentlySave;

        /// <summary>
        /// Represents a value that tells whether view has scroll <see cref="DataGridView"/> when append a new data.
        /// </summary>
        private bool scroll = true;

        /// <summary>
        /// Represents a value that tells whether we are downloading data from logger.
        /// </summary>
        private bool Download;

        /// <summary>
        /// Represents a <see cref="TemperatureConverter"/> instance.
        /// </summary>
        private TemperatureConverter temperatureConverter;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Represents a <see cref="DataGridViewX"/> instance.
        /// </summary>
        public DevComponents.DotNetBar.Controls.DataGridViewX dgvRecorder;

        /// <summary>
        /// Gets or sets a <see cref="IDevice"/> instance.
        /// </summary>
        public IDevice Device
        {
            get
            {
                return device;
            }

            set
            {
                device = value;
            }
        }

        /// <summary>
        /// Gets or sets a file name to loggger data save to.
        /// </summary>
        public string _FileName
        {
            get
            {
                return FileName;
            }

            set
            {
                FileName = value;
            }
        }

        /// <summary>
        /// Gets a value that tells whether a <see cref="DataGridView"/> to display.
        /// </summary>
        public bool _TableChar
        {
            set
            {
                TableChar = value;
            }
        }

        /// <summary>
        /// Gets a connection name.
        /// </summary>
        public string _ConnectionName
        {
            set
            {
                ConnectionName = value;
            }
        }

        /// <summary>
        /// Gets connection index.
        /// </summary>
        public int _ConnectionIndex
        {
            get
            {
                return ConnectionIndex;
            }
        }

        /// <summary>
        /// Gets or sets a value that tells whether we are downloading data.
        /// </summary>
        public bool _Download
        {
            get
            {
                return Download;
            }

            set
            {
                Download = value;
            }
        }

        /// <summary>
        /// Gets a value that tells if we want to save current logger data
        /// immediately after receiving data.
        /// </summary>
        public bool _CurrentlySave
        {
            set
            {
                CurrentlySave = value;
            }
        }

        /// <summary>
        /// Gets a selected row index.
        /// </summary>
        public int SelectedRowindex
        {
            get
            {
                return selectedRowIndex;
            }
        }

        /// <summary>
        /// Gets or sets a value that tells the form that we want to read logger data.
        /// </summary>
        public bool IsDownloadData { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermostaticLogger"/> form. 
        /// </summary>
        /// <param name="hMain">A <see cref="Main"/> instance.</param>
        /// <param name="device">A <see cref="IDevice"/> instance.</param>
        public ThermostaticLogger(Main hMain, IDevice device)
        {
            this.InitializeComponent();

            this.hMain = hMain;
            this.device = device;

            temperatureConverter = new TemperatureConverter();
            // The converter shares the same device as the form, and the value column's template
            // cell receives this instance in CreateDataGridView, so it must be set up before that
            // call.
            temperatureConverter.DeviceConfiguration = device;

            // Columns are built in code after InitializeComponent, because the grid must exist
            // first and AutoGenerateColumns is turned off.
            this.CreateDataGridView();
        }

        /// <summary>
        /// Creates <see cref="DataGridView"/> instance.
        /// </summary>
        private void CreateDataGridView()
        {
            this.dgvRecorder.AutoGenerateColumns = false;
            this.dgvRecorder.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.dgvRecorder.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            var dateStyle = new DataGridViewCellStyle();
            // Dates are shown down to the second; a null date shows as "-".
            dateStyle.Format = "yyyy-MM-dd HH:mm:ss";
            dateStyle.NullValue = "-";
            dateStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewTextBoxColumn dateColumn = new DataGridViewTextBoxColumn();
            dateColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Date", ConfigurationSettings.CurrentCulture);
            dateColumn.DataPropertyName = "Date";
            dateColumn.DefaultCellStyle = dateStyle;
            dateColumn.Name = "dateTimeColumn";
            dateColumn.Width = 150;

            // Workaround for enable sort.
            dateColumn.ValueType = typeof (DateTime);

            this.dgvRecorder.Columns.Add(dateColumn);

            var codeStyle = new DataGridViewCellStyle();
            codeStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            DataGridViewTextBoxColumn descriptionColumn = new DataGridViewTextBoxColumn();
            descriptionColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Description", ConfigurationSettings.CurrentCulture);
            descriptionColumn.DataPropertyName = descriptionColumn.Name = "Code";
            descriptionColumn.DefaultCellStyle = codeStyle;
            descriptionColumn.Width = 250;
            // Only the date column stays sortable; description and value render through custom
            // cells.
            descriptionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            descriptionColumn.CellTemplate = new EventLoggerDescriptionTextBoxCell();
         
            this.dgvRecorder.Columns.Add(descriptionColumn);

            var valueStyle = new DataGridViewCellStyle();
            valueStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewTextBoxColumn valueColumn = new DataGridViewTextBoxColumn();
            valueColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Value", ConfigurationSettings.CurrentCulture);
            valueColumn.DataPropertyName = valueColumn.Name = "Value";
            valueColumn.DefaultCellStyle = valueStyle;
            valueColumn.Width = 100;
            // The template gets the form's converter; rows take it through ValueTextBoxCell.Clone.
            valueColumn.CellTemplate = new ValueTextBoxCell { TemperatureConverter = temperatureConverter };
            valueColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.dgvRecorder.Columns.Add(valueColumn);
        }

        /// <summary>
        /// Adds gather data to <see cref="DataGridView"/>.
        /// </summary>
        /// <param name="eventData">A <see cref="DeviceEventModel"/> instance.</param> 
        public void AddMeasure(DeviceEventModel eventData)
        {
            byte ArrayIndex = 0;

            // The array is sized by the column count but filled in creation order (date, code,
            // value). Adding or reordering columns in CreateDataGridView needs a matching change
            // here.
            object[] dataToAdd = new object[this.dgvRecorder.Columns.Count];
            dataToAdd[ArrayIndex++] = eventData.Date;
            dataToAdd[ArrayIndex++] = eventData.Code;
            dataToAdd[ArrayIndex++] = eventData.Value;            

            // Add row and get row index.
            RowIndex = this.dgvRecorder.Rows.Add(dataToAdd);

            if (CurrentlySave == true)
            {
                // The file is opened in append mode and closed at once, which creates it if it is
                // absent; no row data is written. An empty or invalid FileName makes this throw
                // from AddMeasure.
                File.Open(FileName, FileMode.Append).Dispose();
            }

            // When scroll is set, moving the current cell to the new row also scrolls it into
            // view. The flag is cleared once the user clicks any row other than the last one.
            if (scroll)
            {
                this.dgvRecorder.CurrentCell = this.dgvRecorder.Rows[RowIndex].Cells[0];
            }
        }

        /// <summary>
        /// Shows an information message about saving logger data.
        /// </summary>
        public void SaveAs()
        {
            string message = ResourceTranslateManager.Instance.GetString("SaveClick", ConfigurationSettings.CurrentCulture);
            string title = ResourceTranslateManager.Instance.GetString("Information", ConfigurationSettings.CurrentCulture);
            DevComponents.DotNetBar.MessageBoxEx.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Saves to txt file.
        /// </summary>
        public void SaveAsTxtFile()
        {
            string caption, message;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "";
            dialog.OverwritePrompt = false;
            dialog.Filter = ResourceTranslateManager.Instance.GetString("TxtFileFilter", ConfigurationSettings.CurrentCulture);

            // Any exception from the dialog or the file open is caught and shown as a translated
            // error message rather than passed to the caller.
            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // FileMode.Create truncates an existing file, and OverwritePrompt is false, so
                    // the user is not warned before the file is replaced.
                    FileStream fileStream = File.Open(dialog.FileName, System.IO.FileMode.Create);
                    Common.SavingData.TextFile.EventsSTDSaveAs(device, dgvRecorder.DataSource as IList<DeviceEventModel>, fileStream);
                }
            }
            catch
            {
                caption = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                message = ResourceTranslateManager.Instance.GetString("SavingRecorderError", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);                
            }

            dialog.Dispose();
        }

        /// <summary>
        /// Saves to csv file.
        /// </summary>
        public void SaveAsCsvFile()
        {
            string caption, message;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "";
            dialog.OverwritePrompt = false;
            dialog.Filter = ResourceTranslateManager.Instance.GetString("CsvFileFilter", ConfigurationSettings.CurrentCulture);

            try
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = File.Open(dialog.FileName, System.IO.FileMode.Create);
                    global::UI._AppCode.CsvHelper.SaveAs(device, dgvRecorder.DataSource as IList<DeviceEventModel>, fileStream);
                }
            }
            catch
            {
                caption = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                message = ResourceTranslateManager.Instance.GetString("SavingRecorderError", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }

            dialog.Dispose();
        }

        /// <summary>
        /// Actions in DataGridView after click on  its cell.
        /// </summary>
        /// <param name="sender">DataGridViewX.</param>     
        /// <param name="e">Event click on  cell.</param>
        private void dgvRecorder_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // RowCount has no extra new row because AllowUserToAddRows is false, so RowCount - 1
            // is the last data row. Clicking it turns auto-scroll back on; clicking any other row
            // turns it off so new rows do not move the view.
            if (e.RowIndex == this.dgvRecorder.RowCount - 1)
            {
                scroll = true;
            }
            else
            {
                scroll = false;
            }
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            this.dgvRecorder = new DevComponents.DotNetBar.Controls.DataGridViewX();
            ((ISupportInitialize)this.dgvRecorder).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRecorder
            // 
            this.dgvRecorder.AllowUserToAddRows = false;
            this.dgvRecorder.AllowUserToDeleteRows = false;
            this.dgvRecorder.AllowUserToOrderColumns = true;
            this.dgvRecorder.BorderStyle = BorderStyle.None;
            this.dgvRecorder.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.WindowText;
            this.dgvRecorder.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            defaultStyle.ForeColor = SystemColors.WindowText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.WindowText;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dgvRecorder.DefaultCellStyle = defaultStyle;
            this.dgvRecorder.Dock = DockStyle.Fill;
            this.dgvRecorder.EnableHeadersVisualStyles = false;
            this.dgvRecorder.GridColor = Color.FromArgb(170, 170, 170);
            this.dgvRecorder.ImeMode = ImeMode.NoControl;
            this.dgvRecorder.Location = new Point(0, 0);
            this.dgvRecorder.Margin = new Padding(0);
            this.dgvRecorder.Name = "dgvRecorder";
            this.dgvRecorder.ReadOnly = true;
            this.dgvRecorder.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.Format = "N0";
            rowHeadersStyle.NullValue = null;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.WindowText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.dgvRecorder.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvRecorder.RowHeadersWidth = 60;
            this.dgvRecorder.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvRecorder.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgvRecorder.ScrollBars = ScrollBars.Vertical;
            this.dgvRecorder.SelectAllSignVisible = false;
            this.dgvRecorder.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecorder.ShowCellErrors = false;
            this.dgvRecorder.ShowCellToolTips = false;
            this.dgvRecorder.ShowEditingIcon = false;
            this.dgvRecorder.ShowRowErrors = false;
            this.dgvRecorder.Size = new Size(691, 327);
            this.dgvRecorder.TabIndex = 0;
            this.dgvRecorder.CellClick += new DataGridViewCellEventHandler(this.dgvRecorder_CellClick);
            // 
            // ThermostaticLogger
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(207, 221, 238);
            this.ClientSize = new Size(691, 327);
            this.Controls.Add(this.dgvRecorder);
            this.DoubleBuffered = true;
            this.Name = "ThermostaticLogger";
            this.ShowInTaskbar = false;
            ((ISupportInitialize)this.dgvRecorder).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A text box cell which shows the translated name of a logger event code.
        /// </summary>
        public class EventLoggerDescriptionTextBoxCell : DataGridViewTextBoxCell
        {
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                // The cell value is unboxed to int before the enum cast, so the Code column must
                // hold a boxed int; any other boxed type throws InvalidCastException here. A code
                // with no named member yields its number as text, which becomes the translation
                // key.
                var eventType = (LoggerEventType)(int)value;
                return ResourceTranslateManager.Instance.GetString(eventType.ToString(), ConfigurationSettings.CurrentCulture);
            }
        }

        /// <summary>
        /// A <see cref="DataGridViewTextBoxCell"/> which formats its value (temperature) corresponding the unit
        /// symbol on the main window.
        /// </summary>
        public class ValueTextBoxCell : DataGridViewTextBoxCell
        {
            /// <summary>
            /// Gets or sets the <see cref="TemperatureConverter"/> instance.
            /// </summary>
            public TemperatureConverter TemperatureConverter { private get; set; }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                // A null value is passed through unchanged, leaving the cell to the grid's null
                // handling.
                if (value != null)
                {
                    // The exact runtime type decides the meaning: only a boxed double is treated
                    // as a temperature. Any other type, such as an int or float, is shown as a
                    // program number, so changing the numeric type of DeviceEventModel.Value
                    // changes how rows read.
                    if (value.GetType() != typeof(double))
                    {
                        return ResourceTranslateManager.Instance.GetString("Program", ConfigurationSettings.CurrentCulture) + " " + value;
                    }

                    if (TemperatureConverter != null)
                    {
                        // The unit symbol is looked up on each format, not when the row is added,
                        // so a unit change in the main window relabels rows already in the grid.
                        // The number itself is printed as stored and is not converted.
                        return value + " " + TemperatureConverter.GetDegreeWithScaleSymbol();
                    }
                    
                    return value;
                }

                return value;
            }

            public override object Clone()
            {
                ValueTextBoxCell ret = base.Clone() as ValueTextBoxCell;
                // Clone is overridden because the grid creates each new cell by cloning the column
                // template. Without copying the converter, every row would have a null converter
                // and temperatures would show without a unit symbol.
                ret.TemperatureConverter = TemperatureConverter;
                return ret;
            }
        }
    }
}
