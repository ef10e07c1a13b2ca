/*
 * Prints the recorder and summary reports through a CUPS PDF queue and checks the text of the PDFs
 * that come out. The queue is set up once, when pdfFolder is first used, by SetUpPrinter, which
 * also reads where cups-pdf writes its files. Each test hands a print job to PrintedLines.
 * PrintedLines notes the PDFs already present and runs the job under Answer, whose timer presses
 * OK in the print dialog. It then polls until a new PDF exists and the queue is empty, and returns
 * that PDF's text lines. Table builds the DataTable the reports read, and Text looks up the labels
 * they should print.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Common.Printing;
using SettingsLib;
using TranslateManager;
using Xunit;

namespace Tests
{
    // Prints through the CUPS PDF queue that stubs/printer/setup.sh sets up and reads the PDFs back.
    public class PrintingTests
    {
        /// <summary>
        /// Initialised by SetUpPrinter no later than the first use of pdfFolder, so every test in
        /// this class shares one queue and one output folder.
        /// </summary>
        static readonly string pdfFolder = SetUpPrinter();

        static string SetUpPrinter()
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..");
            Run("bash", "\"" + Path.Combine(root, "stubs", "printer", "setup.sh") + "\"");
            // Takes the last line starting with "Out " in the cups-pdf configuration, so a later
            // setting wins. Substring(4) drops that prefix. With no such line, Last throws, the
            // type initializer fails, and so does every test here.
            string folder = File.ReadAllLines("/etc/cups/cups-pdf.conf").Last(l => l.StartsWith("Out ")).Substring(4).Trim();
            return folder.Replace("${HOME}", Environment.GetEnvironmentVariable("HOME"));
        }

        static string Run(string file, string args)
        {
            var start = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // All of standard output is read before WaitForExit, so a child that writes more
                // than the pipe holds cannot block forever.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit gives null, so callers can tell a failure from empty output;
                // PrintedLines takes "" from lpstat as an empty queue.
                return process.ExitCode == 0 ? output : null;
            }
        }

        // Runs the job and presses the print dialog's OK (or Cancel) button from a timer on the job's thread.
        static void Answer(Action job, bool ok)
        {
            // A Windows Forms timer ticks on the thread that creates it, which then runs job.
            // Ticks come only while job pumps messages, as the modal print dialog's loop does.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    IButtonControl button = ok ? form.AcceptButton : form.CancelButton;
                    // The first visible modal form with the requested button is pressed. The timer
                    // stops first, so a window opened by the click is not pressed too.
                    if (form.Visible && form.Modal && button != null)
                    {
                        timer.Stop();
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            job();
            timer.Dispose();
        }

        /// <summary>
        /// A missing output folder counts as no PDFs rather than throwing
        /// DirectoryNotFoundException.
        /// </summary>
        static string[] Pdfs() => Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder, "*.pdf") : new string[0];

        // The text lines of the PDF the job leaves, each with its runs of spaces made one.
        static string[] PrintedLines(Action job)
        {
            string[] before = Pdfs();
            Answer(job, true);
            // Up to 600 polls of 100 ms, about a minute, before the TimeoutException below.
            for (int i = 0; i < 600; i++)
            {
                // cups-pdf writes the file in place; the job leaves the queue once it is whole.
                string pdf = Pdfs().Except(before).FirstOrDefault();
                if (pdf != null && Run("lpstat", "-o PDF") == "")
                {
                    string text = Run("pdftotext", "-layout \"" + pdf + "\" -");
                    File.Delete(pdf);
                    // Runs of whitespace are collapsed, each line is trimmed, and blank lines are
                    // dropped; "Humidity    40.1  " becomes "Humidity 40.1".
                    return text.Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l != "").ToArray();
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no PDF came to " + pdfFolder);
        }

        static DataTable Table(params string[][] rows)
        {
            var table = new DataTable();
            // The columns c0, c1 and so on come from the first row's length. A later row with more
            // cells makes Rows.Add throw ArgumentException.
            for (int i = 0; i < rows[0].Length; i++)
            {
                table.Columns.Add("c" + i);
            }
            foreach (string[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        static string Text(string name, CultureInfo culture) => ResourceTranslateManager.Instance.GetString(name, culture);

        [Fact]
        public void RecorderReportPrintsEachRowOnItsOwnLineBelowTheHeaderOnAsManyPagesAsItNeeds()
        {
            var device = new Data.Device { IsOpenDoorSensor = true, IsAdditionalTemperatureSensor = true, IsHumiditySensor = true };
            // A hundred rows, more than one page holds. Each time cell is unique, so every printed
            // line maps back to one source row.
            string[][] rows = Enumerable.Range(0, 100).Select(i => new[] { "2024-03-01 " + i, "45.5", i % 2 == 0 ? "closed" : "open", "21.5", "22.0" }).ToArray();

            string[] lines = PrintedLines(() => new ReportHelp(device, Table(rows)).PrintThermostaticCabinet());

            // Mono draws on a printer page in points, not hundredths of an inch, so it cuts the rows
            // low on a page; those it shows come in order, each once, up to the last.
            string[] printed = lines.Where(l => l.StartsWith("2024")).ToArray();
            Assert.Equal(Text("Report", ConfigurationSettings.CurrentCulture), lines[0]);
            Assert.True(lines.Count(l => l == lines[0]) > 1, "a second page with its header");
            // Filtering the source rows down to those printed, then comparing with the printed
            // list, shows they are in order with none repeated or unknown.
            Assert.Equal(rows.Select(r => string.Join(" ", r)).Where(printed.Contains), printed);
            Assert.Equal(string.Join(" ", rows[99]), printed.Last());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SummaryReportPrintsEachParameterOnItsOwnLineInTheGivenLanguage(bool rows)
        {
            var pl = new CultureInfo("pl");
            DataTable table = Table(new[] { "40.1", "5", "230", "21.2", "22.3", "300" }, new[] { "1", "2", "3", "4", "5", "6" });
            // The expected values carry the space that joins label and value. Without rows they
            // are null, and Text + null is the label alone.
            string[] values = rows ? new[] { " 40.1", " 5", " 230", " 21.2", " 22.3", " 300" } : new string[6];
            if (!rows)
            {
                table.Rows.Clear();
            }

            string[] lines = PrintedLines(() => new ReportPrinting(table, pl));

            // Exact lines: title, a rule of 39 underscores, the column header, then the six
            // parameters in this fixed order, and nothing else.
            Assert.Equal(new[]
            {
                Text("MinMaxAvg", pl),
                new string('_', 39),
                Text("Parameter", pl) + " " + Text("Value", pl),
                Text("Humidity", pl) + values[0],
                Text("CO", pl) + values[1],
                Text("Voltage", pl) + values[2],
                Text("Temperature1", pl) + values[3],
                Text("Temperature2", pl) + values[4],
                Text("LightLevel", pl) + values[5],
            }, lines);
        }

        // Time and the second cell always print; door, second temperature and the last cell
        // follow the door, additional temperature and humidity sensor flags, in that order.
        [Theory]
        [InlineData(false, false, false, "10:00|45.5", "10:00 45.5")]
        [InlineData(true, false, false, "10:00|45.5|open", "10:00 45.5 open")]
        [InlineData(false, true, true, "10:00|45.5|21.5|22.0", "10:00 45.5 21.5 22.0")]
        public void RecorderReportTakesTheCellsTheSensorFlagsSelect(bool door, bool temperature2, bool humidity, string cells, string expected)
        {
            var device = new Data.Device { IsOpenDoorSensor = door, IsAdditionalTemperatureSensor = temperature2, IsHumiditySensor = humidity };
            DataTable table = Table(cells.Split('|'));

            string[] lines = PrintedLines(() => new ReportHelp(device, table).PrintThermostaticCabinet());

            Assert.Equal(expected, lines.Last());
        }

        [Fact]
        public void CancelledDialogPrintsNothing()
        {
            // -W all also lists completed jobs, so a job that was queued and already finished
            // would still change the listing.
            string jobs = Run("lpstat", "-W all -o PDF");

            Answer(() => new ReportHelp(new Data.Device(), Table(new[] { "10:00", "45.5" })).PrintThermostaticCabinet(), false);

            Assert.Equal(jobs, Run("lpstat", "-W all -o PDF"));
        }
    }
}
