using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LannoNix.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests can share the
    /// window, the stub server and static state.
    /// </summary>
    [Collection("window")]
    public class AutoTradingTests : Ui
    {
        public AutoTradingTests(StubFixture stub) : base(stub) { }

        /// <summary>
        /// Each row of the auto grid is one buy that the auto trading logged, so the row count is
        /// the number of buys.
        /// </summary>
        private int Logged => Grid("autoDataGridView").RowCount;

        private bool Holds(string code) => Row("stockDataGridView", "잔고_종목코드", code) != null;

        /// <summary>
        /// Trading must be on and auto-reconnect enabled before any test relies on either.
        /// </summary>
        private void Start(string condition)
        {
            Select("optionBuyComboBox", "03");
            Select("buyConditionComboBox", condition);
            Get<Button>("startTradingButton").PerformClick();
            Assert.True(Get<bool>("isTrading"));
            Assert.True(Api.AutoReconnectEnabled);
        }

        [Fact]
        public void Condition_hits_buy_each_stock_once()
        {
            Login("auto-appkey", "auto-secret");
            Start("1^");
            Assert.Equal("3,000,000", Text("onceAmountLabel"));

            WaitFor(() => Holds("900100") && Holds("900110"), "the first buys in the holdings");
            Stub.Post("/stub/price", "{\"stk_cd\":\"900120\",\"price\":12000}");
            WaitFor(() => Holds("900120"), "the buy of the stock that came in");
            // This pause gives time for any second buy of a stock that was already held to arrive,
            // so a count of 3 means each stock was bought once.
            Pump(1000);

            Assert.Equal(3, Logged);
            Assert.Equal("300", Row("stockDataGridView", "잔고_종목코드", "900100").Cells["잔고_보유수량"].Value);
            // 250 = 3,000,000 ÷ 12,000, the once amount divided by the price posted above.
            Assert.Equal("250", Row("stockDataGridView", "잔고_종목코드", "900120").Cells["잔고_보유수량"].Value);
        }

        [Fact]
        public void Stop_sends_no_more_buys()
        {
            Login("stop-appkey", "stop-secret");
            Start("2^");
            WaitFor(() => Holds("900200"), "the first buy");

            // Stopping must also turn off auto-reconnect, which the next assert checks.
            Get<Button>("stopTradingButton").PerformClick();
            Assert.False(Get<bool>("isTrading"));
            Assert.False(Api.AutoReconnectEnabled);
            // This price move would be a condition hit, so a buy could follow only if stop had not
            // taken effect.
            Stub.Post("/stub/price", "{\"stk_cd\":\"900210\",\"price\":15000}");
            Pump(2000);

            Assert.Equal(1, Logged);
            // Querying the account again reads the holdings from the stub, which shows that no
            // order reached it, not only that the grid stayed empty.
            Get<Button>("requestAccountButton").PerformClick();
            Pump(1000);
            Assert.False(Holds("900210"));
        }

        [Fact]
        public void Start_without_a_condition_warns()
        {
            string text = AnswerMessageBox(() => Get<Button>("startTradingButton").PerformClick());

            Assert.Contains("조건식을 선택", text);
            Assert.False(Get<bool>("isTrading"));
        }

        [Fact]
        public void At_the_maximum_count_no_buy_is_sent()
        {
            Login("max-appkey", "max-secret");
            // The account already holds 2 stocks, as the label below shows, so the limit of 2 is
            // already reached.
            Get<NumericUpDown>("maxBuyCountNumericUpDown").Value = 2;
            Start("3^");

            // Waiting for a hit first means that zero logged buys comes from the limit, not from a
            // hit that never arrived.
            WaitFor(() => Api.Rest.LastRawJson.Contains("lastPrice"), "a condition hit");
            Pump(1500);
            Assert.Equal(0, Logged);
            Assert.Equal("2", Text("totalStockCountLabel"));
        }

        [Fact]
        public void Dropped_connection_reconnects_only_while_trading_and_in_hours()
        {
            Login("drop-appkey", "drop-secret");
            Stub.Post("/stub/drop", "{}");
            // Not trading yet, so the drop must not be followed by a reconnect.
            Pump(5000);
            Assert.False(Api.Ws.IsConnected);
            Assert.DoesNotContain("자동 재연결", Text("messagTextBox"));

            Login("drop-appkey", "drop-secret");
            // Counting two success lines tells the second login apart from the first.
            WaitFor(() => Text("messagTextBox").Split('\n').Count(l => l.Contains("키움 로그인 성공")) == 2, "the second login");
            Pump(1000);
            Start("4^");
            int hour = DateTime.Now.Hour;
            Stub.Post("/stub/drop", "{}");
            // The expected outcome depends on the local hour, so each branch checks one side of
            // the 7 to 20 window.
            if (hour >= 7 && hour < 20)
            {
                WaitFor(() => Text("messagTextBox").Contains("자동 재연결 성공"), "the reconnect");
                WaitFor(() => Text("messagTextBox").Contains("구독 복구 완료"), "the resubscription");
                Assert.True(Api.Ws.IsLoggedIn);
            }
            else
            {
                // The adapter's notice box runs on a thread of its own: this thread waits without
                // pumping until it has closed it, as Mono's X11 driver can't paint from both at once.
                Form box = null;
                var until = DateTime.Now.AddSeconds(20);
                while (box == null && DateTime.Now < until)
                {
                    Thread.Sleep(50);
                    try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Modal); }
                    catch (InvalidOperationException) { }
                }
                Assert.NotNull(box);
                // The box belongs to another thread, so it is closed through BeginInvoke on that
                // thread.
                box.BeginInvoke(new Action(box.Close));
                while (Application.OpenForms.Cast<Form>().Contains(box)) Thread.Sleep(50);
                WaitFor(() => Text("messagTextBox").Contains("자동 재연결 안 함"), "the out-of-hours notice");
                Assert.False(Api.Ws.IsConnected);
            }
        }
    }
}
