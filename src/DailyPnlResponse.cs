using System.Collections.Generic;

namespace LannoNix
{
    /// <summary>
    /// ka10077 당일실현손익상세요청 응답.
    /// </summary>
    public class DailyPnlResponse
    {
        public string tdy_rlzt_pl { get; set; }
        public List<DailyPnlItem> tdy_rlzt_pl_dtl { get; set; }
    }
}
