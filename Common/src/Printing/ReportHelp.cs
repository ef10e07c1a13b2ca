/*
 * Prints a device's readings table as a monospaced text report. PrintThermostaticCabinet shows a
 * print dialog and, on OK, starts printing. PrintDocument then raises PrintPage once per page, and
 * printedRows carries the position between those calls. The device's sensor flags decide which
 * columns appear.
 */
using System.Data;
using System.Linq;
using Data.View;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SettingsLib;
using TranslateManager;

namespace Common.Printing
{
    public class ReportHelp
    {

        /// <summary>
        /// Its sensor flags decide which header labels and row cells are printed.
        /// </summary>
        IDevice device;
        /// <summary>
        /// Rows print in table order, and each row's cells must follow the column order the flags
        /// describe.
        /// </summary>
        DataTable dt;
        // Rows already printed on earlier pages of the current print.
        int printedRows;

        public ReportHelp(Data.View.IDevice device, DataTable dt)
        {
            this.device = device;
            this.dt = dt;
        }

        public void PrintThermostaticCabinet()
        {
            PrintDocument printDocument = new PrintDocument();

            PrintDialog printDlg = new PrintDialog();
            printDlg.Document = printDocument;


            PrintPreviewDialog pdlg = new PrintPreviewDialog();
            pdlg.Document = printDocument;

            printDocument.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);

            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                // Reset so each print starts at the first row instead of where a previous print
                // stopped.
                printedRows = 0;
                printDocument.Print();
            }

            pdlg.Dispose();
            printDlg.Dispose();
            printDocument.Dispose();
        }

        /// <summary>
        /// Column order follows the device flags: time, then humidity, door state, second
        /// temperature and first temperature; row cells are consumed with the same flags in the
        /// same order. Each page repeats the header; rows that do not fit go on the next page.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // The fixed-pitch font keeps the space-padded columns aligned. A new font is created
            // for each page and disposed at the end of the handler.
            Font drawFont = new Font("Courier New", 10);

            string text = ResourceTranslateManager.Instance.GetString("Report", ConfigurationSettings.CurrentCulture) + "\n";

            text = text + ResourceTranslateManager.Instance.GetString("Humidity", ConfigurationSettings.CurrentCulture) + "  ";

            if (device.IsOpenDoorSensor)
            {
                text = text + "   " + ResourceTranslateManager.Instance.GetString("State", ConfigurationSettings.CurrentCulture);
            }

            if (device.IsAdditionalTemperatureSensor)
            {
                text = text + "    " + ResourceTranslateManager.Instance.GetString("Temperature2", ConfigurationSettings.CurrentCulture) + "  ";
            }

            if (device.IsHumiditySensor)
            {
                text = text + "      " + ResourceTranslateManager.Instance.GetString("Temperature1", ConfigurationSettings.CurrentCulture);
            }

            text += "\n_______________________________________________\n";


            g.DrawString(text, drawFont, Brushes.Black, 10, 10);
            // The header is drawn at 10,10 on every page, so the first row goes just below the
            // header's measured height.
            float y = 10 + g.MeasureString(text, drawFont).Height;


            foreach (DataRow row in dt.Rows.Cast<DataRow>().Skip(printedRows))
            {
                // Stops before a line would pass the bottom margin: y 990 plus a line height of 16
                // exceeds a bottom of 1000, so that row starts the next page. Leaving HasMorePages
                // false ends the print.
                if (y + drawFont.GetHeight(g) > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                    break;
                }

                int index = 0;
                // index points at the next cell to read. The first cell is printed
                // unconditionally, and each shown column takes a later one.
                string rowText = row[index++].ToString() + "         ";

                if (row[index] != null)
                    rowText = rowText + row[index++].ToString();
                else
                    rowText = rowText + "      ";

                if (device.IsOpenDoorSensor)
                {
                    rowText = rowText + "      " + row[index++].ToString();
                }

                if (device.IsAdditionalTemperatureSensor)
                {
                    if (row[index] != null)
                        rowText = rowText + "   " + row[index++].ToString();
                    else
                        rowText = rowText + "     ";
                }

                if (device.IsHumiditySensor)
                {
                    if (row[index] != null)
                        rowText = rowText + "      " + row[index++].ToString();
                    else
                        rowText = rowText + "      ";
                }

                g.DrawString(rowText, drawFont, Brushes.Black, 10, y);
                y += drawFont.GetHeight(g);
                // Counted only after drawing, so the count matches the rows already on paper.
                printedRows++;
            }
            drawFont.Dispose();
        }





    }
}
