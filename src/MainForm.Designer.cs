namespace LannoNix
{
    partial class MainForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.appKeyTitleLabel = new System.Windows.Forms.Label();
            this.appKeyTextBox = new System.Windows.Forms.TextBox();
            this.secretKeyTitleLabel = new System.Windows.Forms.Label();
            this.secretKeyTextBox = new System.Windows.Forms.TextBox();
            this.loginButton = new System.Windows.Forms.Button();
            this.accountTitleLabel = new System.Windows.Forms.Label();
            this.accountComboBox = new System.Windows.Forms.ComboBox();
            this.requestAccountButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.buyConditionTitleLabel = new System.Windows.Forms.Label();
            this.buyConditionComboBox = new System.Windows.Forms.ComboBox();
            this.startTradingButton = new System.Windows.Forms.Button();
            this.stopTradingButton = new System.Windows.Forms.Button();
            this.maxBuyCountTitleLabel = new System.Windows.Forms.Label();
            this.maxBuyCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.onceAmountTitleLabel = new System.Windows.Forms.Label();
            this.onceAmountLabel = new System.Windows.Forms.Label();
            this.reBuyCheckBox = new System.Windows.Forms.CheckBox();
            this.optionBuyTitleLabel = new System.Windows.Forms.Label();
            this.optionBuyComboBox = new System.Windows.Forms.ComboBox();
            this.buyHogaNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.optionSellTitleLabel = new System.Windows.Forms.Label();
            this.optionSellComboBox = new System.Windows.Forms.ComboBox();
            this.sellHogaNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.delaySellCheckBox = new System.Windows.Forms.CheckBox();
            this.delaySellNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeSellCheckBox = new System.Windows.Forms.CheckBox();
            this.timeSellNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.amountTitleLabel1 = new System.Windows.Forms.Label();
            this.amountLabel1 = new System.Windows.Forms.Label();
            this.amountTitleLabel2 = new System.Windows.Forms.Label();
            this.amountLabel2 = new System.Windows.Forms.Label();
            this.amountTitleLabel3 = new System.Windows.Forms.Label();
            this.amountLabel3 = new System.Windows.Forms.Label();
            this.amountTitleLabel4 = new System.Windows.Forms.Label();
            this.amountLabel4 = new System.Windows.Forms.Label();
            this.amountTitleLabel5 = new System.Windows.Forms.Label();
            this.amountLabel5 = new System.Windows.Forms.Label();
            this.amountTitleLabel6 = new System.Windows.Forms.Label();
            this.amountLabel6 = new System.Windows.Forms.Label();
            this.totalStockCountTitleLabel = new System.Windows.Forms.Label();
            this.totalStockCountLabel = new System.Windows.Forms.Label();
            this.stockDataGridView = new System.Windows.Forms.DataGridView();
            this.잔고_구분 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_종목코드 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_종목명 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_수익률 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_평가손익 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_현재가 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_매입가 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_보유수량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_가능수량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_매도 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.잔고_절반매도 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.잔고_평가금액 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_매입금액 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_수수료합 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_세금 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_목표수익율 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_스탑기준율 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_목표수익율손실 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_스탑기준율손실 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_분할매수횟수 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_분할매수횟수이익 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_분할매도횟수 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_분할매도횟수손실 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_트레이딩뷰매수횟수 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_매도보류 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_강제청산 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.잔고_매도제외 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.outstandingDataGridView = new System.Windows.Forms.DataGridView();
            this.미체결_주문번호 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_종목코드 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_종목명 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_주문구분 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_주문수량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_주문가격 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_미체결수량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_현재가 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_시간 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.미체결_주문취소 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dayDataGridView = new System.Windows.Forms.DataGridView();
            this.당일_종목코드 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_종목명 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_체결량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_매입단가 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_체결가 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_당일매도손익 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.당일_손익율 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.autoDataGridView = new System.Windows.Forms.DataGridView();
            this.자동_시간 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.자동_구분 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.자동_종목코드 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.자동_종목명 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.자동_가격 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.자동_수량 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messagTextBox = new System.Windows.Forms.TextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.connectionStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mangoStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.blinkTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.stockDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBuyCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buyHogaNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sellHogaNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delaySellNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSellNumericUpDown)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // appKeyTitleLabel
            // 
            this.appKeyTitleLabel.AutoSize = true;
            this.appKeyTitleLabel.Location = new System.Drawing.Point(12, 16);
            this.appKeyTitleLabel.Name = "appKeyTitleLabel";
            this.appKeyTitleLabel.TabIndex = 0;
            this.appKeyTitleLabel.Text = "App Key";
            // 
            // appKeyTextBox
            // 
            this.appKeyTextBox.Location = new System.Drawing.Point(80, 12);
            this.appKeyTextBox.Name = "appKeyTextBox";
            this.appKeyTextBox.Size = new System.Drawing.Size(220, 23);
            this.appKeyTextBox.TabIndex = 1;
            // 
            // secretKeyTitleLabel
            // 
            this.secretKeyTitleLabel.AutoSize = true;
            this.secretKeyTitleLabel.Location = new System.Drawing.Point(312, 16);
            this.secretKeyTitleLabel.Name = "secretKeyTitleLabel";
            this.secretKeyTitleLabel.TabIndex = 2;
            this.secretKeyTitleLabel.Text = "Secret Key";
            // 
            // secretKeyTextBox
            // 
            this.secretKeyTextBox.Location = new System.Drawing.Point(385, 12);
            this.secretKeyTextBox.Name = "secretKeyTextBox";
            this.secretKeyTextBox.PasswordChar = '*';
            this.secretKeyTextBox.Size = new System.Drawing.Size(220, 23);
            this.secretKeyTextBox.TabIndex = 3;
            // 
            // loginButton
            // 
            this.loginButton.Location = new System.Drawing.Point(615, 11);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(100, 25);
            this.loginButton.TabIndex = 4;
            this.loginButton.Text = "키움 로그인";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // accountTitleLabel
            // 
            this.accountTitleLabel.AutoSize = true;
            this.accountTitleLabel.Location = new System.Drawing.Point(735, 16);
            this.accountTitleLabel.Name = "accountTitleLabel";
            this.accountTitleLabel.TabIndex = 5;
            this.accountTitleLabel.Text = "계좌번호";
            // 
            // accountComboBox
            // 
            this.accountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.accountComboBox.FormattingEnabled = true;
            this.accountComboBox.Location = new System.Drawing.Point(800, 12);
            this.accountComboBox.Name = "accountComboBox";
            this.accountComboBox.Size = new System.Drawing.Size(140, 23);
            this.accountComboBox.TabIndex = 6;
            this.accountComboBox.SelectedIndexChanged += new System.EventHandler(this.account_SelectionChanged);
            // 
            // requestAccountButton
            // 
            this.requestAccountButton.Location = new System.Drawing.Point(950, 11);
            this.requestAccountButton.Name = "requestAccountButton";
            this.requestAccountButton.Size = new System.Drawing.Size(90, 25);
            this.requestAccountButton.TabIndex = 7;
            this.requestAccountButton.Text = "계좌조회";
            this.requestAccountButton.UseVisualStyleBackColor = true;
            this.requestAccountButton.Click += new System.EventHandler(this.requestAccount_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(1050, 11);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(90, 25);
            this.saveButton.TabIndex = 8;
            this.saveButton.Text = "설정저장";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // buyConditionTitleLabel
            // 
            this.buyConditionTitleLabel.AutoSize = true;
            this.buyConditionTitleLabel.Location = new System.Drawing.Point(12, 49);
            this.buyConditionTitleLabel.Name = "buyConditionTitleLabel";
            this.buyConditionTitleLabel.TabIndex = 9;
            this.buyConditionTitleLabel.Text = "매수조건식";
            // 
            // buyConditionComboBox
            // 
            this.buyConditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buyConditionComboBox.FormattingEnabled = true;
            this.buyConditionComboBox.Location = new System.Drawing.Point(90, 45);
            this.buyConditionComboBox.Name = "buyConditionComboBox";
            this.buyConditionComboBox.Size = new System.Drawing.Size(220, 23);
            this.buyConditionComboBox.TabIndex = 10;
            this.buyConditionComboBox.SelectedIndexChanged += new System.EventHandler(this.buyCondition_SelectionChanged);
            // 
            // startTradingButton
            // 
            this.startTradingButton.Location = new System.Drawing.Point(320, 44);
            this.startTradingButton.Name = "startTradingButton";
            this.startTradingButton.Size = new System.Drawing.Size(110, 25);
            this.startTradingButton.TabIndex = 11;
            this.startTradingButton.Text = "자동매매 시작";
            this.startTradingButton.UseVisualStyleBackColor = true;
            this.startTradingButton.Click += new System.EventHandler(this.startTradingButton_Click);
            // 
            // stopTradingButton
            // 
            this.stopTradingButton.Enabled = false;
            this.stopTradingButton.Location = new System.Drawing.Point(440, 44);
            this.stopTradingButton.Name = "stopTradingButton";
            this.stopTradingButton.Size = new System.Drawing.Size(110, 25);
            this.stopTradingButton.TabIndex = 12;
            this.stopTradingButton.Text = "자동매매 정지";
            this.stopTradingButton.UseVisualStyleBackColor = true;
            this.stopTradingButton.Click += new System.EventHandler(this.stopTradingButton_Click);
            // 
            // maxBuyCountTitleLabel
            // 
            this.maxBuyCountTitleLabel.AutoSize = true;
            this.maxBuyCountTitleLabel.Location = new System.Drawing.Point(570, 49);
            this.maxBuyCountTitleLabel.Name = "maxBuyCountTitleLabel";
            this.maxBuyCountTitleLabel.TabIndex = 13;
            this.maxBuyCountTitleLabel.Text = "최대매수종목수";
            // 
            // maxBuyCountNumericUpDown
            // 
            this.maxBuyCountNumericUpDown.Location = new System.Drawing.Point(670, 45);
            this.maxBuyCountNumericUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.maxBuyCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxBuyCountNumericUpDown.Name = "maxBuyCountNumericUpDown";
            this.maxBuyCountNumericUpDown.Size = new System.Drawing.Size(60, 23);
            this.maxBuyCountNumericUpDown.TabIndex = 14;
            this.maxBuyCountNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // onceAmountTitleLabel
            // 
            this.onceAmountTitleLabel.AutoSize = true;
            this.onceAmountTitleLabel.Location = new System.Drawing.Point(745, 49);
            this.onceAmountTitleLabel.Name = "onceAmountTitleLabel";
            this.onceAmountTitleLabel.TabIndex = 15;
            this.onceAmountTitleLabel.Text = "1회매수금액";
            // 
            // onceAmountLabel
            // 
            this.onceAmountLabel.Location = new System.Drawing.Point(825, 49);
            this.onceAmountLabel.Name = "onceAmountLabel";
            this.onceAmountLabel.Size = new System.Drawing.Size(100, 15);
            this.onceAmountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.onceAmountLabel.TabIndex = 16;
            this.onceAmountLabel.Text = "0";
            // 
            // reBuyCheckBox
            // 
            this.reBuyCheckBox.AutoSize = true;
            this.reBuyCheckBox.Location = new System.Drawing.Point(950, 47);
            this.reBuyCheckBox.Name = "reBuyCheckBox";
            this.reBuyCheckBox.TabIndex = 17;
            this.reBuyCheckBox.Text = "재매수허용";
            this.reBuyCheckBox.UseVisualStyleBackColor = true;
            // 
            // optionBuyTitleLabel
            // 
            this.optionBuyTitleLabel.AutoSize = true;
            this.optionBuyTitleLabel.Location = new System.Drawing.Point(12, 82);
            this.optionBuyTitleLabel.Name = "optionBuyTitleLabel";
            this.optionBuyTitleLabel.TabIndex = 18;
            this.optionBuyTitleLabel.Text = "매수호가";
            // 
            // optionBuyComboBox
            // 
            this.optionBuyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionBuyComboBox.FormattingEnabled = true;
            this.optionBuyComboBox.Items.AddRange(new object[] {
            "00:지정가",
            "03:시장가"});
            this.optionBuyComboBox.Location = new System.Drawing.Point(75, 78);
            this.optionBuyComboBox.Name = "optionBuyComboBox";
            this.optionBuyComboBox.Size = new System.Drawing.Size(100, 23);
            this.optionBuyComboBox.TabIndex = 19;
            // 
            // buyHogaNumericUpDown
            // 
            this.buyHogaNumericUpDown.Location = new System.Drawing.Point(180, 78);
            this.buyHogaNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.buyHogaNumericUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.buyHogaNumericUpDown.Name = "buyHogaNumericUpDown";
            this.buyHogaNumericUpDown.Size = new System.Drawing.Size(50, 23);
            this.buyHogaNumericUpDown.TabIndex = 20;
            // 
            // optionSellTitleLabel
            // 
            this.optionSellTitleLabel.AutoSize = true;
            this.optionSellTitleLabel.Location = new System.Drawing.Point(245, 82);
            this.optionSellTitleLabel.Name = "optionSellTitleLabel";
            this.optionSellTitleLabel.TabIndex = 21;
            this.optionSellTitleLabel.Text = "매도호가";
            // 
            // optionSellComboBox
            // 
            this.optionSellComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionSellComboBox.FormattingEnabled = true;
            this.optionSellComboBox.Items.AddRange(new object[] {
            "00:지정가",
            "03:시장가"});
            this.optionSellComboBox.Location = new System.Drawing.Point(308, 78);
            this.optionSellComboBox.Name = "optionSellComboBox";
            this.optionSellComboBox.Size = new System.Drawing.Size(100, 23);
            this.optionSellComboBox.TabIndex = 22;
            // 
            // sellHogaNumericUpDown
            // 
            this.sellHogaNumericUpDown.Location = new System.Drawing.Point(413, 78);
            this.sellHogaNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.sellHogaNumericUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.sellHogaNumericUpDown.Name = "sellHogaNumericUpDown";
            this.sellHogaNumericUpDown.Size = new System.Drawing.Size(50, 23);
            this.sellHogaNumericUpDown.TabIndex = 23;
            // 
            // delaySellCheckBox
            // 
            this.delaySellCheckBox.AutoSize = true;
            this.delaySellCheckBox.Location = new System.Drawing.Point(480, 80);
            this.delaySellCheckBox.Name = "delaySellCheckBox";
            this.delaySellCheckBox.TabIndex = 24;
            this.delaySellCheckBox.Text = "매도보류(분)";
            this.delaySellCheckBox.UseVisualStyleBackColor = true;
            // 
            // delaySellNumericUpDown
            // 
            this.delaySellNumericUpDown.Location = new System.Drawing.Point(580, 78);
            this.delaySellNumericUpDown.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.delaySellNumericUpDown.Name = "delaySellNumericUpDown";
            this.delaySellNumericUpDown.Size = new System.Drawing.Size(55, 23);
            this.delaySellNumericUpDown.TabIndex = 25;
            this.delaySellNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // timeSellCheckBox
            // 
            this.timeSellCheckBox.AutoSize = true;
            this.timeSellCheckBox.Location = new System.Drawing.Point(650, 80);
            this.timeSellCheckBox.Name = "timeSellCheckBox";
            this.timeSellCheckBox.TabIndex = 26;
            this.timeSellCheckBox.Text = "강제청산(분)";
            this.timeSellCheckBox.UseVisualStyleBackColor = true;
            // 
            // timeSellNumericUpDown
            // 
            this.timeSellNumericUpDown.Location = new System.Drawing.Point(750, 78);
            this.timeSellNumericUpDown.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.timeSellNumericUpDown.Name = "timeSellNumericUpDown";
            this.timeSellNumericUpDown.Size = new System.Drawing.Size(55, 23);
            this.timeSellNumericUpDown.TabIndex = 27;
            this.timeSellNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // amountTitleLabel1
            // 
            this.amountTitleLabel1.AutoSize = true;
            this.amountTitleLabel1.Location = new System.Drawing.Point(12, 114);
            this.amountTitleLabel1.Name = "amountTitleLabel1";
            this.amountTitleLabel1.TabIndex = 28;
            this.amountTitleLabel1.Text = "총매입금액";
            // 
            // amountLabel1
            // 
            this.amountLabel1.Location = new System.Drawing.Point(97, 114);
            this.amountLabel1.Name = "amountLabel1";
            this.amountLabel1.Size = new System.Drawing.Size(100, 15);
            this.amountLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel1.TabIndex = 29;
            this.amountLabel1.Text = "0";
            // 
            // amountTitleLabel2
            // 
            this.amountTitleLabel2.AutoSize = true;
            this.amountTitleLabel2.Location = new System.Drawing.Point(207, 114);
            this.amountTitleLabel2.Name = "amountTitleLabel2";
            this.amountTitleLabel2.TabIndex = 30;
            this.amountTitleLabel2.Text = "총평가금액";
            // 
            // amountLabel2
            // 
            this.amountLabel2.Location = new System.Drawing.Point(292, 114);
            this.amountLabel2.Name = "amountLabel2";
            this.amountLabel2.Size = new System.Drawing.Size(100, 15);
            this.amountLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel2.TabIndex = 31;
            this.amountLabel2.Text = "0";
            // 
            // amountTitleLabel3
            // 
            this.amountTitleLabel3.AutoSize = true;
            this.amountTitleLabel3.Location = new System.Drawing.Point(402, 114);
            this.amountTitleLabel3.Name = "amountTitleLabel3";
            this.amountTitleLabel3.TabIndex = 32;
            this.amountTitleLabel3.Text = "총평가손익";
            // 
            // amountLabel3
            // 
            this.amountLabel3.Location = new System.Drawing.Point(487, 114);
            this.amountLabel3.Name = "amountLabel3";
            this.amountLabel3.Size = new System.Drawing.Size(100, 15);
            this.amountLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel3.TabIndex = 33;
            this.amountLabel3.Text = "0";
            // 
            // amountTitleLabel4
            // 
            this.amountTitleLabel4.AutoSize = true;
            this.amountTitleLabel4.Location = new System.Drawing.Point(597, 114);
            this.amountTitleLabel4.Name = "amountTitleLabel4";
            this.amountTitleLabel4.TabIndex = 34;
            this.amountTitleLabel4.Text = "추정예탁자산";
            // 
            // amountLabel4
            // 
            this.amountLabel4.Location = new System.Drawing.Point(682, 114);
            this.amountLabel4.Name = "amountLabel4";
            this.amountLabel4.Size = new System.Drawing.Size(100, 15);
            this.amountLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel4.TabIndex = 35;
            this.amountLabel4.Text = "0";
            // 
            // amountTitleLabel5
            // 
            this.amountTitleLabel5.AutoSize = true;
            this.amountTitleLabel5.Location = new System.Drawing.Point(792, 114);
            this.amountTitleLabel5.Name = "amountTitleLabel5";
            this.amountTitleLabel5.TabIndex = 36;
            this.amountTitleLabel5.Text = "총수익률(%)";
            // 
            // amountLabel5
            // 
            this.amountLabel5.Location = new System.Drawing.Point(877, 114);
            this.amountLabel5.Name = "amountLabel5";
            this.amountLabel5.Size = new System.Drawing.Size(100, 15);
            this.amountLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel5.TabIndex = 37;
            this.amountLabel5.Text = "0";
            // 
            // amountTitleLabel6
            // 
            this.amountTitleLabel6.AutoSize = true;
            this.amountTitleLabel6.Location = new System.Drawing.Point(987, 114);
            this.amountTitleLabel6.Name = "amountTitleLabel6";
            this.amountTitleLabel6.TabIndex = 38;
            this.amountTitleLabel6.Text = "당일실현손익";
            // 
            // amountLabel6
            // 
            this.amountLabel6.Location = new System.Drawing.Point(1072, 114);
            this.amountLabel6.Name = "amountLabel6";
            this.amountLabel6.Size = new System.Drawing.Size(100, 15);
            this.amountLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.amountLabel6.TabIndex = 39;
            this.amountLabel6.Text = "0";
            // 
            // totalStockCountTitleLabel
            // 
            this.totalStockCountTitleLabel.AutoSize = true;
            this.totalStockCountTitleLabel.Location = new System.Drawing.Point(1182, 114);
            this.totalStockCountTitleLabel.Name = "totalStockCountTitleLabel";
            this.totalStockCountTitleLabel.TabIndex = 40;
            this.totalStockCountTitleLabel.Text = "보유종목수";
            // 
            // totalStockCountLabel
            // 
            this.totalStockCountLabel.Location = new System.Drawing.Point(1257, 114);
            this.totalStockCountLabel.Name = "totalStockCountLabel";
            this.totalStockCountLabel.Size = new System.Drawing.Size(40, 15);
            this.totalStockCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.totalStockCountLabel.TabIndex = 41;
            this.totalStockCountLabel.Text = "0";
            // 
            // stockDataGridView
            // 
            this.stockDataGridView.AllowUserToAddRows = false;
            this.stockDataGridView.AllowUserToDeleteRows = false;
            this.stockDataGridView.AllowUserToResizeRows = false;
            this.stockDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.stockDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.잔고_구분,
            this.잔고_종목코드,
            this.잔고_종목명,
            this.잔고_수익률,
            this.잔고_평가손익,
            this.잔고_현재가,
            this.잔고_매입가,
            this.잔고_보유수량,
            this.잔고_가능수량,
            this.잔고_매도,
            this.잔고_절반매도,
            this.잔고_평가금액,
            this.잔고_매입금액,
            this.잔고_수수료합,
            this.잔고_세금,
            this.잔고_목표수익율,
            this.잔고_스탑기준율,
            this.잔고_목표수익율손실,
            this.잔고_스탑기준율손실,
            this.잔고_분할매수횟수,
            this.잔고_분할매수횟수이익,
            this.잔고_분할매도횟수,
            this.잔고_분할매도횟수손실,
            this.잔고_트레이딩뷰매수횟수,
            this.잔고_매도보류,
            this.잔고_강제청산,
            this.잔고_매도제외});
            this.stockDataGridView.Location = new System.Drawing.Point(12, 140);
            this.stockDataGridView.Name = "stockDataGridView";
            this.stockDataGridView.RowHeadersVisible = false;
            this.stockDataGridView.RowTemplate.Height = 23;
            this.stockDataGridView.Size = new System.Drawing.Size(1376, 300);
            this.stockDataGridView.TabIndex = 42;
            this.stockDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.stockDataGridView_CellContentClick);
            this.stockDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.stockDataGridView_CellEndEdit);
            // 
            // outstandingDataGridView
            // 
            this.outstandingDataGridView.AllowUserToAddRows = false;
            this.outstandingDataGridView.AllowUserToDeleteRows = false;
            this.outstandingDataGridView.AllowUserToResizeRows = false;
            this.outstandingDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.outstandingDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.미체결_주문번호,
            this.미체결_종목코드,
            this.미체결_종목명,
            this.미체결_주문구분,
            this.미체결_주문수량,
            this.미체결_주문가격,
            this.미체결_미체결수량,
            this.미체결_현재가,
            this.미체결_시간,
            this.미체결_주문취소});
            this.outstandingDataGridView.Location = new System.Drawing.Point(12, 450);
            this.outstandingDataGridView.Name = "outstandingDataGridView";
            this.outstandingDataGridView.ReadOnly = true;
            this.outstandingDataGridView.RowHeadersVisible = false;
            this.outstandingDataGridView.RowTemplate.Height = 23;
            this.outstandingDataGridView.Size = new System.Drawing.Size(680, 180);
            this.outstandingDataGridView.TabIndex = 43;
            this.outstandingDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.outstandingDataGridView_CellContentClick);
            // 
            // dayDataGridView
            // 
            this.dayDataGridView.AllowUserToAddRows = false;
            this.dayDataGridView.AllowUserToDeleteRows = false;
            this.dayDataGridView.AllowUserToResizeRows = false;
            this.dayDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dayDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.당일_종목코드,
            this.당일_종목명,
            this.당일_체결량,
            this.당일_매입단가,
            this.당일_체결가,
            this.당일_당일매도손익,
            this.당일_손익율});
            this.dayDataGridView.Location = new System.Drawing.Point(700, 450);
            this.dayDataGridView.Name = "dayDataGridView";
            this.dayDataGridView.ReadOnly = true;
            this.dayDataGridView.RowHeadersVisible = false;
            this.dayDataGridView.RowTemplate.Height = 23;
            this.dayDataGridView.Size = new System.Drawing.Size(688, 180);
            this.dayDataGridView.TabIndex = 44;
            // 
            // autoDataGridView
            // 
            this.autoDataGridView.AllowUserToAddRows = false;
            this.autoDataGridView.AllowUserToDeleteRows = false;
            this.autoDataGridView.AllowUserToResizeRows = false;
            this.autoDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.autoDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.자동_시간,
            this.자동_구분,
            this.자동_종목코드,
            this.자동_종목명,
            this.자동_가격,
            this.자동_수량});
            this.autoDataGridView.Location = new System.Drawing.Point(12, 640);
            this.autoDataGridView.Name = "autoDataGridView";
            this.autoDataGridView.ReadOnly = true;
            this.autoDataGridView.RowHeadersVisible = false;
            this.autoDataGridView.RowTemplate.Height = 23;
            this.autoDataGridView.Size = new System.Drawing.Size(680, 180);
            this.autoDataGridView.TabIndex = 45;
            // 
            // messagTextBox
            // 
            this.messagTextBox.Location = new System.Drawing.Point(700, 640);
            this.messagTextBox.Name = "messagTextBox";
            this.messagTextBox.Multiline = true;
            this.messagTextBox.ReadOnly = true;
            this.messagTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messagTextBox.Size = new System.Drawing.Size(688, 180);
            this.messagTextBox.TabIndex = 46;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectionStatusLabel,
            this.mangoStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 828);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1400, 22);
            this.statusStrip.TabIndex = 47;
            // 
            // connectionStatusLabel
            // 
            this.connectionStatusLabel.Name = "connectionStatusLabel";
            this.connectionStatusLabel.Size = new System.Drawing.Size(50, 17);
            this.connectionStatusLabel.Text = "키움";
            this.connectionStatusLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // mangoStatusLabel
            // 
            this.mangoStatusLabel.Name = "mangoStatusLabel";
            this.mangoStatusLabel.Size = new System.Drawing.Size(60, 17);
            this.mangoStatusLabel.Text = "Mango";
            this.mangoStatusLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // 잔고_구분
            // 
            this.잔고_구분.HeaderText = "구분";
            this.잔고_구분.Name = "잔고_구분";
            this.잔고_구분.Width = 70;
            // 
            // 잔고_종목코드
            // 
            this.잔고_종목코드.HeaderText = "종목코드";
            this.잔고_종목코드.Name = "잔고_종목코드";
            this.잔고_종목코드.ReadOnly = true;
            this.잔고_종목코드.Width = 65;
            // 
            // 잔고_종목명
            // 
            this.잔고_종목명.HeaderText = "종목명";
            this.잔고_종목명.Name = "잔고_종목명";
            this.잔고_종목명.ReadOnly = true;
            this.잔고_종목명.Width = 100;
            // 
            // 잔고_수익률
            // 
            this.잔고_수익률.HeaderText = "수익률";
            this.잔고_수익률.Name = "잔고_수익률";
            this.잔고_수익률.ReadOnly = true;
            this.잔고_수익률.Width = 60;
            // 
            // 잔고_평가손익
            // 
            this.잔고_평가손익.HeaderText = "평가손익";
            this.잔고_평가손익.Name = "잔고_평가손익";
            this.잔고_평가손익.ReadOnly = true;
            this.잔고_평가손익.Width = 80;
            // 
            // 잔고_현재가
            // 
            this.잔고_현재가.HeaderText = "현재가";
            this.잔고_현재가.Name = "잔고_현재가";
            this.잔고_현재가.ReadOnly = true;
            this.잔고_현재가.Width = 70;
            // 
            // 잔고_매입가
            // 
            this.잔고_매입가.HeaderText = "매입가";
            this.잔고_매입가.Name = "잔고_매입가";
            this.잔고_매입가.ReadOnly = true;
            this.잔고_매입가.Width = 70;
            // 
            // 잔고_보유수량
            // 
            this.잔고_보유수량.HeaderText = "보유수량";
            this.잔고_보유수량.Name = "잔고_보유수량";
            this.잔고_보유수량.ReadOnly = true;
            this.잔고_보유수량.Width = 60;
            // 
            // 잔고_가능수량
            // 
            this.잔고_가능수량.HeaderText = "가능수량";
            this.잔고_가능수량.Name = "잔고_가능수량";
            this.잔고_가능수량.ReadOnly = true;
            this.잔고_가능수량.Width = 60;
            // 
            // 잔고_매도
            // 
            this.잔고_매도.HeaderText = "전체매도";
            this.잔고_매도.Name = "잔고_매도";
            this.잔고_매도.Width = 65;
            // 
            // 잔고_절반매도
            // 
            this.잔고_절반매도.HeaderText = "절반매도";
            this.잔고_절반매도.Name = "잔고_절반매도";
            this.잔고_절반매도.Width = 65;
            // 
            // 잔고_평가금액
            // 
            this.잔고_평가금액.HeaderText = "평가금액";
            this.잔고_평가금액.Name = "잔고_평가금액";
            this.잔고_평가금액.ReadOnly = true;
            this.잔고_평가금액.Width = 85;
            // 
            // 잔고_매입금액
            // 
            this.잔고_매입금액.HeaderText = "매입금액";
            this.잔고_매입금액.Name = "잔고_매입금액";
            this.잔고_매입금액.ReadOnly = true;
            this.잔고_매입금액.Width = 85;
            // 
            // 잔고_수수료합
            // 
            this.잔고_수수료합.HeaderText = "수수료합";
            this.잔고_수수료합.Name = "잔고_수수료합";
            this.잔고_수수료합.ReadOnly = true;
            this.잔고_수수료합.Width = 60;
            // 
            // 잔고_세금
            // 
            this.잔고_세금.HeaderText = "세금";
            this.잔고_세금.Name = "잔고_세금";
            this.잔고_세금.ReadOnly = true;
            this.잔고_세금.Width = 55;
            // 
            // 잔고_목표수익율
            // 
            this.잔고_목표수익율.HeaderText = "목표수익율";
            this.잔고_목표수익율.Name = "잔고_목표수익율";
            this.잔고_목표수익율.Width = 70;
            // 
            // 잔고_스탑기준율
            // 
            this.잔고_스탑기준율.HeaderText = "스탑기준율";
            this.잔고_스탑기준율.Name = "잔고_스탑기준율";
            this.잔고_스탑기준율.Width = 70;
            // 
            // 잔고_목표수익율손실
            // 
            this.잔고_목표수익율손실.HeaderText = "목표수익율손실";
            this.잔고_목표수익율손실.Name = "잔고_목표수익율손실";
            this.잔고_목표수익율손실.Width = 90;
            // 
            // 잔고_스탑기준율손실
            // 
            this.잔고_스탑기준율손실.HeaderText = "스탑기준율손실";
            this.잔고_스탑기준율손실.Name = "잔고_스탑기준율손실";
            this.잔고_스탑기준율손실.Width = 90;
            // 
            // 잔고_분할매수횟수
            // 
            this.잔고_분할매수횟수.HeaderText = "분할매수횟수";
            this.잔고_분할매수횟수.Name = "잔고_분할매수횟수";
            this.잔고_분할매수횟수.Width = 80;
            // 
            // 잔고_분할매수횟수이익
            // 
            this.잔고_분할매수횟수이익.HeaderText = "분할매수횟수이익";
            this.잔고_분할매수횟수이익.Name = "잔고_분할매수횟수이익";
            this.잔고_분할매수횟수이익.Width = 100;
            // 
            // 잔고_분할매도횟수
            // 
            this.잔고_분할매도횟수.HeaderText = "분할매도횟수";
            this.잔고_분할매도횟수.Name = "잔고_분할매도횟수";
            this.잔고_분할매도횟수.Width = 80;
            // 
            // 잔고_분할매도횟수손실
            // 
            this.잔고_분할매도횟수손실.HeaderText = "분할매도횟수손실";
            this.잔고_분할매도횟수손실.Name = "잔고_분할매도횟수손실";
            this.잔고_분할매도횟수손실.Width = 100;
            // 
            // 잔고_트레이딩뷰매수횟수
            // 
            this.잔고_트레이딩뷰매수횟수.HeaderText = "트레이딩뷰매수횟수";
            this.잔고_트레이딩뷰매수횟수.Name = "잔고_트레이딩뷰매수횟수";
            this.잔고_트레이딩뷰매수횟수.Width = 110;
            // 
            // 잔고_매도보류
            // 
            this.잔고_매도보류.HeaderText = "매도보류";
            this.잔고_매도보류.Name = "잔고_매도보류";
            this.잔고_매도보류.ReadOnly = true;
            this.잔고_매도보류.Width = 65;
            // 
            // 잔고_강제청산
            // 
            this.잔고_강제청산.HeaderText = "강제청산";
            this.잔고_강제청산.Name = "잔고_강제청산";
            this.잔고_강제청산.ReadOnly = true;
            this.잔고_강제청산.Width = 65;
            // 
            // 잔고_매도제외
            // 
            this.잔고_매도제외.HeaderText = "매도제외";
            this.잔고_매도제외.Name = "잔고_매도제외";
            this.잔고_매도제외.Width = 60;
            // 
            // 미체결_주문번호
            // 
            this.미체결_주문번호.HeaderText = "주문번호";
            this.미체결_주문번호.Name = "미체결_주문번호";
            this.미체결_주문번호.Width = 65;
            // 
            // 미체결_종목코드
            // 
            this.미체결_종목코드.HeaderText = "종목코드";
            this.미체결_종목코드.Name = "미체결_종목코드";
            this.미체결_종목코드.Width = 60;
            // 
            // 미체결_종목명
            // 
            this.미체결_종목명.HeaderText = "종목명";
            this.미체결_종목명.Name = "미체결_종목명";
            this.미체결_종목명.Width = 90;
            // 
            // 미체결_주문구분
            // 
            this.미체결_주문구분.HeaderText = "구분";
            this.미체결_주문구분.Name = "미체결_주문구분";
            this.미체결_주문구분.Width = 50;
            // 
            // 미체결_주문수량
            // 
            this.미체결_주문수량.HeaderText = "주문수량";
            this.미체결_주문수량.Name = "미체결_주문수량";
            this.미체결_주문수량.Width = 60;
            // 
            // 미체결_주문가격
            // 
            this.미체결_주문가격.HeaderText = "주문가격";
            this.미체결_주문가격.Name = "미체결_주문가격";
            this.미체결_주문가격.Width = 70;
            // 
            // 미체결_미체결수량
            // 
            this.미체결_미체결수량.HeaderText = "미체결";
            this.미체결_미체결수량.Name = "미체결_미체결수량";
            this.미체결_미체결수량.Width = 55;
            // 
            // 미체결_현재가
            // 
            this.미체결_현재가.HeaderText = "현재가";
            this.미체결_현재가.Name = "미체결_현재가";
            this.미체결_현재가.Width = 70;
            // 
            // 미체결_시간
            // 
            this.미체결_시간.HeaderText = "시간";
            this.미체결_시간.Name = "미체결_시간";
            this.미체결_시간.Width = 60;
            // 
            // 미체결_주문취소
            // 
            this.미체결_주문취소.HeaderText = "주문취소";
            this.미체결_주문취소.Name = "미체결_주문취소";
            this.미체결_주문취소.Width = 65;
            // 
            // 당일_종목코드
            // 
            this.당일_종목코드.HeaderText = "종목코드";
            this.당일_종목코드.Name = "당일_종목코드";
            this.당일_종목코드.Width = 65;
            // 
            // 당일_종목명
            // 
            this.당일_종목명.HeaderText = "종목명";
            this.당일_종목명.Name = "당일_종목명";
            this.당일_종목명.Width = 100;
            // 
            // 당일_체결량
            // 
            this.당일_체결량.HeaderText = "체결량";
            this.당일_체결량.Name = "당일_체결량";
            this.당일_체결량.Width = 70;
            // 
            // 당일_매입단가
            // 
            this.당일_매입단가.HeaderText = "매입단가";
            this.당일_매입단가.Name = "당일_매입단가";
            this.당일_매입단가.Width = 85;
            // 
            // 당일_체결가
            // 
            this.당일_체결가.HeaderText = "체결가";
            this.당일_체결가.Name = "당일_체결가";
            this.당일_체결가.Width = 85;
            // 
            // 당일_당일매도손익
            // 
            this.당일_당일매도손익.HeaderText = "당일매도손익";
            this.당일_당일매도손익.Name = "당일_당일매도손익";
            this.당일_당일매도손익.Width = 100;
            // 
            // 당일_손익율
            // 
            this.당일_손익율.HeaderText = "손익율";
            this.당일_손익율.Name = "당일_손익율";
            this.당일_손익율.Width = 70;
            // 
            // 자동_시간
            // 
            this.자동_시간.HeaderText = "시간";
            this.자동_시간.Name = "자동_시간";
            this.자동_시간.Width = 70;
            // 
            // 자동_구분
            // 
            this.자동_구분.HeaderText = "구분";
            this.자동_구분.Name = "자동_구분";
            this.자동_구분.Width = 90;
            // 
            // 자동_종목코드
            // 
            this.자동_종목코드.HeaderText = "종목코드";
            this.자동_종목코드.Name = "자동_종목코드";
            this.자동_종목코드.Width = 70;
            // 
            // 자동_종목명
            // 
            this.자동_종목명.HeaderText = "종목명";
            this.자동_종목명.Name = "자동_종목명";
            this.자동_종목명.Width = 120;
            // 
            // 자동_가격
            // 
            this.자동_가격.HeaderText = "가격";
            this.자동_가격.Name = "자동_가격";
            this.자동_가격.Width = 90;
            // 
            // 자동_수량
            // 
            this.자동_수량.HeaderText = "수량";
            this.자동_수량.Name = "자동_수량";
            this.자동_수량.Width = 70;
            // 
            // blinkTimer
            // 
            this.blinkTimer.Interval = 500;
            this.blinkTimer.Tick += new System.EventHandler(this.blinkTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1400, 850);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.messagTextBox);
            this.Controls.Add(this.autoDataGridView);
            this.Controls.Add(this.dayDataGridView);
            this.Controls.Add(this.outstandingDataGridView);
            this.Controls.Add(this.stockDataGridView);
            this.Controls.Add(this.totalStockCountLabel);
            this.Controls.Add(this.totalStockCountTitleLabel);
            this.Controls.Add(this.amountLabel6);
            this.Controls.Add(this.amountTitleLabel6);
            this.Controls.Add(this.amountLabel5);
            this.Controls.Add(this.amountTitleLabel5);
            this.Controls.Add(this.amountLabel4);
            this.Controls.Add(this.amountTitleLabel4);
            this.Controls.Add(this.amountLabel3);
            this.Controls.Add(this.amountTitleLabel3);
            this.Controls.Add(this.amountLabel2);
            this.Controls.Add(this.amountTitleLabel2);
            this.Controls.Add(this.amountLabel1);
            this.Controls.Add(this.amountTitleLabel1);
            this.Controls.Add(this.timeSellNumericUpDown);
            this.Controls.Add(this.timeSellCheckBox);
            this.Controls.Add(this.delaySellNumericUpDown);
            this.Controls.Add(this.delaySellCheckBox);
            this.Controls.Add(this.sellHogaNumericUpDown);
            this.Controls.Add(this.optionSellComboBox);
            this.Controls.Add(this.optionSellTitleLabel);
            this.Controls.Add(this.buyHogaNumericUpDown);
            this.Controls.Add(this.optionBuyComboBox);
            this.Controls.Add(this.optionBuyTitleLabel);
            this.Controls.Add(this.reBuyCheckBox);
            this.Controls.Add(this.onceAmountLabel);
            this.Controls.Add(this.onceAmountTitleLabel);
            this.Controls.Add(this.maxBuyCountNumericUpDown);
            this.Controls.Add(this.maxBuyCountTitleLabel);
            this.Controls.Add(this.stopTradingButton);
            this.Controls.Add(this.startTradingButton);
            this.Controls.Add(this.buyConditionComboBox);
            this.Controls.Add(this.buyConditionTitleLabel);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.requestAccountButton);
            this.Controls.Add(this.accountComboBox);
            this.Controls.Add(this.accountTitleLabel);
            this.Controls.Add(this.loginButton);
            this.Controls.Add(this.secretKeyTextBox);
            this.Controls.Add(this.secretKeyTitleLabel);
            this.Controls.Add(this.appKeyTextBox);
            this.Controls.Add(this.appKeyTitleLabel);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LannoNix";
            ((System.ComponentModel.ISupportInitialize)(this.stockDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBuyCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buyHogaNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sellHogaNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delaySellNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSellNumericUpDown)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label appKeyTitleLabel;
        private System.Windows.Forms.TextBox appKeyTextBox;
        private System.Windows.Forms.Label secretKeyTitleLabel;
        private System.Windows.Forms.TextBox secretKeyTextBox;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.Label accountTitleLabel;
        private System.Windows.Forms.ComboBox accountComboBox;
        private System.Windows.Forms.Button requestAccountButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Label buyConditionTitleLabel;
        private System.Windows.Forms.ComboBox buyConditionComboBox;
        private System.Windows.Forms.Button startTradingButton;
        private System.Windows.Forms.Button stopTradingButton;
        private System.Windows.Forms.Label maxBuyCountTitleLabel;
        private System.Windows.Forms.NumericUpDown maxBuyCountNumericUpDown;
        private System.Windows.Forms.Label onceAmountTitleLabel;
        private System.Windows.Forms.Label onceAmountLabel;
        private System.Windows.Forms.CheckBox reBuyCheckBox;
        private System.Windows.Forms.Label optionBuyTitleLabel;
        private System.Windows.Forms.ComboBox optionBuyComboBox;
        private System.Windows.Forms.NumericUpDown buyHogaNumericUpDown;
        private System.Windows.Forms.Label optionSellTitleLabel;
        private System.Windows.Forms.ComboBox optionSellComboBox;
        private System.Windows.Forms.NumericUpDown sellHogaNumericUpDown;
        private System.Windows.Forms.CheckBox delaySellCheckBox;
        private System.Windows.Forms.NumericUpDown delaySellNumericUpDown;
        private System.Windows.Forms.CheckBox timeSellCheckBox;
        private System.Windows.Forms.NumericUpDown timeSellNumericUpDown;
        private System.Windows.Forms.Label amountTitleLabel1;
        private System.Windows.Forms.Label amountLabel1;
        private System.Windows.Forms.Label amountTitleLabel2;
        private System.Windows.Forms.Label amountLabel2;
        private System.Windows.Forms.Label amountTitleLabel3;
        private System.Windows.Forms.Label amountLabel3;
        private System.Windows.Forms.Label amountTitleLabel4;
        private System.Windows.Forms.Label amountLabel4;
        private System.Windows.Forms.Label amountTitleLabel5;
        private System.Windows.Forms.Label amountLabel5;
        private System.Windows.Forms.Label amountTitleLabel6;
        private System.Windows.Forms.Label amountLabel6;
        private System.Windows.Forms.Label totalStockCountTitleLabel;
        private System.Windows.Forms.Label totalStockCountLabel;
        private System.Windows.Forms.DataGridView stockDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_구분;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_종목코드;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_종목명;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_수익률;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_평가손익;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_현재가;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_매입가;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_보유수량;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_가능수량;
        private System.Windows.Forms.DataGridViewButtonColumn 잔고_매도;
        private System.Windows.Forms.DataGridViewButtonColumn 잔고_절반매도;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_평가금액;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_매입금액;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_수수료합;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_세금;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_목표수익율;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_스탑기준율;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_목표수익율손실;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_스탑기준율손실;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_분할매수횟수;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_분할매수횟수이익;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_분할매도횟수;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_분할매도횟수손실;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_트레이딩뷰매수횟수;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_매도보류;
        private System.Windows.Forms.DataGridViewTextBoxColumn 잔고_강제청산;
        private System.Windows.Forms.DataGridViewCheckBoxColumn 잔고_매도제외;
        private System.Windows.Forms.DataGridView outstandingDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_주문번호;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_종목코드;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_종목명;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_주문구분;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_주문수량;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_주문가격;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_미체결수량;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_현재가;
        private System.Windows.Forms.DataGridViewTextBoxColumn 미체결_시간;
        private System.Windows.Forms.DataGridViewButtonColumn 미체결_주문취소;
        private System.Windows.Forms.DataGridView dayDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_종목코드;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_종목명;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_체결량;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_매입단가;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_체결가;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_당일매도손익;
        private System.Windows.Forms.DataGridViewTextBoxColumn 당일_손익율;
        private System.Windows.Forms.DataGridView autoDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_시간;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_구분;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_종목코드;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_종목명;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_가격;
        private System.Windows.Forms.DataGridViewTextBoxColumn 자동_수량;
        private System.Windows.Forms.TextBox messagTextBox;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel connectionStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel mangoStatusLabel;
        private System.Windows.Forms.Timer blinkTimer;
    }
}
