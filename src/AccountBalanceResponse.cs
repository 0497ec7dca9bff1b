using System.Collections.Generic;

namespace LannoNix
{
    /// <summary>
    /// kt00018 계좌평가잔고내역 응답. Numbers are the server's strings; read them with KV.
    /// </summary>
    public class AccountBalanceResponse
    {
        public string tot_pur_amt { get; set; }
        public string tot_evlt_amt { get; set; }
        public string tot_evlt_pl { get; set; }
        public string tot_prft_rt { get; set; }
        public string prsm_dpst_aset_amt { get; set; }
        public List<AccountHoldingItem> acnt_evlt_remn_indv_tot { get; set; }
    }
}
