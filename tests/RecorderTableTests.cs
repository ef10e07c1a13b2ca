/*
 * Opens the recorder table window on the UI thread with readings bound to its grid, and checks the
 * grid's headers and door column. It then exports through the TXT button and checks the file
 * written. A timer answers the modal windows the export opens: it fills in and submits the save
 * dialog, and it records and cancels every other modal window. Exactly one such window, the
 * success message, is expected. Each test instance works in its own temporary folder, deleted with
 * its contents on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Common;
using Data;
using SettingsLib;
using UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The recorder table window: readings in its grid, exported through its TXT button.
    /// </summary>
    public class RecorderTableTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each instance's folder apart from every other.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "recordertable-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Every descendant of c, depth first, each control before its own children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        [Fact]
        public void TableShowsTheReadingsAndItsTxtButtonExportsThem()
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("en");
            List<RecorderPointValue> readings = DataFileTests.Readings(3);
            string path = Path.Combine(dir, "table.txt");
            var messages = new List<string>();
            int ticks = 0;

            UiThread.Run(delegate
            {
                using (var table = new ThermostaticDataTable(null, DataFileTests.Recorder()))
                using (var timer = new Timer { Interval = 50 })
                {
                    table.dgvRecorder.DataSource = readings.ToBindingList();
                    table.Show();
                    Assert.Equal(new[] { "Date", "Temperature [°C]", "Humidity [%]", "Door" }, table.dgvRecorder.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                    Assert.Equal(readings.Select(r => r.IsDoorOpenDescription), table.dgvRecorder.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["IsDoorOpenDescription"].FormattedValue));

                    // Answers the modal windows the export opens: the save dialog gets the path,
                    // the message box is read and closed.
                    timer.Tick += delegate
                    {
                        // ToList copies the modal forms first, since closing one changes
                        // Application.OpenForms during the loop.
                        foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            Button save = All(modal).OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                            // ticks counts save attempts only, because of the short-circuit. From
                            // the hundredth on, the dialog is treated like any other window and
                            // cancelled, so a save dialog that stays open cannot loop forever.
                            if (save != null && ++ticks < 100)
                            {
                                All(modal).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                                save.PerformClick();
                            }
                            else
                            {
                                // A message is the text of all the window's controls joined by |,
                                // which the final Assert.Contains searches.
                                messages.Add(string.Join("|", All(modal).Select(c => c.Text)));
                                modal.DialogResult = DialogResult.Cancel;
                            }
                        }
                    };
                    timer.Start();
                    // The TXT button sits in the ribbon container the main window merges; it is clicked here directly.
                    object txt = typeof(ThermostaticDataTable).GetField("btnExportToTXT", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
                    txt.GetType().GetMethod("RaiseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(txt, null);
                }
            });

            Assert.Contains("The data was saved successfully.", Assert.Single(messages));
            // The file is UTF-16. After the first four lines, each reading is one tab-separated
            // line with a fixed P1 in its second column.
            Assert.Equal(readings.Select(r => r.Date + "\tP1\t" + r.Temperature + "\t" + r.Humidity + "\t" + r.IsDoorOpenDescription),
                         File.ReadAllLines(path, Encoding.Unicode).Skip(4));
        }
    }
}
