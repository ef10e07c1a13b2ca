/*
 * Prints a one-page summary of six sensor values from a DataTable. Constructing ReportPrinting
 * stores the table and culture and at once runs Print, which shows the print dialog and, on OK,
 * prints through printDocument_PrintPage. That handler reads the stored fields and draws
 * translated labels with the values at fixed line offsets.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Globalization;
using TranslateManager;

namespace Common.Printing
{
    public class ReportPrinting
    {
        DataTable reportDT;
        CultureInfo culture;

        /// <summary>
        /// Opens the print dialog immediately from the constructor.
        /// </summary>
        public ReportPrinting(DataTable reportDT, CultureInfo culture)
        {
            // Both fields are set before Print is called, because the page handler reads them
            // while printing.
            this.culture = culture;
            this.reportDT = reportDT;
            Print();
        }

        private void Print()
        {

            System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();

            PrintDialog printDlg = new PrintDialog();
            printDlg.Document = printDocument;


            PrintPreviewDialog pdlg = new PrintPreviewDialog();
            pdlg.Document = printDocument;

            // PrintPage is raised during the Print call, so the handler must be attached before
            // it.
            printDocument.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);

            // On Cancel nothing is printed, but the dialogs and document are still disposed below.
            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                printDocument.Print();
            }

            pdlg.Dispose();
            printDlg.Dispose();
            printDocument.Dispose();
        }

        /// <summary>
        /// Only the first row is used; its first six cells must be humidity, CO, voltage,
        /// temperature 1, temperature 2 and light level, in that order. A table without rows
        /// prints the names with empty values.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Font drawFont = new Font("Courier New", 10);
            // At least six columns are needed, since cells[0] to cells[5] are read; a narrower
            // table throws IndexOutOfRangeException.
            object[] cells = (reportDT.Rows.Count > 0 ? reportDT.Rows[0] : reportDT.NewRow()).ItemArray;


            // Text is placed on fixed rows at 10 + k·line. The title starts with "\n", so it sits
            // on row 1, the rule on row 2, the header on row 3 and the values on rows 4 to 9.
            float line = drawFont.GetHeight(g);
            g.DrawString("\n" + ResourceTranslateManager.Instance.GetString("MinMaxAvg", culture), drawFont, Brushes.Black, 10, 10);
            g.DrawString("_______________________________________", drawFont, Brushes.Black, 10, 10 + 2 * line);

            g.DrawString(ResourceTranslateManager.Instance.GetString("Parameter", culture) + "               " + ResourceTranslateManager.Instance.GetString("Value", culture), drawFont, Brushes.Black, 10, 10 + 3 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("Humidity", culture) + "                " + cells[0].ToString(), drawFont, Brushes.Black, 10, 10 + 4 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("CO", culture) + "                      " + cells[1].ToString(), drawFont, Brushes.Black, 10, 10 + 5 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("Voltage", culture) + "                  " + cells[2].ToString(), drawFont, Brushes.Black, 10, 10 + 6 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("Temperature1", culture) + "          " + cells[3].ToString(), drawFont, Brushes.Black, 10, 10 + 7 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("Temperature2", culture) + "          " + cells[4].ToString(), drawFont, Brushes.Black, 10, 10 + 8 * line);
            g.DrawString(ResourceTranslateManager.Instance.GetString("LightLevel", culture) + "              " + cells[5].ToString(), drawFont, Brushes.Black, 10, 10 + 9 * line);

            // HasMorePages is never set, so exactly one page is printed.
            drawFont.Dispose();

        }



    }
}
