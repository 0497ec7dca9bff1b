/*
 * Event data for a real-time condition notification, with every field, including time and
 * buy/sell, held as a string.
 */
using System;

namespace LannoNix
{
    public class KiwoomReceiveRealConditionArgs : EventArgs
    {
		public string sTrCode { get; set; }
		public string strType { get; set; }
		public string strConditionIndex { get; set; }
		public string strConditionName { get; set; }
		public string Time { get; set; }
		public string BuySell { get; set; }
    }
}
