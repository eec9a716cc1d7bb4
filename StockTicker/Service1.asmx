<%@ WebService Language="C#" Class="StockTicker.StockInfo" %>
