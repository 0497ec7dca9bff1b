namespace LannoNix
{
    /// <summary>
    /// One holding of kt00018 (acnt_evlt_remn_indv_tot).
    /// </summary>
    public class AccountHoldingItem
    {
        /// <summary>
        /// Fields stay raw response strings, so prices and quantities need parsing before any
        /// arithmetic.
        /// </summary>
        public string stk_cd { get; set; }
        public string stk_nm { get; set; }
        public string evltv_prft { get; set; }
        public string pur_pric { get; set; }
        public string cur_prc { get; set; }
        public string rmnd_qty { get; set; }
        public string evlt_amt { get; set; }
        public string pur_amt { get; set; }
        public string sum_cmsn { get; set; }
        public string tax { get; set; }
    }
}
