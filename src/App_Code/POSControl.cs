/*
 * Opens MySQL connections from the "POS" connection string in web configuration and looks up a
 * language's culture name, keeping the default "en-US" when no row matches. FormatParam expects an
 * already open connection, such as the one EstablishConnection returns.
 */
using System.Web.Configuration;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(WebConfigurationManager.ConnectionStrings["POS"].ConnectionString);
            // Returned already open; closing it is left to the caller.
            conn.Open();
            return conn;
        }
    }

    public class FormatClass
    {
        public string CultureString = "en-US";
    }

    public class UtilityFunction
    {
        public void FormatParam(ref FormatClass formatClass, int langId, MySqlConnection conn)
        {
            MySqlCommand cmd = new MySqlCommand("SELECT CultureString FROM language WHERE LangID = @langId", conn);
            cmd.Parameters.AddWithValue("@langId", langId);
            formatClass.CultureString = (string)cmd.ExecuteScalar() ?? formatClass.CultureString;
        }
    }
}
