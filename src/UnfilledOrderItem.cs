namespace LannoNix
{
    /// <summary>
    /// One open order of ka10075 (oso).
    /// </summary>
    public class UnfilledOrderItem
    {
        /// <summary>
        /// Quantities and prices are held as strings, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        public string ord_no { get; set; }
        public string stk_cd { get; set; }
        public string stk_nm { get; set; }
        public string ord_qty { get; set; }
        public string ord_pric { get; set; }
        public string oso_qty { get; set; }
        public string io_tp_nm { get; set; }
        public string tm { get; set; }
        public string cur_prc { get; set; }
    }
}
