using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Common.Printing;

namespace PrintReports
{
    // Example: prints a recorder report of a few readings and a summary report, each through the
    // print dialog. With --confirm the dialog's OK button is pressed for you (for Xvfb).
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            bool confirm = Array.IndexOf(args, "--confirm") >= 0;

            var device = new Data.Device { IsOpenDoorSensor = true, IsAdditionalTemperatureSensor = true, IsHumiditySensor = true };
            var readings = new DataTable();
            foreach (string column in new[] { "Time", "Humidity", "Door", "Temperature2", "Temperature1" })
            {
                readings.Columns.Add(column);
            }
            readings.Rows.Add("2024-03-01 10:00", "45.5", "closed", "21.5", "22.0");
            readings.Rows.Add("2024-03-01 10:10", "46.0", "open", "21.8", "22.4");
            readings.Rows.Add("2024-03-01 10:20", "46.5", "closed", "22.1", "22.9");
            if (confirm) PressOk();
            new ReportHelp(device, readings).PrintThermostaticCabinet();

            var summary = new DataTable();
            for (int i = 0; i < 6; i++)
            {
                summary.Columns.Add("c" + i);
            }
            summary.Rows.Add("40.1 / 47.9 / 44.0", "5 / 9 / 7", "229 / 231 / 230", "21.2 / 23.0 / 22.1", "21.9 / 23.4 / 22.6", "300 / 320 / 310");
            if (confirm) PressOk();
            new ReportPrinting(summary, new CultureInfo("en"));
        }

        // Presses the OK button of the next dialog shown, from a timer on this thread.
        static void PressOk()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.AcceptButton != null)
                    {
                        timer.Dispose();
                        form.AcceptButton.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
