using System;

namespace LannoNix
{
    /// <summary>
    /// Carries the first result of a condition search; strCodeList is ';'-separated.
    /// </summary>
    public class KiwoomReceiveTrConditionArgs : EventArgs
    {
        public string sScrNo { get; set; }
        public string strCodeList { get; set; }
        public string strConditionName { get; set; }
        public int nIndex { get; set; }
        public int nNext { get; set; }
    }
}
