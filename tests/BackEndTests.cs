/*
 * Tests the stock back end against the Stocks database. Each test first resets StockTable through
 * Store, then drives one consumer: the StockTableModifierRC program run under mono, or the
 * StockInfo web service proxy, called directly or through its Begin/End pair. Rows are compared as
 * sorted "CompanyName Value" strings, so the order they come back in does not matter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using MySqlConnector;
using StockTickerClient.localhost;
using Xunit;

// One class, so that its tests, which share StockTable, never run side by side.
public class BackEndTests
{
    private static MySqlConnection Database()
    {
        var settings = new MySqlConnectionStringBuilder
        {
            Server = Environment.GetEnvironmentVariable("OLEDB_DATA_SOURCE"),
            UserID = Environment.UserName,
            Database = "Stocks",
        };
        var con = new MySqlConnection(settings.ConnectionString);
        con.Open();
        return con;
    }

    // Leaves StockTable holding just the given rows.
    private static void Store(params (string CompanyName, int Value)[] rows)
    {
        using (var con = Database())
        {
            // Deleting first means each test starts with only its own rows, whatever earlier tests
            // left behind.
            new MySqlCommand("DELETE FROM StockTable", con).ExecuteNonQuery();
            foreach (var row in rows)
            {
                var insert = new MySqlCommand("INSERT INTO StockTable (CompanyName, Value) VALUES (@name, @value)", con);
                insert.Parameters.AddWithValue("@name", row.CompanyName);
                insert.Parameters.AddWithValue("@value", row.Value);
                insert.ExecuteNonQuery();
            }
        }
    }

    private static string[] Listed(DataSet ds) =>
        ds.Tables["Stocks"].Rows.Cast<DataRow>().Select(row => row["CompanyName"] + " " + row["Value"]).OrderBy(s => s).ToArray();

    [Fact]
    public void ModifierListsEveryRowAndAddsOneAtEachPass()
    {
        Store(("Acme", 5), ("Beta", 20));
        string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../StockTableModifierRC/bin/StockTableModifierRC.exe");
        // Output is redirected so that it can still be read after the process is killed.
        var run = Process.Start(new ProcessStartInfo("mono", program) { RedirectStandardOutput = true, UseShellExecute = false });
        // Four seconds must cover at least two passes to produce the output expected below.
        Thread.Sleep(4000);
        run.Kill();

        // There are two passes, and each lists every row and then "Open". Between the passes,
        // every value rises by one.
        Assert.Contains("Acme\n5\nBeta\n20\nOpen\nAcme\n6\nBeta\n21\nOpen\n", run.StandardOutput.ReadToEnd());
        var values = new List<int>();
        using (var con = Database())
        using (var reader = new MySqlCommand("SELECT Value FROM StockTable ORDER BY CompanyName", con).ExecuteReader())
            while (reader.Read())
                values.Add(reader.GetInt32(0));
        // Values above 6 and 21 show that another increment was stored after the second listing.
        Assert.True(values[0] > 6 && values[1] > 21, string.Join(" ", values));
    }

    [Fact]
    public void ServiceReturnsTheRowsThatMatchTheCondition()
    {
        Store(("Acme", 5), ("Beta", 30), ("O'Neil", 12));
        var service = new StockInfo();

        Assert.Equal(new[] { "Acme 5", "Beta 30", "O'Neil 12" }, Listed(service.GetStockInfo("")));
        Assert.Equal(new[] { "Beta 30" }, Listed(service.GetStockInfo("Value > 20")));
        // Even with a quote inside the quoted name, the condition must select only the O'Neil row.
        Assert.Equal(new[] { "O'Neil 12" }, Listed(service.GetStockInfo("CompanyName = 'O'Neil'")));
    }

    [Fact]
    public void AsynchronousPairReturnsTheRowsAndRaisesTheFaultAtItsEnd()
    {
        Store(("Acme", 5), ("Beta", 30));
        var service = new StockInfo();

        Assert.Equal(new[] { "Acme 5" }, Listed(service.EndGetStockInfo(service.BeginGetStockInfo("Value < 20", null, null))));
        IAsyncResult call = service.BeginGetStockInfo(null, null, null);
        // Begin accepts a null condition, and the SoapException carrying "Null Argument" surfaces
        // only at End.
        Assert.Contains("Null Argument", Assert.Throws<SoapException>(() => service.EndGetStockInfo(call)).Message);
    }
}
