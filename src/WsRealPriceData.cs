using System;

namespace LannoNix
{
    /// <summary>
    /// One real-time price tick (0B) of a stock.
    /// </summary>
    public class WsRealPriceData : EventArgs
    {
        public string StockCode { get; set; }
        public long 현재가 { get; set; }
        public long 전일대비 { get; set; }
        public double 등락율 { get; set; }
        public long 거래량 { get; set; }
        public long 거래대금 { get; set; }
        public long 시가 { get; set; }
        public long 고가 { get; set; }
        public long 저가 { get; set; }
    }
}
