/*
 * Connects a ClientWebSocket to a URL taken from an environment variable (or a built-in default),
 * logs in with an access token, and then runs a background receive loop that joins frames into
 * JSON text messages and routes each one by its "trnm" field to parsers that raise typed events
 * for live prices, order notifications, condition-search hits and condition lists. Subscription
 * methods send REG/REMOVE or CNSR* messages and also record what was requested, so
 * ResubscribeAllAsync can replay everything after a fresh ConnectAsync. Connection loss is
 * reported in two places: a watchdog timer started after login, and the exit path of the receive
 * loop. Both go through NotifyStatus and OnDisconnected, and Disconnect sets a flag that
 * suppresses the reconnect signal. Every outgoing message goes through Send, which silently drops
 * it unless the socket is open, so subscriptions made before a successful connect only reach the
 * server through a later resubscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using LannoNix;

namespace LannoNix
{
    public class KiwoomWebSocketService
    {
        /// <summary>
        /// Read once when the type is initialised, so changing the environment variable later has
        /// no effect on running code.
        /// </summary>
        private static readonly string WS_URL = Environment.GetEnvironmentVariable("KIWOOM_WS_URL") ?? "wss://api.kiwoom.com:10000/api/dostk/websocket";

        /// <summary>
        /// _ws and _cts are replaced on every ConnectAsync. _isLoggedIn becomes true only when the
        /// receive loop parses a successful LOGIN reply, and goes back to false when that loop
        /// ends.
        /// </summary>
        private ClientWebSocket _ws;
        private CancellationTokenSource _cts;
        private string _accessToken;
        private bool _isLoggedIn;

        // ────────────────────────────────────────────────────────────────────
        //  하트비트 워치독 (Watchdog)
        //  ReceiveLoop 가 메시지를 받을 때마다 _lastReceiveUtc 갱신,
        //  백그라운드 타이머가 일정 시간 메시지가 없으면 끊김으로 간주해 알림.
        // ────────────────────────────────────────────────────────────────────
        private DateTime _lastReceiveUtc;
        /// <summary>
        /// The timer callback runs on a thread-pool thread, so CheckWatchdog runs alongside the
        /// receive loop and reads the _lastReceiveUtc value that the loop writes.
        /// </summary>
        private Timer _watchdogTimer;
        /// <summary>
        /// Cleared at every ConnectAsync and again when messages resume, so each silent stretch is
        /// reported once and each recovery is reported once.
        /// </summary>
        private bool _watchdogWarned;              // 중복 경고 방지
        /// <summary>
        /// With a 15-second check period, a silence is noticed between 90 and 105 seconds after the
        /// last message; for example, silence that starts just after a check is first seen on the
        /// seventh check.
        /// </summary>
        private const int WATCHDOG_TIMEOUT_SEC = 90; // 90초 무응답 시 경보
        private const int WATCHDOG_CHECK_MS    = 15000; // 15초마다 점검

        // 무엇으로 REG 되었는지 추적해 재연결 시 재구독한다.
        private string _subscribedOrderAccount;
        // 의도적 종료(Disconnect) 여부 — OnDisconnected(재연결 신호) 억제용
        private bool _intentionalDisconnect;

        // ── 이벤트 (WebSocket 수신 데이터) ──
        public event EventHandler<KiwoomReceiveRealConditionArgs> OnReceiveRealCondition;  // 실시간 조건검색
        public event EventHandler<WsRealPriceData> OnReceiveRealPrice;                      // 실시간 체결가
        public event EventHandler<WsOrderNotifyData> OnReceiveOrderNotify;                  // 주문 체결 통보
        /// <summary>
        /// The payload is a "seq^name;seq^name" string: empty when the server returns no usable
        /// entries, and null when the server reports failure.
        /// </summary>
        public event EventHandler<string> OnReceiveConditionList;                           // 조건식 목록
        // ── 연결 상태 이벤트 (UI/로그에 표시용) ──
        public event EventHandler<WsConnectionStatusArgs> OnConnectionStatus;

        // ── 연결 끊김 이벤트 (재연결 트리거용) ──
        //  payload: 끊긴 사유(정상/오류/워치독 등).
        public event EventHandler<string> OnDisconnected;

        // 상태 알림 단일 진입점 — 콘솔 + UI 이벤트 동시 처리
        private void NotifyStatus(bool isConnected, bool isError, string msg)
        {
            Console.WriteLine($"[KiwoomWS][상태] {msg}");
            try
            {
                // Exceptions from handlers are caught here, so status reporting cannot break the
                // connect path, the watchdog callback or the end of the receive loop.
                OnConnectionStatus?.Invoke(this, new WsConnectionStatusArgs
                {
                    IsConnected = isConnected,
                    IsError     = isError,
                    Message     = msg,
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomWS] OnConnectionStatus 핸들러 예외: {ex.Message}");
            }
        }

        /// <summary>
        /// Reflects only the socket state, not login; Send uses it as its gate, so messages can go
        /// out before LOGIN completes.
        /// </summary>
        public bool IsConnected => _ws?.State == WebSocketState.Open;
        public bool IsLoggedIn  => _isLoggedIn;

        // ── 연결 ──────────────────────────────────────────────────────────────
        public async Task<bool> ConnectAsync(string accessToken)
        {
            // Every attempt starts from reset state. Setting _lastReceiveUtc to now stops the
            // watchdog from measuring idle time against a timestamp left by an earlier connection.
            _accessToken       = accessToken;
            _isLoggedIn        = false;
            _intentionalDisconnect = false;
            _ws                = new ClientWebSocket();
            _cts               = new CancellationTokenSource();
            _watchdogWarned    = false;
            _lastReceiveUtc    = DateTime.UtcNow;
            // These are protocol-level keep-alive pings, separate from the application
            // PING/PINGPONG messages handled in ParseJsonMessage.
            _ws.Options.KeepAliveInterval = TimeSpan.FromSeconds(30);

            try
            {
                await _ws.ConnectAsync(new Uri(WS_URL), _cts.Token);
                // The loop must be running before LOGIN is sent, because the loop is the only
                // place the reply is seen and the only place that sets _isLoggedIn. The task is
                // not awaited.
                _ = Task.Run(ReceiveLoop);

                // LOGIN 메시지 전송
                await Send(new JObject { ["trnm"] = "LOGIN", ["token"] = _accessToken });
                Console.WriteLine("[KiwoomWS] 연결 성공, 접속허용요청(LOGIN) 전송");

                // LOGIN 응답 대기 (최대 10초)
                for (int i = 0; i < 100; i++)
                {
                    // The wait is 100 polls of 100 ms, about 10 seconds, and ends early once the
                    // reply arrives. A rejected LOGIN leaves the flag false, so the wait runs its
                    // full length after ParseJsonMessage has already reported the failure.
                    if (_isLoggedIn) break;
                    await Task.Delay(100);
                }

                if (!_isLoggedIn)
                {
                    NotifyStatus(false, true, "WebSocket LOGIN 응답 타임아웃 (10초) — 연결 실패");
                    // Closes the socket and ends its receive loop, which reads the fields that the
                    // next connect replaces.
                    Disconnect();
                    return false;
                }

                Console.WriteLine("[KiwoomWS] 접속허용 완료");
                NotifyStatus(true, false, "WebSocket 연결 및 LOGIN 성공");
                // The watchdog runs only for sessions that completed login.
                StartWatchdog();
                return true;
            }
            catch (Exception ex)
            {
                // Connect and send errors are reported through NotifyStatus and a false result;
                // this method does not throw them to the caller.
                NotifyStatus(false, true, $"WebSocket 연결 오류: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// The flag is set first so that the receive loop's exit path and the watchdog do not raise
        /// OnDisconnected for a shutdown the caller asked for. Cancelling the token ends a pending
        /// ReceiveAsync with OperationCanceledException. The null checks make a call before any
        /// ConnectAsync harmless.
        /// </summary>
        public void Disconnect()
        {
            _intentionalDisconnect = true;
            StopWatchdog();
            _cts?.Cancel();
            _ws?.Dispose();
        }

        // ────────────────────────────────────────────────────────────────────
        //  워치독 — 연결 살아있는지 점검
        // ────────────────────────────────────────────────────────────────────
        private void StartWatchdog()
        {
            // Stopping first means a second start replaces the timer rather than leaving two of
            // them running.
            StopWatchdog();
            // The first check runs 15 seconds after start, then every 15 seconds after that.
            _watchdogTimer = new Timer(_ => CheckWatchdog(), null,
                                       WATCHDOG_CHECK_MS, WATCHDOG_CHECK_MS);
        }

        private void StopWatchdog()
        {
            try { _watchdogTimer?.Dispose(); } catch { }
            _watchdogTimer = null;
        }

        /// <summary>
        /// Handles two cases. If the socket is no longer Open, it warns once, raises OnDisconnected
        /// unless the disconnect was intentional, and stops its own timer, so this path fires at
        /// most once per timer. If the socket is Open but has been silent too long, it only warns
        /// and keeps checking, and reports recovery when messages come back.
        /// </summary>
        private void CheckWatchdog()
        {
            try
            {
                if (_ws == null) return;

                // ① WebSocket 자체가 Open 이 아니면 — 즉시 끊김으로 간주
                if (_ws.State != WebSocketState.Open)
                {
                    if (!_watchdogWarned)
                    {
                        _watchdogWarned = true;
                        NotifyStatus(false, true,
                            $"WebSocket 연결 끊김 감지 (상태={_ws.State}) — 자동 재연결을 시도합니다");

                        if (!_intentionalDisconnect)
                        {
                            try { OnDisconnected?.Invoke(this, $"watchdog: state={_ws.State}"); }
                            catch (Exception ex) { Console.WriteLine($"[KiwoomWS] OnDisconnected 핸들러 예외: {ex.Message}"); }
                        }
                    }
                    StopWatchdog();
                    return;
                }

                // ② Open 상태이지만 메시지를 오래 못 받았으면 — "조용한 끊김"
                double idle = (DateTime.UtcNow - _lastReceiveUtc).TotalSeconds;
                if (idle > WATCHDOG_TIMEOUT_SEC)
                {
                    if (!_watchdogWarned)
                    {
                        _watchdogWarned = true;
                        NotifyStatus(false, true,
                            $"WebSocket {(int)idle}초간 메시지 없음 — 연결이 끊겼을 가능성 (다시 로그인 권장)");
                    }
                }
                else
                {
                    // 새 메시지 수신됨 → 정상으로 복귀
                    if (_watchdogWarned)
                    {
                        _watchdogWarned = false;
                        NotifyStatus(true, false, "WebSocket 메시지 수신 재개됨");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomWS] 워치독 예외: {ex.Message}");
            }
        }

        // ── 조건검색 목록 요청 ────────────────────────────────────────────────
        public async Task RequestConditionList()
        {
            var body = new JObject { ["trnm"] = "CNSRLST" };
            Console.WriteLine($"[KiwoomWS] CNSRLST 전송: {body.ToString(Newtonsoft.Json.Formatting.None)} | IsConnected={IsConnected} | IsLoggedIn={IsLoggedIn}");
            // The reply arrives later through the receive loop, and ParseConditionList turns it
            // into OnReceiveConditionList.
            await Send(body);
        }

        // ── 조건검색 실시간 등록 ──────────────────────────────────────────────
        public async Task SubscribeCondition(int condIndex, string condName)
        {
            var cond = condIndex.ToString();
            // The condition is recorded before sending, so even if Send drops the message because
            // the socket is not open, ResubscribeAllAsync will send it later. Subscribing the same
            // index again overwrites the stored name; the name is never sent.
            _subscribedConditions[cond] = condName ?? "";
            await Send(new JObject
            {
                ["trnm"]        = "CNSRREQ",
                ["seq"]         = cond,
                ["search_type"] = "1",   // 실시간 조건검색
                ["stex_tp"]     = "K",
            });
        }

        // ── 조건식 등록해제 ──────────────────────────────────────────────────
        public async Task UnsubscribeCondition(int condIndex, string condName)
        {
            var cond = condIndex.ToString();
            // Removing the index from the tracking map keeps it out of later resubscribes, whether
            // or not the CNSRCLR message reaches the server.
            _subscribedConditions.Remove(cond);
            await Send(new JObject { ["trnm"] = "CNSRCLR", ["seq"] = cond });
        }

        // ── 실시간 체결가 등록 ────────────────────────────────────────────────
        public async Task SubscribeRealPrice(string stockCode)
        {
            // Only non-empty codes are recorded for resubscription; the REG message is sent either
            // way. Live prices use group "2" and order notifications use group "1".
            if (!string.IsNullOrEmpty(stockCode)) _subscribedRealStocks.Add(stockCode);
            await Send(BuildRegMsg(new[] { stockCode }, new[] { "0B" }, register: true, grpNo: "2"));
        }

        // ── 실시간 체결가 등록해제 ───────────────────────────────────────────
        public async Task UnsubscribeRealPrice(string stockCode)
        {
            // Removing the code from the set keeps it out of ResubscribeAllAsync; the REMOVE
            // message uses the same group and type as the registration.
            if (!string.IsNullOrEmpty(stockCode)) _subscribedRealStocks.Remove(stockCode);
            await Send(BuildRegMsg(new[] { stockCode }, new[] { "0B" }, register: false, grpNo: "2"));
        }

        // ── 실시간 체결가 일괄 등록 ─────────────────────────────────────────
        //  여러 종목을 WS 메시지 1건으로 등록한다.
        public async Task SubscribeRealPriceList(IEnumerable<string> codes)
        {
            // The sequence is copied once, so it is enumerated a single time. An empty input
            // returns without sending anything.
            var list = new List<string>(codes);
            if (list.Count == 0) return;

            foreach (var c in list)
                if (!string.IsNullOrEmpty(c)) _subscribedRealStocks.Add(c);
            await Send(BuildRegMsg(list.ToArray(), new[] { "0B" }, register: true, grpNo: "2"));
        }

        // ── 주문체결통보 등록 ─────────────────────────────────────────────────
        public async Task SubscribeOrderNotify(string accNo)
        {
            // Only one account is tracked, so a later call replaces the account that will be
            // resubscribed.
            _subscribedOrderAccount = accNo;
            await Send(BuildRegMsg(new[] { accNo }, new[] { "00" }, register: true, grpNo: "1"));
        }

        // ────────────────────────────────────────────────────────────────────
        //  구독 복구 (재연결 직후 호출)
        // ────────────────────────────────────────────────────────────────────
        public async Task ResubscribeAllAsync()
        {
            // ① 주문체결통보 — 계좌번호가 있을 때만
            if (!string.IsNullOrEmpty(_subscribedOrderAccount))
            {
                // Runs in a fixed order: the account first, then each condition as its own CNSRREQ
                // with a 100 ms gap, then all live-price codes in a single REG. Call this only
                // after a successful ConnectAsync; otherwise Send drops every message while the
                // completion status below is still reported.
                await Send(BuildRegMsg(new[] { _subscribedOrderAccount }, new[] { "00" }, register: true, grpNo: "1"));
            }

            // ② 조건검색
            foreach (var kvp in _subscribedConditions.ToList())
            {
                // ToList takes a snapshot, so subscribe or unsubscribe calls that run during the
                // awaits cannot change the collection while it is being enumerated.
                await Send(new JObject
                {
                    ["trnm"]        = "CNSRREQ",
                    ["seq"]         = kvp.Key,
                    ["search_type"] = "1",
                    ["stex_tp"]     = "K",
                });
                await Task.Delay(100);   // 서버 처리 큐 포화 방지
            }

            // ③ 실시간 체결가
            if (_subscribedRealStocks.Count > 0)
            {
                await Send(BuildRegMsg(_subscribedRealStocks.ToArray(),
                                       new[] { "0B" }, register: true, grpNo: "2"));
            }

            // The counts describe tracked state, not what the server confirmed; REG and CNSRREQ
            // replies are only logged as they arrive.
            NotifyStatus(true, false, $"WebSocket 구독 복구 완료 — 주문통보 " +
                $"{(string.IsNullOrEmpty(_subscribedOrderAccount) ? "없음" : "1건")}, " +
                $"조건식 {_subscribedConditions.Count}개, 실시간종목 {_subscribedRealStocks.Count}개");
        }

        // 재연결 구독 추적
        private readonly Dictionary<string, string> _subscribedConditions = new Dictionary<string, string>(); // {seq: name}
        /// <summary>
        /// Being a set, a code subscribed several times appears once in the resubscribe REG.
        /// </summary>
        private readonly HashSet<string> _subscribedRealStocks = new HashSet<string>(); // 실시간 체결가 종목코드 (0B)

        // ── 공통 REG 메시지 생성 ─────────────────────────────────────────────
        private JObject BuildRegMsg(string[] items, string[] types, bool register, string grpNo = "1")
        {
            // Example: SubscribeRealPrice("005930") produces
            // {"trnm":"REG","grp_no":"2","refresh":"1","data":[{"item":["005930"],"type":["0B"]}]}.
            // An unsubscribe produces the same message with "REMOVE" as trnm.
            return new JObject
            {
                ["trnm"]    = register ? "REG" : "REMOVE",
                ["grp_no"]  = grpNo,
                ["refresh"] = "1",
                ["data"]    = new JArray
                {
                    new JObject { ["item"] = new JArray(items), ["type"] = new JArray(types) }
                }
            };
        }

        // ── 메시지 전송 ───────────────────────────────────────────────────────
        private async Task Send(JObject msg)
        {
            if (!IsConnected) return;
            // The message is serialized without indentation and sent as a single complete text
            // frame.
            var bytes = Encoding.UTF8.GetBytes(msg.ToString(Newtonsoft.Json.Formatting.None));
            // The send uses CancellationToken.None, so Disconnect's token does not interrupt a
            // send already in progress. One send at a time: the socket allows no overlap.
            await _sendLock.WaitAsync();
            try { await _ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None); }
            finally { _sendLock.Release(); }
        }
        /// <summary>
        /// A single permit, so only one SendAsync is in progress at a time across all callers,
        /// including PING replies sent from the receive loop.
        /// </summary>
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

        // ── 수신 루프 ─────────────────────────────────────────────────────────
        private async Task ReceiveLoop()
        {
            var buffer = new byte[65536];   // 64KB
            var sb = new StringBuilder();
            // Keeps a character split across two chunks until its last bytes arrive.
            var decoder = Encoding.UTF8.GetDecoder();
            // Sized for the worst case of one full buffer, so a single decode call can never
            // overflow the char array.
            var chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
            string exitReason = null;       // 루프 종료 사유 (로그·UI 통지용)

            // Exits on socket close, on Disconnect's cancellation, or through the breaks below.
            // Only unexpected non-socket exceptions keep it going.
            while (_ws.State == WebSocketState.Open && !_cts.IsCancellationRequested)
            {
                try
                {
                    // A message can span several frames, so chunks are gathered until
                    // EndOfMessage. Passing EndOfMessage as the flush flag makes the decoder emit
                    // any held bytes at the message boundary.
                    sb.Clear();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _ws.ReceiveAsync(new ArraySegment<byte>(buffer), _cts.Token);
                        sb.Append(chars, 0, decoder.GetChars(buffer, 0, result.Count, chars, 0, result.EndOfMessage));
                    } while (!result.EndOfMessage);

                    // 메시지 수신 → 워치독 타이머 리셋
                    _lastReceiveUtc = DateTime.UtcNow;

                    // 서버가 Close 프레임을 보낸 경우 — result.CloseStatus 사유를 명시
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        exitReason = $"서버에서 연결 종료 (CloseStatus={result.CloseStatus?.ToString() ?? "null"}" +
                                     (string.IsNullOrEmpty(result.CloseStatusDescription) ? "" : $", desc={result.CloseStatusDescription}") +
                                     ")";
                        break;
                    }

                    // Parsing and every event handler run here on the receive task, so a slow
                    // handler delays reading the next message.
                    ParseJsonMessage(sb.ToString());
                }
                catch (OperationCanceledException)
                {
                    exitReason = "수신 취소됨 (Disconnect 호출 또는 토큰 만료)";
                    break;
                }
                catch (WebSocketException wsex)
                {
                    exitReason = $"WebSocketException: {wsex.WebSocketErrorCode} / {wsex.Message} (HRESULT={wsex.ErrorCode})";
                    break;
                }
                catch (Exception ex)
                {
                    // 일시적 간헐 오류는 1초 대기 후 재시도하여 루프 유지
                    Console.WriteLine($"[KiwoomWS] 수신 오류: {ex.GetType().Name} {ex.Message}");
                    // For other errors the loop pauses one second and then rechecks the socket
                    // state before receiving again.
                    await Task.Delay(1000);
                }
            }

            // ── 수신 루프 종료 (정상 종료 / 예외 / 서버 Close 모두 이 지점) ──
            bool wasLoggedIn = _isLoggedIn;
            _isLoggedIn = false;
            string endState = _ws?.State.ToString() ?? "(null)";

            NotifyStatus(false, true,
                $"WebSocket 수신 종료 — {exitReason ?? "정상 종료"} (state={endState})");

            // The timer is stopped once the receive loop ends.
            StopWatchdog();

            // 자동 재연결 트리거
            //   사전 조건: 로그인 상태였으면서 사용자가 직접 Disconnect 한 게 아닐 때만 발화
            if (wasLoggedIn && !_intentionalDisconnect)
            {
                try { OnDisconnected?.Invoke(this, exitReason ?? "unknown"); }
                catch (Exception ex) { Console.WriteLine($"[KiwoomWS] OnDisconnected 핸들러 예외: {ex.Message}"); }
            }
        }

        // ── JSON 메시지 파싱 ──────────────────────────────────────────────────
        private void ParseJsonMessage(string json)
        {
            // Blank text, such as the empty body of a Close frame, is ignored.
            if (string.IsNullOrWhiteSpace(json)) return;
            try
            {
                var obj  = JObject.Parse(json);
                // A message without trnm becomes an empty string and falls through to the default
                // log case.
                var trnm = obj["trnm"]?.ToString() ?? "";

                switch (trnm)
                {
                    case "LOGIN":
                        // A missing return_code becomes -1 and is treated as failure. Only code 0
                        // sets the flag that ConnectAsync polls.
                        int retCode = obj["return_code"]?.Value<int>() ?? -1;
                        Console.WriteLine($"[KiwoomWS] LOGIN return_code={retCode}" +
                            (retCode == 0 ? " → 접속허용 성공" : $" → 실패: {obj["return_msg"]}"));
                        if (retCode == 0) { _isLoggedIn = true; }
                        else NotifyStatus(false, true,
                            $"WebSocket LOGIN 실패 (code={retCode}, msg={obj["return_msg"]})");
                        break;

                    case "PING":
                        // 서버에서 온 PING을 그대로 에코 전송
                        Console.WriteLine("[KiwoomWS] PING 수신 → 에코 응답");
                        // The received object is sent back unchanged, through the same locked Send
                        // path.
                        Send(obj);
                        break;

                    case "PINGPONG":
                        // 서버가 PINGPONG trnm을 보내는 경우 — PINGPONG 으로 응답
                        Send(new JObject { ["trnm"] = "PINGPONG" });
                        break;

                    case "CNSRLST":
                        ParseConditionList(obj);
                        break;

                    case "REAL":
                        ParseRealMessage(obj);
                        break;

                    case "CNSRREQ":
                        ParseConditionSearchResult(obj);
                        break;

                    case "REG":
                    case "REMOVE":
                        // Registration replies are only logged; the tracking collections are not
                        // changed by them.
                        int regCode = obj["return_code"]?.Value<int>() ?? -1;
                        Console.WriteLine($"[KiwoomWS] {trnm} return_code={regCode}" +
                            (regCode == 0 ? " → 구독 성공" : $" → 실패: {obj["return_msg"]}"));
                        break;

                    case "SYSTEM":
                        Console.WriteLine($"[KiwoomWS] SYSTEM: {json}");
                        break;

                    default:
                        Console.WriteLine($"[KiwoomWS] 미처리 trnm={trnm} : {json}");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Malformed JSON and handler exceptions are logged and swallowed, so one bad
                // message does not end the receive loop.
                Console.WriteLine($"[KiwoomWS] ParseJsonMessage 오류: {ex.Message}");
            }
        }

        // ── 조건식 목록 파싱 ──────────────────────────────────────────────────
        // return: "seq^name;seq^name" 형식
        private void ParseConditionList(JObject obj)
        {
            Console.WriteLine($"[KiwoomWS] CNSRLST: {obj.ToString(Newtonsoft.Json.Formatting.None)}");
            int retCode = obj["return_code"]?.Value<int>() ?? -1;
            if (retCode != 0)
            {
                Console.WriteLine($"[KiwoomWS] CNSRLST 실패 return_code={retCode}");
                // Failure is signalled with null so subscribers can tell it apart from a
                // successful but empty list.
                OnReceiveConditionList?.Invoke(this, null);
                return;
            }

            // data = [{seq, name}, {seq, name}, ...]
            var sb = new StringBuilder();
            if (obj["data"] is JArray arr)
            {
                foreach (JToken item in arr)
                {
                    string seq  = item["seq"]?.ToString() ?? "";
                    string name = item["name"]?.ToString() ?? "";
                    // Entries missing either seq or name are skipped. Example: data
                    // [{"seq":"0","name":"A"},{"seq":"1","name":"B"}] gives "0^A;1^B", which is
                    // logged as 2.
                    if (!string.IsNullOrEmpty(seq) && !string.IsNullOrEmpty(name))
                    {
                        if (sb.Length > 0) sb.Append(';');
                        sb.Append(seq).Append('^').Append(name);
                    }
                }
            }

            string list = sb.ToString();
            Console.WriteLine($"[KiwoomWS] CNSRLST 조건식 {(string.IsNullOrEmpty(list) ? "0개" : list.Split(';').Length + "개")}");
            OnReceiveConditionList?.Invoke(this, list);
        }

        // ── 실시간 메시지 파싱 ────────────────────────────────────────────────
        private void ParseRealMessage(JObject obj)
        {
            var dataArr = obj["data"] as JArray;
            if (dataArr == null) return;

            // One REAL message can carry several entries; each is routed by its type. Both 0B and
            // 0A go to the price parser, and unlisted types are ignored.
            foreach (JToken d in dataArr)
            {
                string type   = d["type"]?.ToString() ?? "";
                string item   = d["item"]?.ToString() ?? "";
                var values    = d["values"] as JObject;

                switch (type)
                {
                    case "0B":
                    case "0A":
                        ParseRealPrice(item, values);
                        break;

                    case "00":
                        ParseOrderNotify(values, item);
                        break;

                    case "02":
                        ParseRealCondition(item, values);
                        break;
                }
            }
        }

        // ── 실시간 체결가 파싱 ────────────────────────────────────────────────
        // FID: 10=현재가, 11=전일대비, 12=등락율, 13=누적거래량, 14=누적거래대금, 16=시가, 17=고가, 18=저가
        private void ParseRealPrice(string stockCode, JObject values)
        {
            if (values == null || string.IsNullOrEmpty(stockCode)) return;
            stockCode = KV.Code(stockCode);   // "A005930" → "005930"

            string Get(int fid)
            {
                // A missing or empty field becomes "0", so absent FIDs produce zero values rather
                // than errors.
                string v = values[fid.ToString()]?.ToString() ?? "0";
                return string.IsNullOrEmpty(v) ? "0" : v;
            }

            // Absolute values are taken for price, volume, amount, open, high and low, while 전일대비
            // and 등락율 keep their sign.
            var data = new WsRealPriceData
            {
                StockCode  = stockCode,
                현재가    = Math.Abs(KV.L(Get(10))),
                전일대비  = KV.L(Get(11)),
                등락율    = KV.D(Get(12)),
                거래량    = Math.Abs(KV.L(Get(13))),
                거래대금  = Math.Abs(KV.L(Get(14))),
                시가      = Math.Abs(KV.L(Get(16))),
                고가      = Math.Abs(KV.L(Get(17))),
                저가      = Math.Abs(KV.L(Get(18))),
            };

            OnReceiveRealPrice?.Invoke(this, data);
        }

        // ── 주문체결통보 파싱 ─────────────────────────────────────────────────
        // FID: 9201=계좌번호, 9203=주문번호, 9001=종목코드, 302=종목명, 900=주문수량, 902=미체결수량,
        //      910=체결가, 911=체결량, 913=주문상태, 907=매도수구분
        private void ParseOrderNotify(JObject values, string item = "")
        {
            // A missing field becomes an empty string. Nothing is parsed into numbers here;
            // quantities and prices are passed on as trimmed text.
            string Get(int fid) => values[fid.ToString()]?.ToString()?.Trim() ?? "";
            if (values == null) return;

            Console.WriteLine($"[KiwoomWS][체결통보] {values.ToString(Newtonsoft.Json.Formatting.None)}");

            // FID 913(주문상태) 존재 여부로 구분
            string gubun = values["913"] != null ? "0" : "1";
            string stockCode = KV.Code(Get(9001));   // "A005930" → "005930"

            var data = new WsOrderNotifyData
            {
                Gubun        = gubun,
                AccNo        = Get(9201),
                StockCode    = stockCode,
                OrderNo      = Get(9203),
                StockName    = Get(302),
                BuySellType  = Get(907),
                OrderStatus  = Get(913),
                OrderQty     = Get(900),
                RemainQty    = Get(902),
                FillPrice    = Get(910),
                FillQty      = Get(911),
            };

            OnReceiveOrderNotify?.Invoke(this, data);
        }

        // ── 조건검색 일회성 결과(CNSRREQ) 파싱 ──────────────────────────────
        //  실시간 조건검색과 동일한 이벤트로 매핑해 재사용.
        //  data[i].jmcode 는 KV.Code()로 정규화 후 전달.
        private void ParseConditionSearchResult(JObject obj)
        {
            int retCode = obj["return_code"]?.Value<int>() ?? -1;
            Console.WriteLine($"[KiwoomWS] CNSRREQ return_code={retCode}");
            // Non-zero return codes are only logged; no events are raised.
            if (retCode != 0) return;

            string seq = obj["seq"]?.ToString() ?? "";

            var dataArr = obj["data"] as JArray;
            if (dataArr == null) return;

            // Each code raises its own OnReceiveRealCondition event, carrying the top-level seq
            // and no name; Time and BuySell are left unset.
            foreach (JToken d in dataArr)
            {
                // jmcode → KV.Code()로 정규화
                string code = KV.Code(d["jmcode"]?.ToString());
                // An entry whose KV.Code result is empty is skipped, and the remaining entries are
                // still processed.
                if (string.IsNullOrEmpty(code)) continue;

                // 조건검색 일회성 결과는 편입/이탈 개념이 없으므로 type은 "I"로 채운다.
                OnReceiveRealCondition?.Invoke(this, new KiwoomReceiveRealConditionArgs
                {
                    sTrCode            = code,
                    strType            = "I",    // 실시간 편입과 동일
                    strConditionName   = "",
                    strConditionIndex  = seq,
                });
            }
        }

        // ── 실시간 조건검색 파싱 ──────────────────────────────────────────────
        private void ParseRealCondition(string stockItem, JObject values)
        {
            if (values == null) return;
            // The stock code is read from FID 9001 in values, not from the entry's item field; an
            // entry without it is dropped.
            string stockCode = KV.Code(values["9001"]?.ToString());
            if (string.IsNullOrEmpty(stockCode)) return;

            var args = new KiwoomReceiveRealConditionArgs
            {
                sTrCode           = stockCode,
                strConditionIndex = values["841"]?.ToString() ?? "",
                strType           = values["843"]?.ToString() ?? "",  // "I"=편입 / "D"=이탈
                Time              = values["20"]?.ToString()  ?? "",
                BuySell           = values["907"]?.ToString() ?? "",
                strConditionName  = "",   // WS에서는 조건식 이름 없음
            };

            Console.WriteLine($"[KiwoomWS][조건검색] condSeq={args.strConditionIndex} stockCode={args.sTrCode} type={args.strType} time={args.Time} buySell={args.BuySell}");
            // Values are copied as raw strings, with empty strings for missing keys, and the event
            // is raised on the receive task.
            OnReceiveRealCondition?.Invoke(this, args);
        }
    }
}
