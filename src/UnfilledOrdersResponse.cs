using System.Collections.Generic;

namespace LannoNix
{
    /// <summary>
    /// ka10075 미체결요청 응답.
    /// </summary>
    public class UnfilledOrdersResponse
    {
        public List<UnfilledOrderItem> oso { get; set; }
    }
}
