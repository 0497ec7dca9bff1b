using System;

namespace LannoNix
{
    /// <summary>
    /// One order accept, fill or cancel notice (00); every field is the raw trimmed string.
    /// </summary>
    public class WsOrderNotifyData : EventArgs
    {
        public string Gubun { get; set; }
        public string AccNo { get; set; }
        public string StockCode { get; set; }
        public string OrderNo { get; set; }
        public string StockName { get; set; }
        public string BuySellType { get; set; }
        public string OrderStatus { get; set; }
        public string OrderQty { get; set; }
        public string RemainQty { get; set; }
        public string FillPrice { get; set; }
        public string FillQty { get; set; }
    }
}
