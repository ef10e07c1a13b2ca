/*
 * Shows a device's recorded readings in a read-only grid and exports them to a text or CSV file.
 * The constructor stores the main form and the device, binds a temperature converter to the
 * device, and then builds the grid columns by hand. Each column binds by DataPropertyName to a
 * property of the bound items, and the device's sensor flags decide which optional columns exist.
 * Both export methods read the grid's current DataSource back as IList<RecorderPointValue> and
 * pass it, with the device and a newly created file stream, to a saving helper.
 */
using Data;
using Data.View;
using SettingsLib;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TranslateManager;

namespace UI.Controls
{
    public partial class ThermostaticDataControl : UserControl, ILoggerControl
    {
        Main hMain;
        IDevice device;
        /// <summary>
        /// Supplies the degree symbol for every temperature column header, so it must be bound to
        /// the device before the columns are built.
        /// </summary>
        Common.TemperatureConverter temperatureConverter;

        public ThermostaticDataControl(Main hMain, IDevice device)
        {
            InitializeComponent();

            this.hMain = hMain;
            this.device = device;

            // This has to run before CreateDataGridView, because the temperature, additional and
            // ambient headers call GetDegreeWithScaleSymbol on this converter.
            temperatureConverter = new Common.TemperatureConverter();
            temperatureConverter.DeviceConfiguration = device;

            CreateDataGridView();
        }

        private void CreateDataGridView()
        {
            // With auto-generation off, binding adds no column for each public property of the
            // items, so only the columns created below appear. Their display order is the order
            // they are added.
            dgvRecorder.AutoGenerateColumns = false;
            DataGridViewCellStyle cellStyleTemperature;
            DataGridViewCellStyle cellStyleAmbientTemperature;
            DataGridViewCellStyle cellStyleHumidity;
            DataGridViewCellStyle cellStyleAdditional;
            DataGridViewCellStyle cellStyleOpenDoore;
            
            DataGridViewTextBoxColumn dateColumn;
            DataGridViewTextBoxColumn temperatureColumn;
            DataGridViewTextBoxColumn humidityColumn;
            DataGridViewTextBoxColumn additionalColumn;
            DataGridViewTextBoxColumn ambientTemperatureColumn;
            DataGridViewTextBoxColumn openDoorColumn;
            
            DataGridViewCellStyle cellStyleDate = new DataGridViewCellStyle();
            // Applies only when the bound value is a DateTime. NullValue "-" is shown for cells
            // whose value is null.
            cellStyleDate.Format = "yyyy-MM-dd HH:mm:ss";
            cellStyleDate.NullValue = "-";
            cellStyleDate.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // dateColumn
            dateColumn = new DataGridViewTextBoxColumn();
            // Headers are looked up by resource key in the current culture, so they are fixed when
            // the control is built.
            dateColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Date", ConfigurationSettings.CurrentCulture);
            dateColumn.DataPropertyName = "Date";
            dateColumn.DefaultCellStyle = cellStyleDate;
            // The column name differs from its DataPropertyName "Date", so lookups by name must
            // use "dateTimeColumn". This is the only column that keeps its default sort mode; the
            // others are set to NotSortable.
            dateColumn.Name = "dateTimeColumn";
            dateColumn.Width = 150;
            dateColumn.ValueType = typeof(System.DateTime);
            dgvRecorder.Columns.Add(dateColumn);

            // temperatureColumn
            cellStyleTemperature = new DataGridViewCellStyle();
            cellStyleTemperature.Alignment = DataGridViewContentAlignment.MiddleCenter;
            temperatureColumn = new DataGridViewTextBoxColumn();
            // For example, this yields "Temperature [" plus the converter's symbol plus "]", using
            // the translated word in place of "Temperature".
            temperatureColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Temperature", ConfigurationSettings.CurrentCulture)
                + " [" + temperatureConverter.GetDegreeWithScaleSymbol() + "]";
            // The chained assignment gives the column the same Name and DataPropertyName, so the
            // bound property name also serves as the column's lookup key.
            temperatureColumn.DataPropertyName = temperatureColumn.Name = "Temperature";
            temperatureColumn.DefaultCellStyle = cellStyleTemperature;
            temperatureColumn.Width = 120;
            temperatureColumn.ValueType = typeof(double);
            temperatureColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvRecorder.Columns.Add(temperatureColumn);

            // humidityColumn
            if (device != null && device.IsHumiditySensor)
            {
                cellStyleHumidity = new DataGridViewCellStyle();
                cellStyleHumidity.Alignment = DataGridViewContentAlignment.MiddleCenter;
                humidityColumn = new DataGridViewTextBoxColumn();
                // Humidity is shown in percent and does not go through the temperature converter.
                humidityColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Humidity", ConfigurationSettings.CurrentCulture) + " [%]";
                humidityColumn.DataPropertyName = humidityColumn.Name = "Humidity";
                humidityColumn.DefaultCellStyle = cellStyleHumidity;
                humidityColumn.Width = 120;
                humidityColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(humidityColumn);
            }

            // additionalColumn
            if (device != null && device.IsAdditionalTemperatureSensor)
            {
                cellStyleAdditional = new DataGridViewCellStyle();
                cellStyleAdditional.Alignment = DataGridViewContentAlignment.MiddleCenter;
                additionalColumn = new DataGridViewTextBoxColumn();
                // Uses the same scale symbol as the main temperature column.
                additionalColumn.HeaderText = ResourceTranslateManager.Instance.GetString("Additional", ConfigurationSettings.CurrentCulture)
                    + " [" + temperatureConverter.GetDegreeWithScaleSymbol() + "]";
                additionalColumn.DataPropertyName = additionalColumn.Name = "Additional";
                additionalColumn.DefaultCellStyle = cellStyleAdditional;
                additionalColumn.Width = 110;
                additionalColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(additionalColumn);
            }

            // ambientTemperatureColumn
            if (device != null && device.IsAmbientTemperatureSensor)
            {
                cellStyleAmbientTemperature = new DataGridViewCellStyle();
                cellStyleAmbientTemperature.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ambientTemperatureColumn = new DataGridViewTextBoxColumn();
                // Uses the same scale symbol as the main temperature column.
                ambientTemperatureColumn.HeaderText = ResourceTranslateManager.Instance.GetString("AmbientTemperature", ConfigurationSettings.CurrentCulture)
                    + " [" + temperatureConverter.GetDegreeWithScaleSymbol() + "]";
                ambientTemperatureColumn.DataPropertyName = ambientTemperatureColumn.Name = "AmbientTemperature";
                ambientTemperatureColumn.DefaultCellStyle = cellStyleAmbientTemperature;
                ambientTemperatureColumn.Width = 130;
                ambientTemperatureColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(ambientTemperatureColumn);
            }

            // openDoorColumn
            if (device != null && device.IsOpenDoorSensor)
            {
                cellStyleOpenDoore = new DataGridViewCellStyle();
                cellStyleOpenDoore.Alignment = DataGridViewContentAlignment.MiddleCenter;
                openDoorColumn = new DataGridViewTextBoxColumn();
                openDoorColumn.HeaderText = ResourceTranslateManager.Instance.GetString("OpenDoor", ConfigurationSettings.CurrentCulture);
                // Binds to the item's "IsDoorOpenDescription" text property rather than to a raw
                // flag. No width is set, so the grid's default column width applies.
                openDoorColumn.DataPropertyName = openDoorColumn.Name = "IsDoorOpenDescription";
                openDoorColumn.DefaultCellStyle = cellStyleOpenDoore;
                openDoorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvRecorder.Columns.Add(openDoorColumn);
            }
        }

