using LannoNix;
using Xunit;

namespace LannoNix.Tests
{
    public class RulesTests
    {
        [Fact]
        public void KV_reads_codes_and_the_servers_number_strings()
        {
            Assert.Equal("005930", KV.Code("A005930"));
            // The "A" prefix and the "_AL" suffix are both stripped to the bare six digits.
            Assert.Equal("005930", KV.Code("005930_AL"));
            Assert.Equal("", KV.Code(null));
            Assert.Equal(562400L, KV.L("000000000562400"));
            Assert.Equal(-3663L, KV.L("-00000000003663"));
            Assert.Equal(71500, KV.I("+71500"));
            Assert.Equal(1234L, KV.L("1,234"));
            Assert.Equal(46.25, KV.D("46.25"));
            // Empty, non-numeric and null input all read as zero and do not throw.
            Assert.Equal(0L, KV.L(""));
            Assert.Equal(0, KV.I("abc"));
            Assert.Equal(0.0, KV.D(null));
        }

        [Fact]
        public void HogaPrice_takes_the_tick_size_at_each_step()
        {
            var hoga = new HogaPrice();
            // 1999 steps by 1 to 2000, then by 5 to 2005. The step size follows each intermediate
            // price.
            Assert.Equal(2005L, hoga.getHogaPrice(1999, 2, "005930"));
            Assert.Equal(1999L, hoga.getHogaPrice(2005, -2, "005930"));
            Assert.Equal(401000L, hoga.getHogaPrice(400000, 2, "051910"));
            Assert.Equal(71500L, hoga.getHogaPrice(71500, 0, "005930"));
        }
    }
}
