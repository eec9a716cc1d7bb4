using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;

namespace StockTicker
{
	// Provides stock information
	public class StockInfo : System.Web.Services.WebService
	{
		private OleDbConnection con;
		private string src="Provider=SQLOLEDB.1;Integrated Security=SSPI;Persist Security Info=True;Initial Catalog=Stocks;Data Source=dbhost.example\\NETSDK;Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID=dbhost.example;Use Encryption for Data=False;Tag with column collation when possible=False";
		private string cmd="SELECT * FROM StockTable";
		public StockInfo()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}
				 
		private void InitializeComponent() 
		{
			//Instantiate the OLEDb connection
			con=new OleDbConnection(src);
		}

		// Closes the database connection
		protected override void Dispose(bool disposing)
		{
			con.Close();
		}
		
		[WebMethod]
		public DataSet GetStockInfo(string condition) // Returns information about stocks
		{
		   string wc="";
		   if(condition == null)
			   throw new ArgumentException("Null Argument");
		   // One comparison of a column with a value, which the query takes as a parameter
		   Match m=Regex.Match(condition, @"^\s*(CompanyName|Value)\s*(<=|>=|<>|!=|=|<|>|LIKE)\s*'?(.*?)'?\s*$", RegexOptions.IgnoreCase);
		   if(!condition.Equals(""))
		   {
			   if(!m.Success)
				   throw new ArgumentException("Invalid Condition");
			   wc=" WHERE "+m.Groups[1].Value+" "+m.Groups[2].Value+" ?";
		   }
		   // Instantiate the adapter and the dataset to fill
		   OleDbDataAdapter da=new OleDbDataAdapter(cmd+wc, con);
		   if(m.Success)
			   da.SelectCommand.Parameters.AddWithValue("@value", m.Groups[3].Value.Replace("''", "'"));
		   DataSet ds=new DataSet();
		   da.Fill(ds, "Stocks");
		   return ds;
		}
	}
}
