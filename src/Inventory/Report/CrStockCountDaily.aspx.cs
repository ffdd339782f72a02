/*
 * Builds a monthly stock-count report as a PDF for the request's shop and count type and writes it
 * to the HTTP response. Page_Load reads the query parameters and opens a MySQL connection through
 * CDBUtil. It then loads the locale format for langId and fetches a DataSet with
 * StockCountReportData. Next it picks a Crystal Reports template by the number of days in the
 * current month and exports the result. Page_Unload closes the connection and the report document
 * that Page_Load left open.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using CrystalDecisions.Shared;

public partial class Inventory_Report_CrStockCountDaily : System.Web.UI.Page
{
    /// <summary>
    /// Set in Page_Load and released in Page_Unload, so these fields carry state between the two
    /// events of one request.
    /// </summary>
    POSMySQL.POSControl.CDBUtil dbUtil;
    MySql.Data.MySqlClient.MySqlConnection conn;
    InventoryStockCount.StockCountReportData stockCountReportData;
    CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument;
    private string reportFilePath;
    private string stockCountName;
    private string invName;

    POSMySQL.POSControl.FormatClass formatClass = new POSMySQL.POSControl.FormatClass();
    POSMySQL.POSControl.UtilityFunction posUtil = new POSMySQL.POSControl.UtilityFunction();
    System.Globalization.CultureInfo culture;

    protected void Page_Load(object sender, EventArgs e)
    {
        dbUtil = new POSMySQL.POSControl.CDBUtil();
        conn = new MySqlConnection();

        int shopId = 0;
        string countType = "";

        // A missing parameter gives null here, and null concatenates as an empty string in the
        // report title below.
        stockCountName = Request.Params["stockCountName"];
        invName = Request.Params["invName"];

        // Without shopId or countType the query runs with 0 and an empty string.
        if (Request.Params["shopId"] != null)
        {
            shopId = Convert.ToInt32(Request.Params["shopId"]);
        }
        if (Request.Params["countType"] != null)
        {
            countType = Request.Params["countType"];
        }
        try
        {
            conn = dbUtil.EstablishConnection();
        }
        catch
        {
            throw;
        }

        #region Locale
        // Convert.ToInt32 turns a missing langId (null) into 0 instead of throwing.
        int langId = Convert.ToInt32(Request.Params.Get("langId"));
        posUtil.FormatParam(ref formatClass, langId, conn);
        culture = new System.Globalization.CultureInfo(formatClass.CultureString);
        #endregion

        stockCountReportData = new InventoryStockCount.StockCountReportData();


        // The same shopId is passed for both shop arguments.
        DataSet ds = stockCountReportData.GetDataSetReport(dbUtil, conn, shopId, shopId, countType);

        reportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
       
       // DaysInMonth only returns 28 to 31, so one branch always sets the path; a leap-year
       // February gives 29 and loads CrStockCount29Day.rpt.
       if (System.DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) == 31)
        {
            this.reportFilePath = Server.MapPath("CrStockCount31Day.rpt");
          
        }
         else if (System.DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) == 30)
            {
                this.reportFilePath = Server.MapPath("CrStockCount30Day.rpt");          
            }
             else if (System.DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) == 29)
            {
                        this.reportFilePath = Server.MapPath("CrStockCount29Day.rpt");
                                      
            }
             else if (System.DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) == 28)
                {
                        this.reportFilePath = Server.MapPath("CrStockCount28Day.rpt");
                                       
                }

               reportDocument.Load(this.reportFilePath);
               reportDocument.SetDataSource(ds);
               // The month name follows the loaded culture, so the title reads as stockCountName,
               // a space, the localized month, a space, then invName.
               reportDocument.SetParameterValue("StockCountName", stockCountName + " " + DateTime.Now.ToString("MMMM", culture) + " " + invName);
               // The false argument sends the PDF inline rather than as an attachment, with
               // stockCountName as the file name.
               reportDocument.ExportToHttpResponse(ExportFormatType.PortableDocFormat, this.Response, false, stockCountName);
               CrystalReportViewer1.ReportSource = reportDocument;
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
        // The null-conditional covers a Page_Load that threw before the report document was
        // created.
        reportDocument?.Close();
    }
}
