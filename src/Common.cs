using System.Collections.Generic;

namespace LannoNix
{
    public static class Common
    {
        /// <summary>Set once the broker login has succeeded.</summary>
        public static bool isLogin = false;

        /// <summary>Saved per-position settings of every account.</summary>
        public static List<OrderModel> orderList = new List<OrderModel>();
    }
}
