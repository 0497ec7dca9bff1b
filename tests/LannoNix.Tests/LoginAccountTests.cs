using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace LannoNix.Tests
{
    [Collection("window")]
    public class LoginAccountTests : Ui
    {
        public LoginAccountTests(StubFixture stub) : base(stub) { }

        [Fact]
        public void Login_fills_the_account_and_the_conditions_and_queries_the_account()
        {
            Login("demo-appkey", "demo-secret");

            Assert.True(Common.isLogin);
            Assert.Equal("5010000001", Text("accountComboBox"));
            // The items are "seq^name", which is why the trading tests pick conditions by "1^" and
            // so on.
            Assert.Equal(new[] { "1^저가돌파", "2^거래량급증", "3^우량주", "4^빈조건" }, Get<ComboBox>("buyConditionComboBox").Items.Cast<string>());

            WaitFor(() => Grid("outstandingDataGridView").RowCount == 1 && Grid("dayDataGridView").RowCount == 1, "open orders and realized lines");
            Assert.Equal("2", Text("totalStockCountLabel"));
            Assert.Equal("1.03", Text("amountLabel5"));
            Assert.Equal("1,465,000", Text("amountLabel2"));
            var profit = Row("stockDataGridView", "잔고_종목코드", "005930");
            Assert.Equal("65,000", profit.Cells["잔고_평가손익"].Value);
            // Red marks a gain here and blue a loss.
            Assert.Equal(Color.Red, profit.Cells["잔고_평가손익"].Style.ForeColor);
            Assert.Equal(Color.Blue, Row("stockDataGridView", "잔고_종목코드", "000660").Cells["잔고_수익률"].Style.ForeColor);
            Assert.NotNull(Row("outstandingDataGridView", "미체결_종목코드", "035720"));
            Assert.Equal("20,000", Row("dayDataGridView", "당일_종목코드", "035420").Cells["당일_당일매도손익"].Value);
            Assert.Equal("20,000", Text("amountLabel6"));
        }

        [Fact]
        public void Wrong_keys_show_the_code_and_the_message()
        {
            Get<TextBox>("appKeyTextBox").Text = "demo-appkey";
            Get<TextBox>("secretKeyTextBox").Text = "wrong";
            Get<Button>("loginButton").PerformClick();

            WaitFor(() => Text("messagTextBox").Contains("[로그인 실패][3]"), "the failure");
            Assert.Contains("자격 증명 오류", Text("messagTextBox"));
            Assert.Equal(0, Get<ComboBox>("accountComboBox").Items.Count);
        }

        [Fact]
        public void Account_query_while_logged_out_warns_and_sends_nothing()
        {
            // Common is static and shared, so the logged-out state is set directly instead of
            // relying on a fresh window.
            Common.isLogin = false;

            string text = AnswerMessageBox(() => Get<Button>("requestAccountButton").PerformClick());

            Assert.Contains("먼저 키움 로그인", text);
            Pump(300);
            // An empty LastRawJson shows that no REST request went out.
            Assert.Equal("", Api.Rest.LastRawJson);
            Assert.Equal(0, Grid("stockDataGridView").RowCount);
        }

        [Fact]
        public void Connection_icon_blinks_while_logged_in()
        {
            Login("demo-appkey", "demo-secret");
            var label = Get<ToolStripStatusLabel>("connectionStatusLabel");
            var first = label.Image;

            // Waiting for the image to change and then to return shows a blink, not a single
            // change.
            WaitFor(() => label.Image != first, "the icon to change");
            WaitFor(() => label.Image == first, "the icon to change back");
        }

        [Fact]
        public void Position_settings_are_saved_and_merged_into_the_next_windows_holdings()
        {
            Login("demo-appkey", "demo-secret");
            var grid = Grid("stockDataGridView");
            var row = Row("stockDataGridView", "잔고_종목코드", "005930");
            // The edited hold time is expected back as "-", so only the target rate is saved.
            row.Cells["잔고_목표수익율"].Value = "5.5";
            row.Cells["잔고_매도보류"].Value = "10:00:00";
            // Setting Value from code does not raise end-edit, so the handler is called directly
            // to save the row.
            Call(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(grid.Columns["잔고_목표수익율"].Index, row.Index));
            // Clearing the list means the order found below must have been loaded by the new
            // window from what was saved.
            Common.orderList.Clear();

            using (var next = new OtherWindow(Stub))
            {
                var saved = Common.orderList.Single(o => o.계좌 == "5010000001" && o.종목코드 == "005930");
                Assert.Equal("5.5", saved.목표수익율);
                Assert.Equal("-", saved.매도보류);
                next.Login("demo-appkey", "demo-secret");
                Assert.Equal("5.5", next.Row("stockDataGridView", "잔고_종목코드", "005930").Cells["잔고_목표수익율"].Value);
            }
        }

        /// <summary>
        /// Exposes the base class's Login and Row so the test can drive a second window.
        /// </summary>
        private class OtherWindow : Ui
        {
            public OtherWindow(StubFixture stub) : base(stub) { }
            public new void Login(string appKey, string secretKey) => base.Login(appKey, secretKey);
            public new DataGridViewRow Row(string grid, string column, string code) => base.Row(grid, column, code);
        }
    }

    [Collection("window")]
    public class AdapterTests
    {
        public AdapterTests(StubFixture stub) { }

        [Fact]
        public void Adapter_logs_in_and_loads_market_lists_and_names_without_a_window()
        {
            Task.Run(async () =>
            {
                var adapter = new KiwoomApiAdapter();
                var connected = new TaskCompletionSource<KiwoomEventConnectArgs>();
                adapter.OnEventConnect += (s, e) => connected.TrySetResult(e);
                await adapter.CommConnectAsync("demo-appkey", "demo-secret");
                Assert.Equal(0, (await connected.Task).ReturnCode);
                Assert.True(adapter.Ws.IsLoggedIn);

                var loaded = new TaskCompletionSource<KiwoomCodeListLoadedArgs>();
                adapter.OnCodeListLoaded += (s, e) => loaded.TrySetResult(e);
                adapter.GetCodeListByMarket("10");
                // The 10 second timeout makes a missing event fail the test instead of hanging it.
                Assert.Same(loaded.Task, await Task.WhenAny(loaded.Task, Task.Delay(10000)));
                Assert.Equal("KOSDAQ", loaded.Task.Result.Market);
                Assert.Contains(loaded.Task.Result.Items, i => i.Code == "900100" && i.Name == "코스닥알파");
                // The "A" prefix is dropped when the name is looked up.
                Assert.Equal("코스닥알파", adapter.GetMasterCodeName("A900100"));

                // Before an async lookup the code comes back as the name, and after it the name is
                // served from the sync call too.
                Assert.Equal("069500", adapter.GetMasterCodeName("069500"));
                Assert.Equal("KODEX 200", await adapter.GetMasterCodeNameAsync("069500"));
                Assert.Equal("KODEX 200", adapter.GetMasterCodeName("069500"));
                adapter.Ws.Disconnect();
            }).GetAwaiter().GetResult();
        }
    }
}
