using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LannoNix
{
    /// <summary>
    /// KiwoomApiAdapter — 키움 REST API + WebSocket 을 AxKHOpenAPI 호환 구조로.
    ///
    /// 이벤트 발행(OnEventConnect·OnReceiveRealCondition 등)은 등록된 Control의
    /// UI 스레드에서 발행된다. MainForm은 생성 직후 SetUiControl(this)를 호출할 것.
    /// 미설정 시 워커 스레드에서 직접 발행되므로 UI 갱신 시 InvokeRequired 필요.
    /// </summary>
    public class KiwoomApiAdapter
    {
        private System.Windows.Forms.Control _uiControl;

        /// <summary>이벤트 발행 시 UI 스레드로 마샬링. UI Control 미설정이면 워커 스레드.</summary>
        private void FireOnUI(Action action)
        {
            // Before the handle exists, BeginInvoke cannot be used, so the handler runs on the
            // calling thread; handlers must then use InvokeRequired themselves.
            if (_uiControl != null && _uiControl.IsHandleCreated)
            {
                // BeginInvoke does not wait, so a handler may run after this method and its caller
                // have returned; the caller therefore copies values into locals before the lambda.
                if (_uiControl.InvokeRequired) _uiControl.BeginInvoke(action);
                else action();
            }
            else
            {
                action();
            }
        }
        public void SetUiControl(System.Windows.Forms.Control control) => _uiControl = control;

        private readonly KiwoomRestService _rest = new KiwoomRestService();
        private readonly KiwoomWebSocketService _ws = new KiwoomWebSocketService();

        // ── WS 재연결은 Adapter가 전담 ─────
        // WS.OnDisconnected → Adapter.StartReconnectLoopAsync() 한 곳에서만 처리.
        // 중복 재연결 방지를 위해 _reconnecting 플래그로 1개만 실행.
        private bool _reconnecting;   // 재연결 중복 방지
        private readonly object _reconnectLock = new object();
        // 자동 재연결 활성화 플래그 — 자동매매 시작 시 true, 정지 시 false
        private volatile bool _autoReconnect;

        /// <summary>자동 재연결 활성화 여부. 자동매매 시작/정지 시 설정.</summary>
        public bool AutoReconnectEnabled { get => _autoReconnect; set => _autoReconnect = value; }

        /// <summary>운영시간 외에는 자동 재연결을 시도하지 않음. (TR 운영 07:00~20:00)</summary>
        private const int ACTIVE_HOUR_START = 7;
        private const int ACTIVE_HOUR_END   = 20;
        private static bool IsWithinActiveHours()
        {
            int h = DateTime.Now.Hour;
            // The hour is checked against local time on this machine: 7 is inside and 20 is
            // outside, so 19:59 reconnects and 20:00 does not.
            return h >= ACTIVE_HOUR_START && h < ACTIVE_HOUR_END;
        }

        // ── 토큰 만료 사전 갱신 (만료 30분 전) ──
        private System.Threading.Timer _tokenRefreshTimer;
        /// <summary>
        /// 300,000 ms, so with a 30-minute margin a token is renewed about 25 to 30 minutes before
        /// it expires.
        /// </summary>
        private const int TOKEN_REFRESH_CHECK_MS = 5 * 60_000;   // 5분마다 체크
        private const int TOKEN_REFRESH_MARGIN_MIN = 30;          // 만료 30분 전 갱신

        // ── WebSocket 서비스 ──
        /// <summary>WebSocket 서비스 인스턴스 — 외부에서 직접 사용.</summary>
        public KiwoomWebSocketService Ws => _ws;

        private string _userName = "";          // 현재 채워지는 경로 없음
        private string _userId = "";
        private string _accList = "";           // 로그인 과정에서 클래스 값으로 보관 — hts OCX CommConnect와 무관
        private string _conditionNameList = ""; // CNSRLST 파싱 결과를 adapter에 캐시
        private bool _conditionVerReceived;     // 조건식 목록 응답 수신 여부

        public KiwoomApiAdapter()
        {
            // WebSocket 이벤트를 UI 이벤트로 포워딩 (실패해도 안전하게)
            _ws.OnReceiveRealCondition += (s, e) => FireOnUI(() => OnReceiveRealCondition?.Invoke(this, e));
            _ws.OnReceiveConditionList += (s, nameList) =>
            {
                _conditionVerReceived = true;
                _conditionNameList = nameList ?? "";
                Console.WriteLine("[Adapter] OnReceiveConditionList: " + (nameList ?? "(null)"));
                // lRet is 1 for a non-empty ';'-separated list; "a;b;c" gives nGetConditionCnt 3.
                // Empty or null gives 0 and 0.
                FireOnUI(() => OnReceiveConditionVer?.Invoke(this,
                    new KiwoomReceiveConditionVerArgs { lRet = string.IsNullOrEmpty(nameList) ? 0 : 1, nGetConditionCnt = string.IsNullOrEmpty(nameList) ? 0 : nameList.Split(';').Length }));
            };
            _ws.OnConnectionStatus += (s, e) =>
            {
                FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
                {
                    sScrNo = "",
                    sRQName = "WebSocket",
                    sTrCode = e.IsConnected ? "연결" : (e.IsError ? "오류" : "끊김"),
                    sMsg = e.Message
                }));
            };
            // 모든 WS 끊김은 OnDisconnected 발행. UI·상태는 Adapter.StartReconnectLoopAsync()에서만 갱신.
            _ws.OnDisconnected += (s, reason) =>
            {
                // The task is discarded, so its result is not awaited here; exceptions inside the
                // per-attempt try are logged through NotifyWsStatus, and the rest of the loop body
                // only returns.
                _ = StartReconnectLoopAsync(reason); // 비동기 재연결 (백그라운드)
            };
        }

        public async Task CommConnectAsync(string appKey, string secretKey)
        {
            try
            {
                var error = await _rest.Login(appKey, secretKey);
                if (error != null)
                {
                    // Copied into a local so the closure passed to FireOnUI does not read _rest
                    // later, after another Login may have changed LoginReturnCode.
                    int code = _rest.LoginReturnCode;
                    FireOnUI(() => OnEventConnect?.Invoke(this, new KiwoomEventConnectArgs { ReturnCode = code, ReturnMsg = error }));
                    return;
                }

                // ACCLIST 캐시 — 인터페이스 호환을 위해 클래스 값으로만 보관 (실제 주문은 _rest.GetAccountNumber 사용)
                string acc = await _rest.GetAccountNumber();
                if (!string.IsNullOrEmpty(acc)) _accList = acc;

                // WebSocket 연결 — access_token 사용 (appKey/secretKey 아님)
                Console.WriteLine("[Adapter] WebSocket 연결 시작 (AccessToken 사용)");
                bool wsOk = await _ws.ConnectAsync(_rest.AccessToken);
                // A WebSocket failure does not fail the login: OnEventConnect still reports
                // ReturnCode 0 and the token timer still starts, but conditions and real-time
                // feeds stay unavailable.
                if (!wsOk)
                {
                    Console.WriteLine("[Adapter] WebSocket 접속허용 실패 — 실시간 기능 사용 불가");
                }
                else
                {
                    // 주문/체결 실시간 수신 등록 (type:00)
                    await _ws.SubscribeOrderNotify(_accList);
                    Console.WriteLine("[Adapter] 주문/체결 실시간 구독 완료 (type:00)");
                }

                FireOnUI(() => OnEventConnect?.Invoke(this, new KiwoomEventConnectArgs { ReturnCode = 0 }));
                // Runs only after a successful REST login; a failed login returns first, so no
                // renewal timer is started.
                StartTokenRefreshTimer();
            }
            catch (Exception ex)
            {
                FireOnUI(() => OnEventConnect?.Invoke(this, new KiwoomEventConnectArgs { ReturnCode = -1, ReturnMsg = ex.Message }));
            }
        }

        public string GetLoginInfo(string tag)
        {
            switch (tag)
            {
                case "USER_NAME": return _userName;
                case "USER_ID": return _userId;
                case "ACCLIST":
                case "ACCNO": return _accList;
                default: return "";
            }
        }

        public event EventHandler<KiwoomEventConnectArgs> OnEventConnect;
        public event EventHandler<KiwoomReceiveConditionVerArgs> OnReceiveConditionVer;
        public event EventHandler<KiwoomReceiveTrConditionArgs> OnReceiveTrCondition;
        public event EventHandler<KiwoomReceiveRealConditionArgs> OnReceiveRealCondition;
        public event EventHandler<KiwoomReceiveMsgArgs> OnReceiveMsg;
        /// <summary>
        /// Always returns 1 right away; the real result comes later through OnReceiveConditionVer,
        /// either from the server list or from the timeout or not-connected path.
        /// </summary>
        public int GetConditionLoad()
        {
            LoadConditionsAsync();
            return 1;
        }

        private async Task LoadConditionsAsync()
        {
            // Reset before the request so that an earlier list does not end the wait at once.
            _conditionVerReceived = false;
            Console.WriteLine("[Adapter] LoadConditionsAsync IsConnected=" + _ws.IsConnected);

            if (_ws.IsConnected)
            {
                // WebSocket으로 조건식 목록 요청
                await _ws.RequestConditionList();

                // 응답 대기 (최대 30초)
                for (int try_ = 0; try_ < 300; try_++)
                {
                    if (_conditionVerReceived) break;
                    await Task.Delay(100);
                }

                if (!_conditionVerReceived)
                {
                    Console.WriteLine("[Adapter] CNSRLST 응답 없음 — 조건식 없이 진행");
                    _conditionNameList = "";
                    _conditionVerReceived = true;
                    FireOnUI(() => OnReceiveConditionVer?.Invoke(this, new KiwoomReceiveConditionVerArgs { lRet = 0, nGetConditionCnt = 0 }));
                }
            }
            else
            {
                Console.WriteLine("[Adapter] WebSocket 미연결 — 조건식 로드 불가");
                FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs { sScrNo = "", sRQName = "조건식로드", sTrCode = "", sMsg = "WebSocket 미연결 — 조건식 목록 조회 불가" }));
                FireOnUI(() => OnReceiveConditionVer?.Invoke(this, new KiwoomReceiveConditionVerArgs { lRet = 0 }));
            }
        }


        public string GetConditionNameList() => _conditionNameList;

        public int SendCondition(string scrNo, string condName, int condIndex, int searchType)
        {
            SendConditionAsync(scrNo, condName, condIndex, searchType);
            return 1;
        }

        private async Task SendConditionAsync(string scrNo, string condName, int condIndex, int searchType)
        {
            // REST로 초기 조회
            string codeList = await _rest.SearchConditionInitial(condIndex, condName);

            // With an empty initial result no TR event is raised, but a real-time subscription
            // with searchType 1 still goes ahead.
            if (!string.IsNullOrEmpty(codeList))
            {
                FireOnUI(() => OnReceiveTrCondition?.Invoke(this,
                    new KiwoomReceiveTrConditionArgs
                    {
                        sScrNo = scrNo,
                        strCodeList = codeList,
                        strConditionName = condName,
                        nIndex = condIndex,
                        nNext = 0
                    }));
            }

            // searchType == 1 이면 실시간 변경 신호 구독 시작
            if (searchType == 1)
            {
                await _ws.SubscribeCondition(condIndex, condName);
            }
        }

        public void SendConditionStop(string scrNo, string condName, int condIndex)
        {
            _ws.UnsubscribeCondition(condIndex, condName);
        }

        /// <summary>
        /// 키움 REST API 직접 접근이 필요한 경우 사용.
        /// </summary>
        public KiwoomRestService Rest => _rest;

        /// <summary>
        /// Always returns 0 before the order is sent; success or failure arrives later as
        /// OnReceiveMsg with sTrCode "주문".
        /// </summary>
        public int SendOrder(string rqName, string scrNo, string accNo, int orderType, string stockCode, int qty, int price, string hogaGb, string orgOrderNo)
        {
            SendOrderAsync(rqName, scrNo, accNo, orderType, stockCode, qty, price, hogaGb, orgOrderNo);
            return 0; // 즉시 반환 (비동기)
        }

        private async Task SendOrderAsync(string rqName, string scrNo, string accNo, int orderType, string stockCode, int qty, int price, string hogaGb, string orgOrderNo)
        {
            string result;

            // 정정/취소
            if (orderType == 3 || orderType == 4)
            {
                result = await _rest.CancelOrder(accNo, orgOrderNo, stockCode, qty);
            }
            else
            {
                result = await _rest.SendOrder(accNo, orderType, stockCode, qty, price, hogaGb, orgOrderNo);
            }

            // Read right after the await, so an order finishing at the same time could overwrite
            // these shared fields before they are read.
            string retMsg = _rest.LastReturnMsg;
            string retCode = _rest.LastReturnCode;

            // 주문 결과를 OnReceiveMsg로 전달
            string msg;
            if (result != null)
                msg = $"주문성공[{result}]{(string.IsNullOrEmpty(retMsg) ? "" : " " + retMsg)}";
            else
            {
                string codePart = string.IsNullOrEmpty(retCode) ? "" : $"[{retCode}] ";
                msg = $"주문실패 {codePart}{retMsg}";
            }
            FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
            {
                sScrNo = scrNo,
                sRQName = rqName,
                sTrCode = "주문",
                sMsg = msg
            }));
        }

        public int SetRealReg(string scrNo, string codeList, string fids, string optType)
        {
            // fids and optType are ignored; an empty or null list subscribes nothing and still
            // returns 0.
            if (string.IsNullOrEmpty(codeList)) return 0;

            _ws.SubscribeRealPriceList(codeList.Split(';'));
            return 0;
        }

        public string GetMasterCodeName(string stockCode)
        {
            return _rest.GetCachedCodeName(KV.Code(stockCode));
        }

        /// <summary>비동기 버전 — 캐시 미스 시 서버에서 종목명을 조회.</summary>
        public async Task<string> GetMasterCodeNameAsync(string stockCode)
        {
            string raw  = KV.Code(stockCode);
            string name = _rest.GetCachedCodeName(raw);
            // The cache is taken to return the code itself on a miss; only then is the server
            // asked.
            if (name != raw) return name;   // 캐시 hit
            return await _rest.GetStockName(raw);
        }

        public string GetCodeListByMarket(string market)
        {
            // 비동기로 종목 리스트 로드 → 완료 시 events로 전달
            LoadCodeListAsync(market);
            return ""; // events 기반으로 처리
        }

        public event EventHandler<KiwoomCodeListLoadedArgs> OnCodeListLoaded;

        private async Task LoadCodeListAsync(string market)
        {
            var root = await _rest.GetMarketCodeList(market);
            // The list is read from the first of output, stk_list or data that is an array; if
            // none is, nothing is raised and listeners wait with no result.
            var list = root["output"] as JArray ?? root["stk_list"] as JArray ?? root["data"] as JArray;
            if (list == null) return;

            var items = new List<CodeListItem>();
            foreach (JObject item in list)
            {
                var rawCode = item["stk_cd"]?.ToString() ?? item["pdno"]?.ToString() ?? item["stk_code"]?.ToString();
                var code = KV.Code(rawCode);  // 서버원본값 → 순수 코드
                var name = item["stk_nm"]?.ToString() ?? item["prdt_name"]?.ToString() ?? item["stk_name"]?.ToString() ?? "";
                if (!string.IsNullOrEmpty(code))
                {
                    // 코드 → 종목명 캐시 저장
                    _rest.SetCodeNameCache(code, name);
                    items.Add(new CodeListItem { Code = code, Name = name });
                }
            }

            // Codes 60 and 70 both map to "ETN"; an unknown code is passed on as it is.
            string mktName = market == "0" ? "KOSPI"
                           : market == "10" ? "KOSDAQ"
                           : market == "8"  ? "ETF"
                           : market == "60" || market == "70" ? "ETN"
                           : market;
            Console.WriteLine($"[Adapter] GetMarketCodeList {mktName} {items.Count}개 로드 완료");
            FireOnUI(() => OnCodeListLoaded?.Invoke(this, new KiwoomCodeListLoadedArgs { Market = mktName, Items = items }));
        }

        // ── 자동 재연결 루프 ──────────────────────────
        // 지수 백오프: 3s → 5s → 10s → 20s → 30s → 60s … 무한 반복
        // 재연결 성공 시 전체 구독 자동 복원
        private async Task StartReconnectLoopAsync(string reason)
        {
            // 자동 재연결이 꺼진 상태(수동 종료)에서는 절대 자동으로 연결하지 않음.
            if (!_autoReconnect) return;
            // The flag is checked and set under a lock shared with the token renewal, so of two
            // starts at the same moment on different threads only one gets past.
            lock (_reconnectLock)
            {
                if (_reconnecting) return; // 중복 재연결 방지
                _reconnecting = true;
            }

            try
            {
                // 운영시간 외에는 자동 재연결 안 함 — 사용자 안내만
                if (!IsWithinActiveHours())
                {
                    string outMsg = "WebSocket 연결이 끊어졌습니다.\n" +
                        $"사유: {reason}\n\n" +
                        $"현재 운영시간({ACTIVE_HOUR_START}:00 ~ {ACTIVE_HOUR_END}:00) 외라서\n" +
                        "자동 재연결을 진행하지 않습니다.\n\n" +
                        "다시 사용하시려면 [키움 로그인] 버튼을 눌러 재로그인 해주세요.";
                    NotifyWsStatus("끊김", $"운영시간 외({ACTIVE_HOUR_START}~{ACTIVE_HOUR_END}시) — 자동 재연결 안 함");
                    ShowDisconnectWarning("WebSocket 연결 끊김 (운영시간 외)", outMsg);
                    return;
                }

                NotifyWsStatus("재연결", $"자동 재연결 시작 — 사유: {reason}");
                int[] delaysSec = { 3, 5, 10, 20, 30, 60 };
                int attempt = 0;
                while (true)
                {
                    // 안내 창이 떠있는 동안 사용자가 OFF하면 루프 중단
                    if (!_autoReconnect)
                    {
                        NotifyWsStatus("끊김", "자동매매 중지 상태 — 재연결 루프 중단");
                        return;
                    }
                    if (!IsWithinActiveHours())
                    {
                        // 운영시간 종료 시 중단 — 재로그인 안내
                        string outMsg = "재연결 시도 중 운영시간이 종료되어 중단합니다.\n\n" +
                            "다시 사용하시려면 [키움 로그인] 버튼을 눌러 재로그인 해주세요.";
                        NotifyWsStatus("끊김", "운영시간 종료 — 재연결 루프 중단");
                        ShowDisconnectWarning("WebSocket 재연결 중단 (운영시간 외)", outMsg);
                        return;
                    }

                    // attempt++ runs before the log line, so the first try waits delaysSec[0]=3s
                    // and is logged as #1; from the sixth try on the index stays at 5, so every
                    // later wait is 60s and the loop never gives up on its own.
                    int delay = delaysSec[Math.Min(attempt++, delaysSec.Length - 1)];
                    NotifyWsStatus("재연결", $"시도 #{attempt} — {delay}초 대기");
                    
                    await Task.Delay(delay * 1000);

                    try
                    {
                        // 저장된 키가 있으면 토큰 새로 발급
                        if (!string.IsNullOrEmpty(_rest.AppKey) && !string.IsNullOrEmpty(_rest.SecretKey))
                        {
                            string loginErr = await _rest.Login(_rest.AppKey, _rest.SecretKey);
                            if (loginErr != null)
                            {
                                NotifyWsStatus("오류", $"재연결 시도 #{attempt} 토큰 갱신 실패: {loginErr}");
                                // Skips the WebSocket attempt with a stale token; continue goes back to
                                // the loop top, so the hours and auto-reconnect checks run again
                                // before the next, longer wait.
                                continue;
                            }
                        }
                        // ws.ConnectAsync는 접속허용(LOGIN) 성공까지 대기하며 실패 시 false
                        if (!await _ws.ConnectAsync(_rest.AccessToken))
                        {
                            NotifyWsStatus("오류", $"재연결 시도 #{attempt} WebSocket 연결 실패");
                            continue;
                        }

                        // WS 세션이 끊겼으므로 재연결 후 전체 구독 복원
                        await _ws.ResubscribeAllAsync();

                        NotifyWsStatus("연결", $"자동 재연결 성공 (#{attempt})");
                        return; // 성공 — 재연결 루프 종료
                    }
                    catch (Exception ex)
                    {
                        NotifyWsStatus("오류", $"재연결 시도 #{attempt} 예외: {ex.Message}");
                    }
                }
            }
            finally
            {
                // Cleared on every exit path, including out-of-hours and auto-reconnect-off
                // returns, so the next OnDisconnected can start a new loop.
                _reconnecting = false;
            }
        }

        /// <summary>끊김 안내 창 — 호출 스레드를 막지 않도록 별도 STA 스레드에서 표시.</summary>
        private void ShowDisconnectWarning(string title, string body)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    System.Windows.Forms.MessageBox.Show(body, title,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[Adapter] ShowDisconnectWarning 예외: " + ex.Message);
                }
            });
            // MessageBox needs an STA thread; a background thread lets the process exit while the
            // box is still open.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void StartTokenRefreshTimer()
        {
            _tokenRefreshTimer?.Dispose();
            _tokenRefreshTimer = new System.Threading.Timer(_ => CheckTokenExpiry(), null,
                TOKEN_REFRESH_CHECK_MS, TOKEN_REFRESH_CHECK_MS);
        }

        /// <summary>
        /// async void is needed because Timer takes a void callback; the outer catch keeps an
        /// exception from ending the process.
        /// </summary>
        private async void CheckTokenExpiry()
        {
            try
            {
                if (!_autoReconnect) return;   // 자동매매 꺼진 상태 — 사전 갱신 skip
                if (!IsWithinActiveHours()) return; // 운영시간 외 skip
                if (_reconnecting) return;     // 재연결 중이면 재로그인 skip
                var at = _rest.TokenExpiresAt;
                if (at == null) return;
                // A token expiring at 10:40 checked at 10:12 gives 28 minutes, which is within the
                // 30-minute margin, so renewal starts.
                double minutesLeft = (at.Value - DateTime.Now).TotalMinutes;
                if (minutesLeft > TOKEN_REFRESH_MARGIN_MIN) return;

                FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
                {
                    sScrNo = "", sRQName = "WebSocket", sTrCode = "재연결", 
                    sMsg = $"토큰 만료 {(int)minutesLeft}분 전 — 사전 갱신 시작"
                }));
                // The token-refresh path sets the same flag as the reconnect loop, so a disconnect
                // raised by _ws.Disconnect() below returns early from StartReconnectLoopAsync
                // instead of starting a second connection.
                lock (_reconnectLock)
                {
                    if (_reconnecting) return;
                    _reconnecting = true;
                }
                try
                {
                    // 1) 토큰 갱신 (AppKey/SecretKey로 재발급)
                    string err = await _rest.Login(_rest.AppKey, _rest.SecretKey);
                    if (err != null)
                    {
                        FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
                        {
                            sScrNo = "", sRQName = "WebSocket", sTrCode = "오류", 
                            sMsg = "토큰 사전 갱신 실패: " + err
                        }));
                        return;
                    }

                    // 2) WS 재연결 (갱신된 토큰으로)
                    _ws.Disconnect();
                    // Gives the old socket time to close before a new connection is opened with
                    // the renewed token.
                    await Task.Delay(500); // 정리 대기
                    if (!await _ws.ConnectAsync(_rest.AccessToken))
                    {
                        FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
                        {
                            sScrNo = "", sRQName = "WebSocket", sTrCode = "오류",
                            sMsg = "토큰 사전 갱신 후 WS 재연결 실패"
                        }));
                        // The old socket was closed on purpose and raised no disconnect, and the
                        // renewed token stops later checks, so the reconnect loop takes over here.
                        _reconnecting = false;
                        await StartReconnectLoopAsync("토큰 사전 갱신 후 WS 재연결 실패");
                        return;
                    }

                    // 3) 구독 전체 복구
                    await _ws.ResubscribeAllAsync();

                    FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
                    {
                        sScrNo = "", sRQName = "WebSocket", sTrCode = "연결",
                        sMsg = "토큰 사전 갱신 + 구독 복구 완료 (다음 만료: " + _rest.TokenExpiresAt + ")"
                    }));
                }
                finally
                {
                    _reconnecting = false;
                }
            }
            catch (Exception ex)
            {
                // 사전 갱신은 보조 — 실패해도 다음 5분 후 재시도
                Console.WriteLine("[Adapter] CheckTokenExpiry 예외: " + ex.Message);
            }
        }

        /// <summary>토큰을 재발급하고, 성공하면 갱신된 토큰으로 WS 연결을 시도.</summary>
        public async Task RefreshTokenIfNeeded()
        {
            // 백그라운드 5분 타이머와 별개의 안전망
            if (await _rest.Login(_rest.AppKey, _rest.SecretKey) == null)
            {
                // _ws 상태 갱신 여부 알려주는 API가 명확치 않아 안전하게 ConnectAsync 시도
                await _ws.ConnectAsync(_rest.AccessToken);
            }
        }

        private void NotifyWsStatus(string trCode, string msg)
        {
            FireOnUI(() => OnReceiveMsg?.Invoke(this, new KiwoomReceiveMsgArgs
            {
                sScrNo = "", sRQName = "WebSocket", sTrCode = trCode, sMsg = msg
            }));
        }
    }
}
