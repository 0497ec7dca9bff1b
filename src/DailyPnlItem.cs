namespace LannoNix
{
    /// <summary>
    /// One realized line of ka10077 (tdy_rlzt_pl_dtl).
    /// </summary>
    public class DailyPnlItem
    {
        /// <summary>
        /// Values stay strings as received, including profit rate and quantities; parse before
        /// comparing.
        /// </summary>
        public string stk_nm { get; set; }
        public string cntr_qty { get; set; }
        public string buy_uv { get; set; }
        public string cntr_pric { get; set; }
        public string tdy_sel_pl { get; set; }
        public string pl_rt { get; set; }
        public string stk_cd { get; set; }
    }
}