        /// <summary>
        /// Lets the user pick a file and writes the grid's bound readings to it through the
        /// text-file saver. A localized message box reports success or failure.
        /// </summary>
        public void SaveAsTxtFile()
        {
            string caption;
            string message;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = "";
            // Because OverwritePrompt is off and the file is opened with FileMode.Create, choosing
            // an existing file truncates it without asking.
            saveFileDialog.OverwritePrompt = false;
            saveFileDialog.Filter = ResourceTranslateManager.Instance.GetString("TxtFileFilter", ConfigurationSettings.CurrentCulture);

            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = File.Open(saveFileDialog.FileName, FileMode.Create);

                    // The as-cast yields null when the DataSource is unset or of another type, and
                    // that null is passed to the saver unchanged.
                    IList<RecorderPointValue> recorderPointValues = dgvRecorder.DataSource as IList<RecorderPointValue>;

                    Common.SavingData.TextFile.SaveAs(device, recorderPointValues, fileStream);

                    caption = ResourceTranslateManager.Instance.GetString("Information", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("SavingRecorderCompleted", ConfigurationSettings.CurrentCulture);

                    // The completion message appears only after SaveAs returns without throwing.
                    DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
            catch
            {
                // The bare catch covers failures from the dialog, from opening the file and from
                // writing it. Each case shows the same generic localized error and leaves out the
                // exception's details.
                caption = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                message = ResourceTranslateManager.Instance.GetString("SavingRecorderError", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Works the same way as SaveAsTxtFile, except that it uses the CSV filter and writes
        /// through CsvHelper. It has the same overwrite behavior and the same catch-all error
        /// handling.
        /// </summary>
        public void SaveAsCsvFile()
        {
            string caption;
            string message;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = "";
            saveFileDialog.OverwritePrompt = false;
            saveFileDialog.Filter = ResourceTranslateManager.Instance.GetString("CsvFileFilter", ConfigurationSettings.CurrentCulture);

            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = File.Open(saveFileDialog.FileName, FileMode.Create);

                    // This yields null if the DataSource is not an IList<RecorderPointValue>, and
                    // that null is what the CSV helper receives.
                    IList<RecorderPointValue> recorderPointValues = dgvRecorder.DataSource as IList<RecorderPointValue>;

                    // The helper gets the device as well, which can supply what it needs about the
                    // device's configuration along with the readings.
                    UI._AppCode.CsvHelper.SaveAs(device, recorderPointValues, fileStream);

                    caption = ResourceTranslateManager.Instance.GetString("Information", ConfigurationSettings.CurrentCulture);
                    message = ResourceTranslateManager.Instance.GetString("SavingRecorderCompleted", ConfigurationSettings.CurrentCulture);

                    DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
            catch
            {
                caption = ResourceTranslateManager.Instance.GetString("Error", ConfigurationSettings.CurrentCulture);
                message = ResourceTranslateManager.Instance.GetString("SavingRecorderError", ConfigurationSettings.CurrentCulture);
                DevComponents.DotNetBar.MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
