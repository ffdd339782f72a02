/*
 * Builds a pivot of the current month's stock counts: one row per material, with columns Day1 up
 * to the month's last day, each holding that day's summed quantity or NULL where nothing was
 * counted. Shops are filtered by an inclusive ID range, and an empty countType matches every count
 * type.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace InventoryStockCount
{
    public class StockCountReportData
    {
        public DataSet GetDataSetReport(POSMySQL.POSControl.CDBUtil dbUtil, MySqlConnection conn, int shopIdFrom, int shopIdTo, string countType)
        {
            // Read once so the day columns and the month filter describe the same month, even if
            // the call runs across midnight.
            DateTime now = DateTime.Now;
            string days = "";
            for (int day = 1; day <= DateTime.DaysInMonth(now.Year, now.Month); day++)
            {
                days += ", SUM(IF(DAY(CountDate) = " + day + ", Quantity, NULL)) AS Day" + day;
            }
            MySqlCommand cmd = new MySqlCommand("SELECT MaterialCode, MaterialName" + days + " FROM stockcount"
                + " WHERE ShopID BETWEEN @shopIdFrom AND @shopIdTo AND (@countType = '' OR CountType = @countType)"
                + " AND DATE_FORMAT(CountDate, '%Y%m') = @month GROUP BY MaterialCode, MaterialName", conn);
            cmd.Parameters.AddWithValue("@shopIdFrom", shopIdFrom);
            cmd.Parameters.AddWithValue("@shopIdTo", shopIdTo);
            cmd.Parameters.AddWithValue("@countType", countType);
            cmd.Parameters.AddWithValue("@month", now.ToString("yyyyMM"));
            DataSet ds = new DataSet();
            new MySqlDataAdapter(cmd).Fill(ds);
            return ds;
        }
    }
}
