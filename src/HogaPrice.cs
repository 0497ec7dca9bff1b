namespace LannoNix
{
    /// <summary>
    /// Moves a price by whole ticks of the KRX tick table.
    /// </summary>
    public class HogaPrice
    {
        /// <summary>
        /// The price moved by ticks steps (negative: down), taking the tick size at each step:
        /// 1,999 up two ticks is 2,000 then 2,005; 2,005 down two ticks is 2,000 then 1,999.
        /// </summary>
        public long getHogaPrice(long price, int ticks, string stockCode)
        {
            for (int i = 0; i < ticks; i++) price += tickSize(price);
            for (int i = 0; i > ticks; i--) price -= tickSize(price - 1);
            return price;
        }

        private static long tickSize(long price)
        {
            if (price < 2000) return 1;
            if (price < 5000) return 5;
            if (price < 20000) return 10;
            if (price < 50000) return 50;
            if (price < 200000) return 100;
            if (price < 500000) return 500;
            return 1000;
        }
    }
}
