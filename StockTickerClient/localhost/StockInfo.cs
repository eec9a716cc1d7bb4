/*
 * Calls the remote SOAP operation GetStockInfo over HTTP and returns its reply as a DataSet,
 * either blocking or as a Begin/End asynchronous pair.
 */
namespace StockTickerClient.localhost {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    [WebServiceBindingAttribute(Name="StockInfoSoap", Namespace="http://tempuri.org/")]
    public class StockInfo : SoapHttpClientProtocol {
        [DebuggerStepThrough]
        public StockInfo() {
            // Sets the default endpoint; callers can assign Url afterward to reach another server
            // before calling.
            base.Url = "http://localhost/StockTicker/Service1.asmx";
        }

        [SoapDocumentMethodAttribute("http://tempuri.org/GetStockInfo", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [DebuggerStepThrough]
        public System.Data.DataSet GetStockInfo(string condition) {
            // Invoke sends the condition as the single wrapped literal parameter; element 0 of the
            // reply is the operation's return value.
            object[] results = this.Invoke("GetStockInfo", new object[] {
                        condition});
            return ((System.Data.DataSet)(results[0]));
        }

        [DebuggerStepThrough]
        public System.IAsyncResult BeginGetStockInfo(string condition, System.AsyncCallback callback, object asyncState) {
            // Starts the same call without blocking; the returned IAsyncResult must be passed to
            // EndGetStockInfo.
            return this.BeginInvoke("GetStockInfo", new object[] {
                        condition}, callback, asyncState);
        }

        [DebuggerStepThrough]
        public System.Data.DataSet EndGetStockInfo(System.IAsyncResult asyncResult) {
            // Waits for the call begun by BeginGetStockInfo and yields the same result array that
            // Invoke would.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
