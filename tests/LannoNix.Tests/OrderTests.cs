using System.Windows.Forms;
using Xunit;

namespace LannoNix.Tests
{
    [Collection("window")]
    public class OrderTests : Ui
    {
        public OrderTests(StubFixture stub) : base(stub)
        {
            // xUnit builds a new instance for every test, so each test logs in again before it
            // runs.
            Login("sell-appkey", "sell-secret");
        }

        private DataGridViewRow Holding(string code) => Row("stockDataGridView", "잔고_종목코드", code);

        [Fact]
        public void Sell_all_at_market_leaves_the_holding_gone_and_a_realized_line()
        {
            // "03" is the market order type in the sell box, so the order fills at once instead of
            // resting.
            Select("optionSellComboBox", "03");
            ClickCell("stockDataGridView", Holding("035720"), "잔고_매도");

            // Both grids change only after the refresh that follows the fill, so one wait covers
            // both.
            WaitFor(() => Holding("035720") == null && Row("dayDataGridView", "당일_종목코드", "035720") != null, "the refresh after the fill");
            Assert.Contains("주문성공[", Text("messagTextBox"));
            var logged = Grid("autoDataGridView").Rows[0];
            Assert.Equal("전체매도", logged.Cells["자동_구분"].Value);
            Assert.Equal("20", logged.Cells["자동_수량"].Value);
            Assert.Equal("100,000", Row("dayDataGridView", "당일_종목코드", "035720").Cells["당일_당일매도손익"].Value);
        }

        [Fact]
        public void Half_sell_of_an_odd_quantity_sells_the_lower_half()
        {
            Select("optionSellComboBox", "03");
            ClickCell("stockDataGridView", Holding("005380"), "잔고_절반매도");

            // 7 held and 7 / 2 rounded down sells 3, leaving 4. The next assertion checks the sold
            // 3.
            WaitFor(() => "4".Equals(Holding("005380")?.Cells["잔고_보유수량"].Value), "the refresh after the fill");
            Assert.Equal("3", Grid("autoDataGridView").Rows[0].Cells["자동_수량"].Value);
        }

        [Fact]
        public void Limit_sell_above_the_price_rests_and_is_cancelled_from_the_grid()
        {
            Select("optionSellComboBox", "00");
            // Two ticks above. From 400,000 with the 500 step this is 401,000, the same as the
            // tick test, so the order rests open.
            Get<NumericUpDown>("sellHogaNumericUpDown").Value = 2;
            ClickCell("stockDataGridView", Holding("051910"), "잔고_매도");
            WaitFor(() => Text("messagTextBox").Contains("주문성공["), "the order");

            // Open orders reach the grid only after the account is requested again.
            Get<Button>("requestAccountButton").PerformClick();
            WaitFor(() => Row("outstandingDataGridView", "미체결_종목코드", "051910") != null, "the open order");
            var open = Row("outstandingDataGridView", "미체결_종목코드", "051910");
            Assert.Equal("401,000", open.Cells["미체결_주문가격"].Value);
            Assert.Equal("4", open.Cells["미체결_미체결수량"].Value);

            ClickCell("outstandingDataGridView", open, "미체결_주문취소");
            WaitFor(() => Text("messagTextBox").Contains("주문성공[0]"), "the cancel");
            Get<Button>("requestAccountButton").PerformClick();
            WaitFor(() => Row("outstandingDataGridView", "미체결_종목코드", "051910") == null, "the order to go");
            // A cancelled order leaves the holding quantity as it was.
            Assert.Equal("4", Holding("051910").Cells["잔고_보유수량"].Value);
        }

        [Fact]
        public void Sell_the_server_refuses_shows_its_code()
        {
            Select("optionSellComboBox", "03");
            ClickCell("stockDataGridView", Holding("068270"), "잔고_매도");

            WaitFor(() => Text("messagTextBox").Contains("주문실패 [RC4007]"), "the refusal");
        }

        [Fact]
        public void Price_change_shows_the_new_price_and_return_in_the_row()
        {
            // Lets the window finish its queued work before the stub pushes a price.
            Pump(500);
            Stub.Post("/stub/price", "{\"stk_cd\":\"000270\",\"price\":99000}");

            WaitFor(() => "99,000".Equals(Holding("000270").Cells["잔고_현재가"].Value), "the live price");
            // The return is recomputed from the pushed price, not only the price cell.
            Assert.Equal("9.78", Holding("000270").Cells["잔고_수익률"].Value);
        }
    }
}
