/*
 * Asks the StockInfo web service for the stock rows that match the first argument, or an empty
 * condition, and prints each company with its value.
 */
namespace StockTickerClient {
    using System;
    using System.Data;

    class Program {
        static void Main(string[] args) {
            DataSet ds = new localhost.StockInfo().GetStockInfo(args.Length > 0 ? args[0] : "");
            foreach (DataRow row in ds.Tables["Stocks"].Rows) {
                Console.WriteLine(row["CompanyName"] + " " + row["Value"]);
            }
        }
    }
}
