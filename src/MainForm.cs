/*
 * Runs a Windows Forms trading screen over a brokerage REST and WebSocket adapter: the user logs
 * in, picks an account and a search condition, and the form shows holdings, unfilled orders and
 * today's realized profit in grids. Real-time price and order notices arrive off the UI thread and
 * are marshalled onto it, where a notice with a fill triggers a full account refresh. While
 * trading, each entry hit of the chosen condition is priced, checked against holdings, the day's
 * buy count and a per-buy amount, and then bought. Per-holding settings live in the shared
 * Common.orderList, which each holdings refresh merges in and then rewrites to a JSON file; form
 * options go to a separate config file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LannoNix
{
    public partial class MainForm : Form
    {
        #region 필드
        // 키움 REST/WebSocket 어댑터. 생성 직후 SetUiControl(this)로 UI 스레드에 붙인다.
        private KiwoomApiAdapter openApi;
        /// <summary>
        /// Turns a current price plus a tick offset into a limit price for buyOrder and sellOrder.
        /// </summary>
        private HogaPrice hogaPrice = new HogaPrice();
        /// <summary>
        /// Fixed first argument of every order, condition and real-time registration call the form
        /// makes.
        /// </summary>
        private string DISPALY_NUM = "1000";
        /// <summary>
        /// Reset to the number of holdings on each account refresh and raised by one per accepted
        /// buy order; condition buys stop once it reaches the maximum buy count.
        /// </summary>
        private int DAY_BUY_COUNT = 0;
        /// <summary>
        /// True until the first holdings refresh finishes; that refresh shows "-" for both sell
        /// timers instead of starting them.
        /// </summary>
        private bool isAccountFirst = true;
        /// <summary>
        /// Gates automatic buying; set by the start and stop buttons and checked both before and
        /// after the price query in the condition handler.
        /// </summary>
        private bool isTrading = false;
        /// <summary>
        /// Codes bought through buyOrder; the condition handler skips any code found here.
        /// </summary>
        private List<ItemInfo> buyItemList = new List<ItemInfo>();
        private List<ItemInfo> buyWaterItemList = new List<ItemInfo>();
        private List<ItemInfo> buyFireItemList = new List<ItemInfo>();
        private List<ItemInfo> divideLossItemList = new List<ItemInfo>();

        /// <summary>
        /// Flipped on every blink tick to choose the bright or the dim dot.
        /// </summary>
        private bool _blinkPhase;
        // Nothing in this program connects that service, so it stays idle.
        private string _mangoState = "idle";
        /// <summary>
        /// Bright and dim pairs for the two status lights; the constructor shows both dim until
        /// login or a connection.
        /// </summary>
        private Bitmap _imgGreen = makeDot(Color.LimeGreen);
        private Bitmap _imgGreenDim = makeDot(Color.DarkOliveGreen);
        private Bitmap _imgBlue = makeDot(Color.DodgerBlue);
        private Bitmap _imgBlueDim = makeDot(Color.SlateGray);
        #endregion

        #region 생성자
        public MainForm()
        {
            InitializeComponent();

            // All handlers are wired here, before a login can be requested from the button, so no
            // connect result or event arrives unhandled.
            openApi = new KiwoomApiAdapter();
            openApi.SetUiControl(this);
            openApi.OnEventConnect += openApi_OnEventConnect;
            openApi.OnReceiveConditionVer += openApi_OnReceiveConditionVer;
            openApi.OnReceiveRealCondition += openApi_OnReceiveRealCondition;
            openApi.OnReceiveMsg += openApi_OnReceiveMsg;
            openApi.Ws.OnReceiveRealPrice += Ws_OnReceiveRealPrice;
            openApi.Ws.OnReceiveOrderNotify += Ws_OnReceiveOrderNotify;

            connectionStatusLabel.Image = _imgGreenDim;
            mangoStatusLabel.Image = _imgBlueDim;

            // Restores the option controls, then the saved per-holding settings in
            // Common.orderList that the first account refresh merges into its rows.
            loadConfig();
            loadOrder();
            blinkTimer.Start();
        }

        /// <summary>
        /// Fills a circle 10 pixels wide at offset 1 on a 12 by 12 bitmap, leaving a one-pixel
        /// margin; the graphics and brush are disposed, and the bitmap goes to the caller.
        /// </summary>
        private static Bitmap makeDot(Color color)
        {
            Bitmap bmp = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(color))
                g.FillEllipse(brush, 1, 1, 10, 10);
            return bmp;
        }
        #endregion

        #region 로그인
        private async void loginButton_Click(object sender, EventArgs e)
        {
            CommonFunction.WriteMessage(this.messagTextBox, "키움 로그인 요청");
            // Only starts the connection; success or failure is reported later through
            // openApi_OnEventConnect.
            await openApi.CommConnectAsync(appKeyTextBox.Text.Trim(), secretKeyTextBox.Text.Trim());
        }

        private void openApi_OnEventConnect(object sender, KiwoomEventConnectArgs e)
        {
            // Any non-zero return code is a failure: it is logged and the login flag stays unset,
            // so the account queries keep refusing.
            if (e.ReturnCode != 0)
            {
                CommonFunction.WriteMessage(this.messagTextBox, "[로그인 실패][" + e.ReturnCode + "] " + e.ReturnMsg);
                return;
            }
            Common.isLogin = true;
            CommonFunction.WriteMessage(this.messagTextBox, "키움 로그인 성공");

            accountComboBox.Items.Clear();
            // The account list is separated by ';'; blank entries are skipped, the rest are
            // trimmed, and the first account is selected when there is any.
            foreach (string acc in openApi.GetLoginInfo("ACCLIST").Split(';'))
                if (!string.IsNullOrEmpty(acc.Trim())) accountComboBox.Items.Add(acc.Trim());
            if (accountComboBox.Items.Count > 0) accountComboBox.SelectedIndex = 0;

            // Condition names come back later through openApi_OnReceiveConditionVer.
            openApi.GetConditionLoad();
        }

        private void openApi_OnReceiveConditionVer(object sender, KiwoomReceiveConditionVerArgs e)
        {
            buyConditionComboBox.Items.Clear();
            // The list is cleared first, so a result other than 1 leaves no condition to choose,
            // and trading cannot start.
            if (e.lRet != 1) return;
            // "seq^name;seq^name": each entry is shown as it is and split again on start.
            foreach (string cond in openApi.GetConditionNameList().Split(';'))
                if (!string.IsNullOrEmpty(cond)) buyConditionComboBox.Items.Add(cond);
        }

        private void openApi_OnReceiveMsg(object sender, KiwoomReceiveMsgArgs e)
        {
            CommonFunction.WriteMessage(this.messagTextBox, "[" + e.sRQName + "][" + e.sTrCode + "] " + e.sMsg);
        }
        #endregion

        #region 수동 매도 / 주문취소
        private void stockDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks carry row index -1, and only the two sell button columns act.
            if (e.RowIndex < 0) return;
            string column = stockDataGridView.Columns[e.ColumnIndex].Name;
            if (column != "잔고_매도" && column != "잔고_절반매도") return;

            string code = stockDataGridView["잔고_종목코드", e.RowIndex].Value.ToString();
            int price = ToInt(stockDataGridView["잔고_현재가", e.RowIndex].Value);
            int qty = ToInt(stockDataGridView["잔고_가능수량", e.RowIndex].Value);
            // Integer halving: 5 available sells 2, and 1 available gives 0, which sellOrder turns
            // into no order.
            if (column == "잔고_절반매도") qty = qty / 2;
            sellOrder(column == "잔고_매도" ? "전체매도" : "절반매도", code, price, qty);
        }

        private void stockDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Any edited holding cell is written back to Common.orderList and the order file at
            // once.
            saveOrder();
        }

        private void outstandingDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || outstandingDataGridView.Columns[e.ColumnIndex].Name != "미체결_주문취소") return;

            string orderNo = outstandingDataGridView["미체결_주문번호", e.RowIndex].Value.ToString();
            string code = outstandingDataGridView["미체결_종목코드", e.RowIndex].Value.ToString();
            int qty = ToInt(outstandingDataGridView["미체결_미체결수량", e.RowIndex].Value);
            // Cancels the remaining quantity of the clicked order with order type 3 and price 0,
            // passing that row's order number as the order to cancel.
            openApi.SendOrder("주문취소", DISPALY_NUM, accountComboBox.Text, 3, code, qty, 0, "00", orderNo);
        }
        #endregion

        #region 실시간 시세 / 체결통보
        // Both events come from the WebSocket's worker thread, so they are handed to the form.
        private void Ws_OnReceiveRealPrice(object sender, WsRealPriceData data)
        {
            // BeginInvoke queues the update on the UI thread; events that arrive before the form's
            // handle exists are dropped.
            if (IsHandleCreated) BeginInvoke(new Action(() => updateRealPrice(data)));
        }

        private void updateRealPrice(WsRealPriceData data)
        {
            // Every row with the same code is updated with the same rate formula as
            // requestAccount: bought at 10,000 and now at 10,500 gives 5.00 - 0.22 = 4.78; a zero
            // purchase price gives 0 rather than a division by zero.
            for (int i = 0; i < stockDataGridView.RowCount; i++)
            {
                if (!data.StockCode.Equals(stockDataGridView["잔고_종목코드", i].Value?.ToString())) continue;
                int 매입가 = ToInt(stockDataGridView["잔고_매입가", i].Value);
                double 수익율 = 매입가 != 0 ? 100.0 * (data.현재가 - 매입가) / 매입가 - 0.22 : 0;
                stockDataGridView["잔고_현재가", i].Value = String.Format("{0:N0}", data.현재가);
                stockDataGridView["잔고_수익률", i].Value = String.Format("{0:F2}", 수익율);
                // Color.Empty clears an earlier red or blue when the rate is exactly zero.
                stockDataGridView["잔고_수익률", i].Style.ForeColor = 수익율 > 0 ? Color.Red : 수익율 < 0 ? Color.Blue : Color.Empty;
            }
        }

        private void Ws_OnReceiveOrderNotify(object sender, WsOrderNotifyData data)
        {
            // The same handle check applies as for price events, so early notices are dropped.
            if (!IsHandleCreated) return;
            BeginInvoke(new Action(() =>
            {
                CommonFunction.WriteMessage(this.messagTextBox, "[주문체결통보][" + data.OrderStatus + "][" + data.StockCode + "][" + data.StockName + "] 주문번호:" + data.OrderNo
                    + " 주문수량:" + data.OrderQty + " 미체결:" + data.RemainQty + " 체결가:" + data.FillPrice + " 체결량:" + data.FillQty);
                // A notice with a filled quantity refreshes the balance, the unfilled orders and
                // today's profit; notices without a fill are only logged.
                if (KV.I(data.FillQty) > 0) requestAccount_Click(this, EventArgs.Empty);
            }));
        }
        #endregion

        #region 자동매매
        private void startTradingButton_Click(object sender, EventArgs e)
        {
            // Trading needs a selected condition; its text is "seq^name", so cond[0] is the index
            // and cond[1] the name.
            if (buyConditionComboBox.SelectedIndex < 0)
            {
                using (var messageBox = new CenterWinDialog(this))
                {
                    MessageBox.Show("매수 조건식을 선택 하시기 바랍니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            string[] cond = buyConditionComboBox.Text.Split('^');
            isTrading = true;
            // Auto reconnect follows the trading state: on here and off again on stop.
            openApi.AutoReconnectEnabled = true;
            // The per-buy amount is fixed from the current estimated assets before the condition
            // search starts; refreshes during trading leave it as is.
            setOnceAmount();
            openApi.SendCondition(DISPALY_NUM, cond[1], int.Parse(cond[0]), 1);
            setTradingButtons();
            CommonFunction.WriteMessage(this.messagTextBox, "자동매매 시작 [" + cond[1] + "]");
        }

        private void stopTradingButton_Click(object sender, EventArgs e)
        {
            // Rebuilds index and name from the combo text to stop the same search that start
            // began.
            string[] cond = buyConditionComboBox.Text.Split('^');
            openApi.SendConditionStop(DISPALY_NUM, cond[1], int.Parse(cond[0]));
            isTrading = false;
            openApi.AutoReconnectEnabled = false;
            setTradingButtons();
            CommonFunction.WriteMessage(this.messagTextBox, "자동매매 정지 [" + cond[1] + "]");
        }

        // The condition cannot change while trading, so stop always ends the one that started.
        private void setTradingButtons()
        {
            startTradingButton.Enabled = !isTrading;
            stopTradingButton.Enabled = isTrading;
            buyConditionComboBox.Enabled = !isTrading;
        }

        private async void openApi_OnReceiveRealCondition(object sender, KiwoomReceiveRealConditionArgs e)
        {
            // While trading, only entry ("I") events for the selected condition count; other event
            // types and conditions are ignored.
            if (!isTrading || e.strType != "I" || e.strConditionIndex != buyConditionComboBox.Text.Split('^')[0]) return;

            string code = e.sTrCode;
            // Awaiting the price lets other events run, so isTrading may have been cleared and
            // buyItemList may have changed by the time it returns.
            var info = await openApi.Rest.GetStockPrice(code);
            int price = KV.I(info["lastPrice"]?.ToString());

            // Checked after the price query, as other hits may have bought in the meantime.
            if (!isTrading || price <= 0 || buyItemList.Exists(item => item.itemCode == code)) return;
            // A code that is already a row in the holdings grid is not bought again.
            for (int i = 0; i < stockDataGridView.RowCount; i++)
                if (code.Equals(stockDataGridView["잔고_종목코드", i].Value?.ToString())) return;
            // For example, a maximum of 5 with 5 holdings after a refresh blocks every new buy
            // until a refresh shows fewer.
            if (DAY_BUY_COUNT >= (int)maxBuyCountNumericUpDown.Value) return;

            // The quantity is the per-buy amount divided by the price, with the remainder dropped:
            // 1,000,000 at 33,000 buys 30 shares; a price above the amount gives 0, so no order is
            // sent.
            buyOrder("조건매수", code, price, (int)(ToLong(onceAmountLabel.Text) / price));
        }

        /// <summary>1회 매수금액 = 추정예탁자산 / 최대매수종목수.</summary>
        private void setOnceAmount()
        {
            // Reads the formatted label that requestAccount fills; for example, 10,000,000 in
            // assets and a maximum of 5 give 2,000,000 per buy.
            onceAmountLabel.Text = String.Format("{0:N0}", ToLong(amountLabel4.Text) / (long)maxBuyCountNumericUpDown.Value);
        }
        #endregion

        #region 보조 함수
        /// <summary>
        /// Cell values pass to KV as their text, and a null cell reaches KV.I as null.
        /// </summary>
        private int ToInt(object value) => KV.I(value?.ToString());

        private long ToLong(string value) => KV.L(value);

        /// <summary>
        /// Matches on code alone and removes every entry with that code.
        /// </summary>
        private void removeBuyItemList(string code, string name)
        {
            buyItemList.RemoveAll(item => item.itemCode == code);
        }

        private void insertAutoDataGridView(string orderType, string code, string name, int price, int qty)
        {
            // The newest entry goes on top as row 0, stamped with the local time.
            autoDataGridView.Rows.Insert(0, DateTime.Now.ToString("HH:mm:ss"), orderType, code, name, String.Format("{0:N0}", price), String.Format("{0:N0}", qty));
        }

        /// <summary>잔고 종목을 실시간 시세에 등록한다.</summary>
        private void searchRealStock()
        {
            // Collects the code of every holding row and registers them joined by ';' for
            // real-time data.
            var codes = new List<string>();
            for (int i = 0; i < stockDataGridView.RowCount; i++)
                codes.Add(stockDataGridView["잔고_종목코드", i].Value.ToString());
            openApi.SetRealReg(DISPALY_NUM, string.Join(";", codes), "10;11;12", "1");
        }
        #endregion

        #region 설정 저장
        private void saveConfig()
        {
            // Numbers are stored as decimals and check boxes as booleans, so loadConfig can cast
            // them back under the same keys.
            var config = new Newtonsoft.Json.Linq.JObject
            {
                ["optionBuy"] = optionBuyComboBox.Text,
                ["buyHoga"] = buyHogaNumericUpDown.Value,
                ["optionSell"] = optionSellComboBox.Text,
                ["sellHoga"] = sellHogaNumericUpDown.Value,
                ["maxBuyCount"] = maxBuyCountNumericUpDown.Value,
                ["delaySell"] = delaySellCheckBox.Checked,
                ["delaySellMinutes"] = delaySellNumericUpDown.Value,
                ["timeSell"] = timeSellCheckBox.Checked,
                ["timeSellMinutes"] = timeSellNumericUpDown.Value,
                ["reBuy"] = reBuyCheckBox.Checked,
            };
            CommonFunction.WriteFile(Constants.CONFIG_FILE_PATH, config.ToString());
            CommonFunction.WriteMessage(this.messagTextBox, "설정을 저장하였습니다.");
        }

        /// <summary>Without a saved file each price type starts at its first item.</summary>
        private void loadConfig()
        {
            // Index 0 is set first, so each price type has a value even when no file exists.
            optionBuyComboBox.SelectedIndex = 0;
            optionSellComboBox.SelectedIndex = 0;
            string content = CommonFunction.ReadFile(Constants.CONFIG_FILE_PATH);
            if (string.IsNullOrEmpty(content)) return;

            // Every key is read with an explicit cast, so the file is expected to carry all ten
            // keys that saveConfig writes.
            var config = Newtonsoft.Json.Linq.JObject.Parse(content);
            optionBuyComboBox.SelectedItem = (string)config["optionBuy"];
            buyHogaNumericUpDown.Value = (decimal)config["buyHoga"];
            optionSellComboBox.SelectedItem = (string)config["optionSell"];
            sellHogaNumericUpDown.Value = (decimal)config["sellHoga"];
            maxBuyCountNumericUpDown.Value = (decimal)config["maxBuyCount"];
            delaySellCheckBox.Checked = (bool)config["delaySell"];
            delaySellNumericUpDown.Value = (decimal)config["delaySellMinutes"];
            timeSellCheckBox.Checked = (bool)config["timeSell"];
            timeSellNumericUpDown.Value = (decimal)config["timeSellMinutes"];
            reBuyCheckBox.Checked = (bool)config["reBuy"];
        }
        #endregion

        #region 매도 주문
        int sellOrder(string orderType, string stockCode, int nowPrice, int nQty)
        {
            string itemName = openApi.GetMasterCodeName(stockCode);

            int retCode = 0;

            int callPrice = nowPrice;
            // The first two characters of the sell option are the price type code: "03" sends
            // price 0, "00" moves the current price by the set number of ticks through hogaPrice,
            // and any other code sends the current price unchanged.
            string hogaType = this.optionSellComboBox.Text.Substring(0, 2);
            // A zero or negative quantity sends nothing and returns 0.
            if (nQty > 0)
            {
                if ("03".Equals(hogaType)) // 시장가
                {
                    callPrice = 0;
                }
                else if ("00".Equals(hogaType)) //지정가
                {
                    callPrice = (int)hogaPrice.getHogaPrice(callPrice, (int)sellHogaNumericUpDown.Value, stockCode);
                }
                retCode = openApi.SendOrder("매도주문", DISPALY_NUM, accountComboBox.Text, 2, stockCode, nQty, callPrice, hogaType, "");
                // After an accepted order, the first matching row's sellable quantity drops at
                // once (7 minus 3 leaves 4) until the next account refresh rebuilds the grid from
                // the server.
                if (retCode == 0)
                {
                    for (int j = 0; j < this.stockDataGridView.RowCount; ++j)
                    {
                        if (stockDataGridView["잔고_종목코드", j].Value.ToString().Equals(stockCode))
                        {
                            int 가능수량 = ToInt(stockDataGridView["잔고_가능수량", j].Value);
                            stockDataGridView["잔고_가능수량", j].Value = String.Format("{0:N0}", 가능수량 - nQty);
                            break;
                        }
                    }
                    insertAutoDataGridView(orderType, stockCode, itemName, callPrice, nQty);
                }
                else
                {
                    // A non-zero return code is logged with the stock's code and name, and both
                    // grids stay unchanged.
                    CommonFunction.WriteMessage(this.messagTextBox, "-------------------------------------------");
                    CommonFunction.WriteMessage(this.messagTextBox, "자동주문 매도주문이 실패하였습니다.");
                    CommonFunction.WriteMessage(this.messagTextBox, "[자동주문 매도요청 실패][" + stockCode + "][" + itemName + "][" + retCode + "]");
                }
            }
            return retCode;
        }
        #endregion

        #region 매수 주문
        int buyOrder(string orderType, string stockCode, int nowPrice, int nQty)
        {
            string itemName = openApi.GetMasterCodeName(stockCode);

            int retCode = 0;

            int callPrice = nowPrice;
            // Uses the same price type rules as sellOrder, but with the buy option and the buy
            // tick offset.
            string hogaType = this.optionBuyComboBox.Text.Substring(0, 2);
            if (nQty > 0)
            {
                if ("03".Equals(hogaType)) // 시장가
                {
                    callPrice = 0;
                }
                else if ("00".Equals(hogaType)) //지정가
                {
                    callPrice = (int)hogaPrice.getHogaPrice(callPrice, (int)buyHogaNumericUpDown.Value, stockCode);
                }
                retCode = openApi.SendOrder("주식주문", DISPALY_NUM, accountComboBox.Text, 1, stockCode, nQty, callPrice, hogaType, "");
                // On acceptance the order is logged, the day count rises, and the code is put into
                // buyItemList exactly once, so later hits of that code are skipped.
                if (retCode == 0)
                {
                    insertAutoDataGridView(orderType, stockCode, itemName, callPrice, nQty);
                    this.DAY_BUY_COUNT++;
                    removeBuyItemList(stockCode, itemName);
                    buyItemList.Add(new ItemInfo(stockCode, itemName));
                }
                else
                {
                    CommonFunction.WriteMessage(this.messagTextBox, "-------------------------------------------");
                    CommonFunction.WriteMessage(this.messagTextBox, "자동주문 매수주문이 실패하였습니다.");
                    CommonFunction.WriteMessage(this.messagTextBox, "[자동주문 매수요청 실패][" + stockCode + "][" + itemName + "][" + retCode + "]");
                }
            }
            return retCode;
        }
        #endregion

        #region Blink 타이머

        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            _blinkPhase = !_blinkPhase;

            // A light blinks only while active: the connection light after login, the other while
            // its state is "connected"; otherwise each keeps its last image.
            if (Common.isLogin)
                connectionStatusLabel.Image = _blinkPhase ? _imgGreenDim : _imgGreen;

            if (_mangoState == "connected")
                mangoStatusLabel.Image = _blinkPhase ? _imgBlueDim : _imgBlue;
        }
        #endregion

        #region 조건식 변경
        public void buyCondition_SelectionChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region 계좌번호 변경
        public void account_SelectionChanged(object sender, EventArgs e)
        {
            // Each query remembers the account it started for and discards its answer if the
            // selection changed in the meantime.
            this.requestAccount();
            this.requestUnfilledOrders();
            this.requestTodayRealizedProfit();
        }
        #endregion

        #region 계좌 조회
        private void requestAccount_Click(object sender, EventArgs e)
        {
            // Runs the same three queries as a change of account; the order-notice handler also
            // calls this after a fill.
            this.requestAccount();
            this.requestUnfilledOrders();
            this.requestTodayRealizedProfit();
        }

        private async Task requestAccount()
        {
            // Only this query warns with a dialog; the other two return silently when not logged
            // in or when no account is chosen.
            if (!Common.isLogin)
            {
                using (var messageBox = new CenterWinDialog(this))
                {
                    MessageBox.Show("먼저 키움 로그인 하시기 바랍니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            if (string.IsNullOrEmpty(accountComboBox.Text))
            {
                using (var messageBox = new CenterWinDialog(this))
                {
                    MessageBox.Show("계좌번호를 선택 하시기 바랍니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            String account = accountComboBox.Text;

            // ── REST API ────────────────────────────────────────────
            var accountResult = await openApi.Rest.GetAccountBalance(account);
            // A null result, or one that comes back after another account was chosen, leaves the
            // grid and labels as they were: that account's own query fills them.
            if (accountResult == null || account != accountComboBox.Text)        // 오류 또는 HTTP 실패
                return;
            // ───────────────────────────────────────────────────────

            //수익율= ((현재가 / 평단가) -1) * 100 - 수수료율
            amountLabel1.Text = String.Format("{0:N0}", KV.L(accountResult.tot_pur_amt));
            amountLabel2.Text = String.Format("{0:N0}", KV.L(accountResult.tot_evlt_amt));
            amountLabel3.Text = String.Format("{0:N0}", KV.L(accountResult.tot_evlt_pl));
            // amountLabel4 holds the estimated deposit assets that setOnceAmount divides by the
            // maximum buy count.
            amountLabel4.Text = String.Format("{0:N0}", KV.L(accountResult.prsm_dpst_aset_amt));
            amountLabel5.Text = String.Format("{0:F2}", KV.D(accountResult.tot_prft_rt));

            //종목 정보 리스트
            this.stockDataGridView.Rows.Clear();

            // ── 계좌 평가 잔고 내역 (acnt_evlt_remn_indv_tot) ──────
            var holdings = accountResult.acnt_evlt_remn_indv_tot
                          ?? new System.Collections.Generic.List<AccountHoldingItem>();

            // The day's buy count restarts from the number of holdings, so stocks already held
            // count against the maximum.
            this.DAY_BUY_COUNT = holdings.Count;
            this.totalStockCountLabel.Text = this.DAY_BUY_COUNT.ToString();

            // 종목명 캐시
            foreach (var h in holdings)
            {
                // Fills the adapter's code-to-name cache from holdings that carry both a code and
                // a name.
                if (!string.IsNullOrEmpty(h.stk_cd) && !string.IsNullOrEmpty(h.stk_nm))
                    openApi.Rest.SetCodeNameCache(KV.Code(h.stk_cd), h.stk_nm);
            }
            // ───────────────────────────────────────────────────────

            for (int i = 0; i < holdings.Count; i++)
            {
                var item = holdings[i];

                string 종목번호 = KV.Code(item.stk_cd);
                string 종목명 = (item.stk_nm ?? "").Trim();
                int 평가손익 = KV.I(item.evltv_prft);
                int 매입가 = KV.I(item.pur_pric);
                int 현재가 = KV.I(item.cur_prc);
                // The rate is computed here from purchase and current price with the same 0.22
                // deduction as the real-time update, not taken from the server.
                double 수익율 = 매입가 != 0 ? 100.0 * (현재가 - 매입가) / 매입가 - 0.22 : 0;
                int 보유수량 = KV.I(item.rmnd_qty);
                // The sellable quantity starts at the held quantity; sellOrder lowers it locally
                // after each accepted sell.
                int 가능수량 = KV.I(item.rmnd_qty);
                long 평가금액 = KV.L(item.evlt_amt);
                long 매입금액 = KV.L(item.pur_amt);
                long 수수료합 = KV.L(item.sum_cmsn);
                long 세금 = KV.L(item.tax);

                // Defaults for a holding that has no saved settings.
                string 구분 = "신규매수";
                string 분할매수횟수 = "0";
                string 목표수익율 = "0";
                string 스탑기준율 = "0";
                string 매도보류 = "";
                string 강제청산 = "";
                Boolean 매도제외 = false;
                string item_분할매수횟수이익 = "0";
                string item_트레이딩뷰매수횟수 = "0";
                string item_분할매도횟수손실 = "0";
                string item_분할매도횟수 = "0";
                string item_목표수익율손실 = "0";
                string item_스탑기준율손실 = "0";

                // 기존 주문 정보 반영
                foreach (OrderModel order in Common.orderList)
                    if (string.IsNullOrEmpty(order.계좌)) order.계좌 = account;

                // Before matching, saved entries without an account are stamped with this account;
                // then the first entry with the same code and account supplies the row's settings.
                OrderModel tempItem = Common.orderList.Find(o => o.종목코드 == 종목번호 && o.계좌 == account);
                if (tempItem != null)
                {
                    구분 = tempItem.구분;
                    분할매수횟수 = tempItem.분할매수횟수;
                    목표수익율 = tempItem.목표수익율;
                    스탑기준율 = tempItem.스탑기준율;
                    매도보류 = tempItem.매도보류;
                    강제청산 = tempItem.강제청산;
                    매도제외 = tempItem.매도제외;
                    item_분할매수횟수이익 = tempItem.분할매수횟수이익;
                    item_트레이딩뷰매수횟수 = tempItem.트레이딩뷰매수횟수;
                    item_분할매도횟수손실 = tempItem.분할매도횟수손실;
                    item_분할매도횟수 = tempItem.분할매도횟수;
                    item_목표수익율손실 = tempItem.목표수익율손실;
                    item_스탑기준율손실 = tempItem.스탑기준율손실;
                }

                // On later refreshes, a holding without a saved deadline gets the current time
                // plus the set minutes in HH:mm:ss (09:30:00 plus 5 gives "09:35:00"), or "-" when
                // the option is off. Since loadOrder and the first refresh store "-", only
                // holdings with no saved entry, such as new buys, start these timers.
                if (!this.isAccountFirst)
                {
                    if (string.IsNullOrEmpty(매도보류))
                        매도보류 = delaySellCheckBox.Checked ? DateTime.Now.AddMinutes((double)delaySellNumericUpDown.Value).ToString("HH:mm:ss") : "-";
                    if (string.IsNullOrEmpty(강제청산))
                        강제청산 = timeSellCheckBox.Checked ? DateTime.Now.AddMinutes((double)timeSellNumericUpDown.Value).ToString("HH:mm:ss") : "-";
                }
                else
                {
                    매도보류 = "-";
                    강제청산 = "-";
                }

                // Rows are added one at a time and filled by column name, so the values do not
                // depend on the column order.
                int rowIndex = this.stockDataGridView.Rows.Count;
                this.stockDataGridView.Rows.Add();
                stockDataGridView["잔고_구분", rowIndex].Value = 구분;
                stockDataGridView["잔고_종목명", rowIndex].Value = 종목명;
                stockDataGridView["잔고_수익률", rowIndex].Value = String.Format("{0:F2}", 수익율);
                stockDataGridView["잔고_목표수익율", rowIndex].Value = 목표수익율;
                stockDataGridView["잔고_스탑기준율", rowIndex].Value = 스탑기준율;
                stockDataGridView["잔고_목표수익율손실", rowIndex].Value = item_목표수익율손실;
                stockDataGridView["잔고_스탑기준율손실", rowIndex].Value = item_스탑기준율손실;
                stockDataGridView["잔고_현재가", rowIndex].Value = String.Format("{0:N0}", 현재가);
                stockDataGridView["잔고_매입가", rowIndex].Value = String.Format("{0:N0}", 매입가);
                stockDataGridView["잔고_보유수량", rowIndex].Value = String.Format("{0:N0}", 보유수량);
                stockDataGridView["잔고_가능수량", rowIndex].Value = String.Format("{0:N0}", 가능수량);
                stockDataGridView["잔고_종목코드", rowIndex].Value = 종목번호;
                stockDataGridView["잔고_평가손익", rowIndex].Value = String.Format("{0:N0}", 평가손익);
                stockDataGridView["잔고_매도", rowIndex].Value = "전체매도";
                stockDataGridView["잔고_절반매도", rowIndex].Value = "절반매도";
                stockDataGridView["잔고_평가금액", rowIndex].Value = String.Format("{0:N0}", 평가금액);
                stockDataGridView["잔고_매입금액", rowIndex].Value = String.Format("{0:N0}", 매입금액);
                stockDataGridView["잔고_수수료합", rowIndex].Value = String.Format("{0:N0}", 수수료합);
                stockDataGridView["잔고_세금", rowIndex].Value = String.Format("{0:N0}", 세금);
                stockDataGridView["잔고_매도보류", rowIndex].Value = 매도보류;
                stockDataGridView["잔고_강제청산", rowIndex].Value = 강제청산;
                stockDataGridView["잔고_매도제외", rowIndex].Value = 매도제외;
                stockDataGridView["잔고_트레이딩뷰매수횟수", rowIndex].Value = item_트레이딩뷰매수횟수;
                stockDataGridView["잔고_분할매도횟수", rowIndex].Value = item_분할매도횟수;
                stockDataGridView["잔고_분할매수횟수이익", rowIndex].Value = item_분할매수횟수이익;
                stockDataGridView["잔고_분할매도횟수손실", rowIndex].Value = item_분할매도횟수손실;
                stockDataGridView["잔고_분할매수횟수", rowIndex].Value = 분할매수횟수;

                // A zero profit or rate keeps the default text color.
                if (평가손익 > 0) stockDataGridView["잔고_평가손익", rowIndex].Style.ForeColor = Color.Red;
                else if (평가손익 < 0) stockDataGridView["잔고_평가손익", rowIndex].Style.ForeColor = Color.Blue;
                if (수익율 > 0) stockDataGridView["잔고_수익률", rowIndex].Style.ForeColor = Color.Red;
                else if (수익율 < 0) stockDataGridView["잔고_수익률", rowIndex].Style.ForeColor = Color.Blue;

                // The background marks the holding type, and any other type gets white.
                if (구분.Equals("트레일링"))
                    stockDataGridView["잔고_구분", rowIndex].Style.BackColor = Color.LightGray;
                else if (구분.Equals("분할매수"))
                    stockDataGridView["잔고_구분", rowIndex].Style.BackColor = Color.Yellow;
                else if (구분.Equals("분할익절") || 구분.Equals("분할손절"))
                    stockDataGridView["잔고_구분", rowIndex].Style.BackColor = Color.Aqua;
                else
                    stockDataGridView["잔고_구분", rowIndex].Style.BackColor = Color.White;

                // Each of these lists loses at most one entry for this code, searched from the
                // end.
                for (int k = buyWaterItemList.Count - 1; k >= 0; k--)
                    if (종목번호.Equals(buyWaterItemList[k].itemCode)) { buyWaterItemList.RemoveAt(k); break; }
                for (int k = buyFireItemList.Count - 1; k >= 0; k--)
                    if (종목번호.Equals(buyFireItemList[k].itemCode)) { buyFireItemList.RemoveAt(k); break; }
                for (int k = divideLossItemList.Count - 1; k >= 0; k--)
                    if (종목번호.Equals(divideLossItemList[k].itemCode)) { divideLossItemList.RemoveAt(k); break; }

                // With reBuy unchecked, each held code is dropped from buyItemList; the condition
                // handler still skips it while it is a row in the grid.
                if (!reBuyCheckBox.Checked) removeBuyItemList(종목번호, 종목명);
            }

            // After all rows exist, the holding codes are registered for real-time prices, the
            // first-refresh flag is cleared, and saveOrder rewrites this account's entries from
            // the new grid.
            searchRealStock();
            this.isAccountFirst = false;

            saveOrder();
            // While trading, the per-buy amount stays at the value set when trading started.
            if (!this.isTrading) setOnceAmount();
        }

        private async Task requestUnfilledOrders()
        {
            if (!Common.isLogin || string.IsNullOrEmpty(accountComboBox.Text)) return;

            String account = accountComboBox.Text;
            var unfilledResult = await openApi.Rest.GetUnfilledOrders(account);
            // Rows are added at index i right after the grid is cleared, so row i always matches
            // item i, and the cancel button reads its order back from the same row.
            if (unfilledResult == null || account != accountComboBox.Text) return;

            this.outstandingDataGridView.Rows.Clear();
            var items = unfilledResult.oso ?? new System.Collections.Generic.List<UnfilledOrderItem>();

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                this.outstandingDataGridView.Rows.Add();
                outstandingDataGridView["미체결_주문번호", i].Value = (item.ord_no ?? "").Trim();
                outstandingDataGridView["미체결_종목코드", i].Value = (item.stk_cd ?? "").Trim();
                outstandingDataGridView["미체결_종목명", i].Value = (item.stk_nm ?? "").Trim();
                outstandingDataGridView["미체결_주문수량", i].Value = String.Format("{0:N0}", KV.I(item.ord_qty));
                outstandingDataGridView["미체결_주문가격", i].Value = String.Format("{0:N0}", KV.I(item.ord_pric));
                outstandingDataGridView["미체결_미체결수량", i].Value = String.Format("{0:N0}", KV.I(item.oso_qty));
                outstandingDataGridView["미체결_주문구분", i].Value = (item.io_tp_nm ?? "").Trim();
                outstandingDataGridView["미체결_시간", i].Value = (item.tm ?? "").Trim();
                outstandingDataGridView["미체결_현재가", i].Value = String.Format("{0:N0}", KV.I(item.cur_prc));
                outstandingDataGridView["미체결_주문취소", i].Value = "주문취소";
            }
        }

        private async Task requestTodayRealizedProfit()
        {
            if (!Common.isLogin || string.IsNullOrEmpty(accountComboBox.Text)) return;

            String account = accountComboBox.Text;

            var dailyResult = await openApi.Rest.GetTodayRealizedProfit(account);
            if (dailyResult == null || account != accountComboBox.Text) return;

            var items = dailyResult.tdy_rlzt_pl_dtl ?? new System.Collections.Generic.List<DailyPnlItem>();
            this.dayDataGridView.Rows.Clear();

            string 당일_총손익 = dailyResult.tdy_rlzt_pl;
            // An empty total leaves the label at its previous value.
            if (!string.IsNullOrEmpty(당일_총손익))
                amountLabel6.Text = String.Format("{0:N0}", this.ToLong(당일_총손익)).Trim();

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // Parsed as a double and used for both the shown value and its color.
                double 당일매도손익 = KV.D(item.tdy_sel_pl);
                this.dayDataGridView.Rows.Add();
                dayDataGridView["당일_종목명", i].Value = (item.stk_nm ?? "").Trim();
                dayDataGridView["당일_체결량", i].Value = String.Format("{0:N0}", KV.D(item.cntr_qty));
                dayDataGridView["당일_매입단가", i].Value = String.Format("{0:N0}", KV.D(item.buy_uv));
                dayDataGridView["당일_체결가", i].Value = String.Format("{0:N0}", KV.D(item.cntr_pric));
                dayDataGridView["당일_당일매도손익", i].Value = String.Format("{0:N0}", 당일매도손익);
                dayDataGridView["당일_손익율", i].Value = (item.pl_rt ?? "").Trim();
                dayDataGridView["당일_종목코드", i].Value = (item.stk_cd ?? "").Trim();

                if (당일매도손익 > 0) dayDataGridView["당일_당일매도손익", i].Style.ForeColor = Color.Red;
                else if (당일매도손익 < 0) dayDataGridView["당일_당일매도손익", i].Style.ForeColor = Color.Blue;
            }
        }
        #endregion
        #region 주문 저장
        private void saveOrder()
        {
            Console.WriteLine("[saveOrder][START]");
            string account = accountComboBox.Text;
            // Entries for the selected account are removed and rebuilt from the grid, while
            // entries of other accounts stay; the whole list is then written as JSON.
            for (int i = Common.orderList.Count - 1; i >= 0; i--)
            {
                OrderModel item = Common.orderList[i];
                if (account.Equals(item.계좌))
                    Common.orderList.RemoveAt(i);
            }
            for (int i = 0; i < this.stockDataGridView.RowCount; ++i)
            {
                string 구분 = stockDataGridView["잔고_구분", i].Value.ToString();
                string code = stockDataGridView["잔고_종목코드", i].Value.ToString();
                string 분할매수횟수 = stockDataGridView["잔고_분할매수횟수", i].Value.ToString();
                string 목표수익율 = stockDataGridView["잔고_목표수익율", i].Value.ToString();
                string 스탑기준율 = stockDataGridView["잔고_스탑기준율", i].Value.ToString();
                // Thousands separators are stripped from the quantity before saving, so "1,200"
                // becomes "1200".
                string str_qty = stockDataGridView["잔고_보유수량", i].Value?.ToString() ?? "";
                String 매도보류 = stockDataGridView["잔고_매도보류", i].Value?.ToString() ?? "";
                String 강제청산 = stockDataGridView["잔고_강제청산", i].Value?.ToString() ?? "";
                Boolean 매도제외 = System.Convert.ToBoolean(stockDataGridView["잔고_매도제외", i].Value);
                string item_분할매수횟수이익 = stockDataGridView["잔고_분할매수횟수이익", i].Value.ToString();
                if (!string.IsNullOrEmpty(str_qty)) str_qty = str_qty.Replace(",", "");
                string item_트레이딩뷰매수횟수 = stockDataGridView["잔고_트레이딩뷰매수횟수", i].Value.ToString();
                string item_분할매도횟수손실 = stockDataGridView["잔고_분할매도횟수손실", i].Value.ToString();
                string item_분할매도횟수 = stockDataGridView["잔고_분할매도횟수", i].Value.ToString();
                string item_목표수익율손실 = stockDataGridView["잔고_목표수익율손실", i].Value.ToString();
                string item_스탑기준율손실 = stockDataGridView["잔고_스탑기준율손실", i].Value.ToString();
                Common.orderList.Add(new OrderModel(account, 구분, code, 분할매수횟수, 목표수익율, 스탑기준율, str_qty, 매도보류, 강제청산, 매도제외,
                    item_분할매수횟수이익, item_트레이딩뷰매수횟수, item_분할매도횟수손실, item_분할매도횟수, item_목표수익율손실, item_스탑기준율손실));
            }

            CommonFunction.WriteFile(Constants.ORDER_FILE_PATH, JsonConvert.SerializeObject(Common.orderList));

            Console.WriteLine("[saveOrder][END]");
        }

        private void loadOrder()
        {
            string order_file_content = CommonFunction.ReadFile(Constants.ORDER_FILE_PATH);
            // A missing or empty file leaves Common.orderList as it is.
            if (string.IsNullOrEmpty(order_file_content)) return;

            Common.orderList.Clear();

            OrderModel[] items = JsonConvert.DeserializeObject<OrderModel[]>(order_file_content);
            foreach (OrderModel item in items)
            {
                // Saved deadlines are replaced with "-", so no sell timer carries over from an
                // earlier run.
                item.매도보류 = "-";
                item.강제청산 = "-";
            }
            Common.orderList.AddRange(items);
        }
        private void saveButton_Click(object sender, EventArgs e)
        {
            // Config is saved only from this button, while orders are saved after every refresh
            // and every cell edit.
            saveConfig();
        }
        #endregion
    }
}
