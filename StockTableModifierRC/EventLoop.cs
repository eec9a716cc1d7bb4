using System;

using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Threading;

namespace StockTableModifierRC
{
    class EventLoop
    {
        private static string src ="Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=True;Initial Catalog=Stocks;Data Source=dbhost.example\\NETSDK;Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID=dbhost.example;Use Encryption for Data=False;Tag with column collation when possible=False";
        private static string cmd = "SELECT * FROM StockTable";

        /// <summary>
        /// One connection is opened in Main and shared by the adapter and UpdateAll, so UpdateAll
        /// must run only after Main has opened it.
        /// </summary>
        private static OleDbConnection con;

        private static void UpdateAll()
        {
            Console.WriteLine(con.State);

            // A Value of 10 read on one pass prints as 11 on the next.
            using (OleDbCommand command = new OleDbCommand("UPDATE StockTable SET Value=Value+1", con))
                command.ExecuteNonQuery();
        }

        [STAThread]
        static void Main(string[] args)
        {
            con = new OleDbConnection(src);
            con.Open();

            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd,con);

            DataSet ds = new DataSet();

            // Each pass reads and prints every row, adds one to each Value, then waits a second;
            // the loop has no exit.
            while (true)
            {
                // Empties the DataSet so each pass prints only the latest query result.
                ds.Clear();
                adapter.Fill(ds, "Stocks");

                foreach (DataRow row in ds.Tables["Stocks"].Rows)
                {
                    Console.WriteLine(row["CompanyName"]);
                    Console.WriteLine(row["Value"]);
                }


                UpdateAll();

                Thread.Sleep(1000);
            }
        }
    }
}
