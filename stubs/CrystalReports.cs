// Stand-in for Crystal Reports: writes the title and the table's rows into a PDF.
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { PortableDocFormat }
}

namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : System.Web.UI.Control
    {
        public object ReportSource { get; set; }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        DataTable table;
        Hashtable parameters = new Hashtable();

        /// <summary>
        /// Only checks that the file exists; unlike Crystal Reports, it loads no report layout from
        /// it.
        /// </summary>
        public void Load(string path) { if (!File.Exists(path)) throw new FileNotFoundException(path); }

        public void SetDataSource(DataSet dataSet) { table = dataSet.Tables[0]; }

        public void Close() { table = null; }

        public void SetParameterValue(string name, object value) { parameters[name] = value; }

        /// <summary>
        /// Ignores the format and any layout, writing only the StockCountName parameter and
        /// pipe-joined columns and rows as text.
        /// </summary>
        public void ExportToHttpResponse(Shared.ExportFormatType format, HttpResponse response, bool openInline, string name)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (object line in new[] { parameters["StockCountName"], string.Join("|", table.Columns.Cast<DataColumn>()) }
                .Concat(table.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray))))
            {
                if (y < 30)
                {
                    page = builder.AddPage(PageSize.A4, false);
                    y = page.PageSize.Height - 30;
                }
                page.AddText(line.ToString(), 6, new PdfPoint(20, y), font);
                y -= 10;
            }
            response.ContentType = "application/pdf";
            response.AddHeader("Content-Disposition", (openInline ? "inline" : "attachment") + "; filename=" + name + ".pdf");
            response.BinaryWrite(builder.Build());
            response.End();
        }
    }
}
