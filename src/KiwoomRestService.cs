using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LannoNix
{
    /// <summary>
    /// 키움증권 REST API 서비스 클래스
    ///
    /// 인증:
    ///   [POST] /oauth2/token  → grant_type / appkey / secretkey (JSON)
    ///   응답 토큰 필드: token  (expires_dt / expires_in 으로 만료)
    ///
    /// 공통 헤더:
    ///   authorization : Bearer <token>
    ///   api-id        : TRxxxxx
    ///   cont-yn       : N
    ///   next-key      : (빈문자)
    /// </summary>
    public class KiwoomRestService
    {
        // ── REST 엔드포인트 (운영 서버) ─────────────────────────────────────
        private static readonly string BASE_URL = Environment.GetEnvironmentVariable("KIWOOM_REST_URL") ?? "https://api.kiwoom.com";

        // ── 공용 HttpClient ────────────────────────────────────────────────
        private static readonly HttpClient _http = new HttpClient();

        // ── 토큰 상태 ──────────────────────────────────────────────────────
        public string AccessToken     { get; private set; }
        public string AppKey          { get; private set; }
        public string SecretKey       { get; private set; }
        public int    LoginReturnCode { get; private set; }

        /// <summary>토큰 만료 일시.</summary>
        public DateTime? TokenExpiresAt { get; private set; }

        // ──────────────────────────────────────────────────────────────────
        #region 인증

        /// <summary>
        /// 키움 REST API OAuth2 로그인
        /// 성공 시 null, 실패 시 오류 메시지를 반환
        /// </summary>
        public async Task<string> Login(string appKey, string secretKey)
        {
            // The keys are stored before the request is sent, so GetApprovalKey uses them even if
            // this login fails.
            AppKey    = appKey;
            SecretKey = secretKey;

            var body = new JObject
            {
                { "grant_type", "client_credentials" },
                { "appkey",  appKey   },
                { "secretkey", secretKey}
            };

            var request = new HttpRequestMessage(HttpMethod.Post, BASE_URL + "/oauth2/token");
            request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");

            try
            {
                var response   = await _http.SendAsync(request);
                var resultBody = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] 토큰 응답 HTTP {(int)response.StatusCode}: {resultBody}");

                JObject root = null;
                // When the body is not JSON, root stays null, which selects the HTTP-status branch
                // below instead of throwing.
                try { root = JObject.Parse(resultBody); } catch { /* 비JSON 본문이면 root=null */ }

                // 토큰 필드명: token 또는 access_token
                string newToken = root?["token"]?.ToString()
                               ?? root?["access_token"]?.ToString();

                if (!string.IsNullOrEmpty(newToken))
                {
                    AccessToken = newToken;
                    // The expiry is reset first so an old value cannot survive when the new
                    // response omits both expiry fields.
                    TokenExpiresAt = null;

                    string expiresDt = root?["expires_dt"]?.ToString(); // yyyyMMddHHmmss
                    // The length check and exact format reject partial or differently formatted
                    // timestamps, which then fall through to expires_in. The parsed time has no
                    // zone attached and is compared as given.
                    if (!string.IsNullOrEmpty(expiresDt) && expiresDt.Length == 14 &&
                        DateTime.TryParseExact(expiresDt, "yyyyMMddHHmmss",
                            System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out DateTime exp))
                        TokenExpiresAt = exp;

                    // The expiry comes from the first source that works: the 14-digit expires_dt,
                    // then expires_in seconds from now, then a 12-hour default. For example,
                    // expires_in 86400 gives now + 24h.
                    if (TokenExpiresAt == null)
                    {
                        int? secs = root?["expires_in"]?.Value<int?>();
                        // A zero or negative lifetime is ignored, so it can never set an expiry
                        // that is already in the past.
                        if (secs.HasValue && secs.Value > 0)
                            TokenExpiresAt = DateTime.Now.AddSeconds(secs.Value);
                    }
                    if (TokenExpiresAt == null)
                        TokenExpiresAt = DateTime.Now.AddHours(12);

                    Console.WriteLine($"[KiwoomRest] 토큰 만료 일시: {TokenExpiresAt}");
                    LoginReturnCode = 0;
                    return null; // 성공
                }
                else if (root != null)
                {
                    // A missing return_code is recorded as -1. On success the code is always 0,
                    // and a transport exception also sets -1.
                    LoginReturnCode = root["return_code"]?.Value<int?>() ?? -1;
                    string msg = root["return_msg"]?.ToString()
                               ?? root["error_description"]?.ToString()
                               ?? root["error"]?.ToString()
                               ?? "(메시지 없음)";
                    Console.WriteLine($"[KiwoomRest] 로그인 실패 — return_code:{LoginReturnCode} return_msg:{msg}");
                    return msg;
                }
                else
                {
                    // Without a JSON body the HTTP status stands in as the login return code, for
                    // example 502.
                    LoginReturnCode = (int)response.StatusCode;
                    Console.WriteLine($"[KiwoomRest] 로그인 실패(non-JSON) — HTTP:{LoginReturnCode} 응답:{resultBody}");
                    return $"HTTP {LoginReturnCode} 오류";
                }
            }
            catch (Exception ex)
            {
                LoginReturnCode = -1;
                Console.WriteLine($"[KiwoomRest] Login 예외: {ex.Message}");
                return $"연결 오류: {ex.Message}";
            }
        }

        /// <summary>
        /// REST API AppKey + SecretKey → approvalkey 획득 (WS 인증용)
        /// content-type: application/json, 본문 appkey/secretkey
        /// </summary>
        public async Task<string> GetApprovalKey()
        {
            var body = new JObject
            {
                ["appkey"]    = AppKey,
                ["secretkey"] = SecretKey
            };
            var request = new HttpRequestMessage(HttpMethod.Post, BASE_URL + "/oauth2/approvalkey");
            request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            try
            {
                var response   = await _http.SendAsync(request);
                var resultBody = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetApprovalKey HTTP {(int)response.StatusCode}: {resultBody}");
                var root = JObject.Parse(resultBody);
                // An empty string, not null, means no key. Parse errors and missing fields both
                // end here.
                return root["approval_key"]?.ToString() ?? root["token"]?.ToString() ?? "";
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] ApprovalKey 오류: {ex.Message}");
                return "";
            }
        }

        #endregion

        // ──────────────────────────────────────────────────────────────────
        #region 공통 요청 빌더

        private HttpRequestMessage BuildRequest(HttpMethod method, string path,
            string apiId = "", JObject body = null)
        {
            var request = new HttpRequestMessage(method, BASE_URL + path);
            // AccessToken is read when each request is built. A request built before Login
            // completes carries "Bearer " with no token.
            request.Headers.Add("authorization", "Bearer " + AccessToken);
            if (!string.IsNullOrEmpty(apiId)) request.Headers.Add("api-id", apiId);
            request.Headers.Add("cont-yn", "N");
            // Every request is built as a first page (cont-yn N, empty next-key), so only the
            // first page of any paged result is fetched.
            request.Headers.Add("next-key", "");
            if (body != null)
                request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            return request;
        }

        #endregion

        // ──────────────────────────────────────────────────────────────────
        #region 계좌

        /// <summary>사용자 기본정보 조회 (ka00001 = 계좌번호 조회 포함)</summary>
        public async Task<JObject> GetUserInfo()
        {
            // An empty JSON object is sent as the body so the POST still carries JSON content.
            var req = BuildRequest(HttpMethod.Post, "/api/dostk/acnt", "ka00001", new JObject());
            try
            {
                var response = await _http.SendAsync(req);
                var body     = await response.Content.ReadAsStringAsync();
                LastRawJson  = body;
                Console.WriteLine($"[KiwoomRest] GetUserInfo 응답: {body}");
                // A body that is not JSON gives an empty object rather than an exception.
                // LastRawJson still holds the raw text.
                try { return JObject.Parse(body); } catch { return new JObject(); }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetUserInfo 오류: {ex.Message}");
                LastRawJson = "";
                return new JObject();
            }
        }

        /// <summary>
        /// 계좌번호 조회 (ka00001 응답에서 acctNo 추출)
        /// acctNo 가 배열이면 ';' 로 이어 붙여 반환
        /// </summary>
        public async Task<string> GetAccountNumber()
        {
            var req = BuildRequest(HttpMethod.Post, "/api/dostk/acnt", "ka00001", new JObject());
            try
            {
                var response = await _http.SendAsync(req);
                var body     = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetAccountNumber HTTP {(int)response.StatusCode}: {body}");
                LastRawJson  = body;
                // null means failure here. A successful response without acctNo also returns null.
                if (!response.IsSuccessStatusCode) return null;
                var root = JObject.Parse(body);
                var accToken = root["acctNo"];
                if (accToken == null) return null;
                // Multiple accounts are joined with ';', for example ["111","222"] becomes
                // "111;222".
                if (accToken.Type == JTokenType.Array)
                    return string.Join(";", accToken.ToObject<string[]>());
                return accToken.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetAccountNumber 오류: {ex.Message}");
                return null;
            }
        }

        /// <summary>예수금/잔고 조회 (kt00018)</summary>
        public async Task<AccountBalanceResponse> GetAccountBalance(string accNo = "")
        {
            var body = new JObject
            {
                ["qry_tp"]        = "2", // 2=일반조회
                ["dmst_stex_tp"]  = "KRX"
            };

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/acnt", "kt00018", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json  = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetAccountBalance HTTP {(int)response.StatusCode}: {json}");
                LastRawJson = json;

                // This method returns null on failure, while the other query methods return an
                // empty response object. Callers must check for null only here.
                if (!response.IsSuccessStatusCode)
                    return null;
                // A body of literal "null" deserializes to null and is replaced by an empty
                // response.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AccountBalanceResponse>(json) ?? new AccountBalanceResponse();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetAccountBalance 오류: {ex.Message}");
                return null;
            }
        }

        /// <summary>미체결 내역 조회 (ka10075 — 당일미체결요청)</summary>
        public async Task<UnfilledOrdersResponse> GetUnfilledOrders(string accNo)
        {
            var body = new JObject
            {
                ["all_stk_tp"] = "0",  // 0=전종목, 1=종목지정
                ["trde_tp"]    = "0",  // 0=전체
                ["stk_cd"]     = "",   // 종목코드 (전체면 빈값)
                ["stex_tp"]    = "0"   // 0=통합
            };

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/acnt", "ka10075", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetUnfilledOrders HTTP {(int)response.StatusCode}: {json}");
                LastRawJson = json;

                // HTTP errors and exceptions both yield an empty result, so callers cannot tell
                // "no open orders" apart from a failed call.
                if (!response.IsSuccessStatusCode)
                    return new UnfilledOrdersResponse();

                return Newtonsoft.Json.JsonConvert.DeserializeObject<UnfilledOrdersResponse>(json) ?? new UnfilledOrdersResponse();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetUnfilledOrders 오류: {ex.Message}");
                return new UnfilledOrdersResponse();
            }
        }

        /// <summary>당일실현손익 조회 (ka10077)</summary>
        public async Task<DailyPnlResponse> GetTodayRealizedProfit(string accNo)
        {
            var body = new JObject { ["stk_cd"] = "" };

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/acnt", "ka10077", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetTodayRealizedProfit HTTP {(int)response.StatusCode}: {json}");
                LastRawJson = json;

                if (!response.IsSuccessStatusCode)
                    return new DailyPnlResponse();

                return Newtonsoft.Json.JsonConvert.DeserializeObject<DailyPnlResponse>(json) ?? new DailyPnlResponse();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetTodayRealizedProfit 오류: {ex.Message}");
                return new DailyPnlResponse();
            }
        }

        #endregion

        // ──────────────────────────────────────────────────────────────────
        #region 주문

        /// <summary>
        /// 매수/매도 주문 (kt10000=매수, kt10001=매도)
        /// orderType: 1 또는 5=매수, 그 외=매도 (API ID로 분기)
        /// hogaGb 앞자리 '0'을 제거한 값을 trde_tp로 사용 ("3"=시장가)
        /// </summary>
        public async Task<string> SendOrder(string accNo, int orderType,
            string stockCode, int qty, int price, string hogaGb, string orgOrderNo = "")
        {
            // Only order types 1 and 5 route to the buy API id. Every other value, including
            // unexpected ones, is sent as a sell.
            bool isBuy = orderType == 1 || orderType == 5;
            string apiId = isBuy ? "kt10000" : "kt10001";

            // The stock code is normalized before it goes into the body and the logs, so both show
            // the value actually sent.
            stockCode = KV.Code(stockCode);

            // Leading zeros are stripped so a two-digit code such as "03" becomes "3", the value
            // compared against the market-order marker below. An all-zero or empty code trims to
            // nothing and falls back to "0".
            string trdeTp = hogaGb.TrimStart('0');
            if (string.IsNullOrEmpty(trdeTp)) trdeTp = "0";

            // Only a trade type of exactly "3" counts as a market order. It decides both the empty
            // order price and the 시장가/지정가 label in the logs.
            bool isMarket = trdeTp == "3";

            var body = new JObject
            {
                ["dmst_stex_tp"] = "KRX",
                ["stk_cd"]       = stockCode,
                ["ord_qty"]      = qty.ToString(),
                ["ord_uv"]       = isMarket ? "" : price.ToString(),  // 시장가는 빈값
                ["trde_tp"]      = trdeTp,
                ["cond_uv"]      = ""
            };

            // 파라미터 검증 로그 (주문타입 + 종목 + 수량 + 코드값 + 요청body)
            string orderSide = isBuy ? "매수" : "매도";
            string orderKind = isMarket ? "시장가" : "지정가";
            Console.WriteLine($"[KiwoomRest] {orderSide} 주문 요청 → api-id:{apiId} 종목:{stockCode} 수량:{qty} 가격:{(isMarket ? "(시장가)" : price.ToString())} trde_tp:{trdeTp} 요청body:{body.ToString(Newtonsoft.Json.Formatting.None)}");

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/ordr", apiId, body);
            try
            {
                var response = await _http.SendAsync(req);
                var bd = await response.Content.ReadAsStringAsync();
                LastRawJson = bd;

                JObject root;
                try { root = JObject.Parse(bd); }
                catch
                {
                    // 비JSON 응답(게이트웨이 HTML 등)도 실패 원인을 남겨 진단 가능하게
                    Console.WriteLine($"[KiwoomRest] {orderSide}({orderKind}) 주문 실패 — HTTP {(int)response.StatusCode} 응답 파싱 불가: {bd}");
                    // A non-JSON body returns null but leaves LastReturnMsg and LastReturnCode as
                    // the previous call set them.
                    return null;
                }
                string returnCode = root["return_code"]?.ToString() ?? "-1";
                // The code is compared as text, so a numeric 0 and a padded " 0" both count as
                // success. A missing return_code becomes "-1" and is treated as failure.
                if (returnCode.Trim() == "0")
                {
                    string ordNo = root["ord_no"]?.ToString() ?? "";
                    string returnMsg = root["return_msg"]?.ToString() ?? "";
                    LastReturnMsg  = returnMsg;
                    LastReturnCode = "";
                    Console.WriteLine($"[KiwoomRest] {orderSide}({orderKind}) 주문 성공 → 주문번호:{ordNo} 종목:{stockCode} 수량:{qty} 메시지:{returnMsg}");
                    // On success this returns the order number, or an empty string if the response
                    // has none. Callers that test only for null will treat that empty string as
                    // success.
                    return ordNo;
                }

                // 실패: 실제 return_code/msg_cd/return_msg를 기록
                string retMsg = root["return_msg"]?.ToString() ?? "";
                string msgCd  = root["msg_cd"]?.ToString() ?? "";
                LastReturnMsg  = retMsg;
                // On failure msg_cd is preferred over return_code. On success LastReturnCode is
                // cleared to an empty string, so an empty value means the last order call
                // succeeded.
                LastReturnCode = !string.IsNullOrEmpty(msgCd) ? msgCd : returnCode;
                Console.WriteLine($"[KiwoomRest] {orderSide}({orderKind}) 주문 실패 — HTTP:{(int)response.StatusCode} return_code:{returnCode} msg_cd:{msgCd} return_msg:{retMsg}\r\n  요청body: {body.ToString(Newtonsoft.Json.Formatting.None)}\r\n  서버응답: {bd}");
                return null;
            }
            catch (Exception ex)
            {
                LastReturnMsg  = ex.Message;
                // "EXCEPTION" marks a transport or runtime failure, as opposed to a code sent back
                // by the server.
                LastReturnCode = "EXCEPTION";
                Console.WriteLine($"[KiwoomRest] {orderSide}({orderKind}) 주문 예외 — {ex.Message}\r\n  요청body: {body.ToString(Newtonsoft.Json.Formatting.None)}");
                return null;
            }
        }

        /// <summary>주문 취소 (kt10003)</summary>
        public async Task<string> CancelOrder(string accNo, string orgOrderNo,
            string stockCode, int qty)
        {
            stockCode = KV.Code(stockCode);

            var body = new JObject
            {
                ["dmst_stex_tp"] = "KRX",
                ["orig_ord_no"]  = orgOrderNo,
                ["stk_cd"]       = stockCode,
                ["ord_qty"]      = qty.ToString(),
                ["all_ord_yn"]   = qty == 0 ? "Y" : "N" // Y=전량 취소
            };

            Console.WriteLine($"[KiwoomRest] 주문취소 요청 → 원주문번호:{orgOrderNo} 종목:{stockCode} 수량:{(qty == 0 ? "전량" : qty.ToString())} 요청body:{body.ToString(Newtonsoft.Json.Formatting.None)}");

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/ordr", "kt10003", body);
            try
            {
                var response = await _http.SendAsync(req);
                var bd = await response.Content.ReadAsStringAsync();
                LastRawJson    = bd;

                JObject root;
                try { root = JObject.Parse(bd); }
                catch
                {
                    Console.WriteLine($"[KiwoomRest] 주문취소 실패 — HTTP {(int)response.StatusCode} 응답 파싱 불가: {bd}");
                    return null;
                }
                string returnCode = root["return_code"]?.ToString() ?? "-1";
                if (returnCode.Trim() == "0")
                {
                    string returnMsg = root["return_msg"]?.ToString() ?? "";
                    LastReturnMsg  = returnMsg;
                    LastReturnCode = "";
                    Console.WriteLine($"[KiwoomRest] 주문취소 성공 → 원주문번호:{orgOrderNo} 종목:{stockCode} 메시지:{returnMsg}");
                    // Success returns the literal "0" rather than an order number. Every failure
                    // path returns null.
                    return "0";
                }

                string retMsg = root["return_msg"]?.ToString() ?? "";
                string msgCd  = root["msg_cd"]?.ToString() ?? "";
                LastReturnMsg  = retMsg;
                LastReturnCode = !string.IsNullOrEmpty(msgCd) ? msgCd : returnCode;
                Console.WriteLine($"[KiwoomRest] 주문취소 실패 — HTTP:{(int)response.StatusCode} return_code:{returnCode} msg_cd:{msgCd} return_msg:{retMsg}\r\n  요청body: {body.ToString(Newtonsoft.Json.Formatting.None)}\r\n  서버응답: {bd}");
                return null;
            }
            catch (Exception ex)
            {
                LastReturnMsg  = ex.Message;
                LastReturnCode = "EXCEPTION";
                Console.WriteLine($"[KiwoomRest] 주문취소 예외 — {ex.Message}\r\n  요청body: {body.ToString(Newtonsoft.Json.Formatting.None)}");
                return null;
            }
        }

        #endregion

        // ──────────────────────────────────────────────────────────────────
        #region 시세

        /// <summary>
        /// 현재가 조회 (ka10100) — 부가정보(종목명 등) 조회용.
        /// (명칭은 GetStockPrice지만 실제로는 ka10100 기본정보 조회)
        /// </summary>
        public async Task<JObject> GetStockPrice(string stockCode)
        {
            var body = new JObject { ["stk_cd"] = stockCode };
            var req = BuildRequest(HttpMethod.Post, "/api/dostk/stkinfo", "ka10100", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json     = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetStockPrice HTTP {(int)response.StatusCode}: {json}");
                LastRawJson  = json;

                // Callers get an empty object on any failure, so a missing field and a failed call
                // look the same.
                if (!response.IsSuccessStatusCode)
                    return new JObject();

                return JObject.Parse(json);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetStockPrice 오류: {ex.Message}");
                return new JObject();
            }
        }

        /// <summary>조건검색 초기 결과 조회 (ka10171)</summary>
        public async Task<string> SearchConditionInitial(int condIndex, string condName)
        {
            var body = new JObject
            {
                ["cond_seq"] = condIndex.ToString(),
                ["cond_nm"]  = condName
            };

            var req = BuildRequest(HttpMethod.Post, "/api/dostk/cndt", "ka10171", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json  = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] SearchConditionInitial HTTP {(int)response.StatusCode}: {json}");
                LastRawJson = json;

                if (!response.IsSuccessStatusCode)
                    return "";

                // 응답의 "data" 배열 또는 "output" 배열에서 종목코드 추출
                var root      = JObject.Parse(json);
                var sb        = new StringBuilder();

                // "data" is checked before "output". Items that are not JSON objects make the cast
                // in the loop throw, and the catch then returns an empty string.
                var dataToken = root["data"] as JArray ?? root["output"] as JArray;
                if (dataToken != null)
                {
                    foreach (JObject item in dataToken)
                    {
                        string code = item["stk_cd"]?.ToString()
                                   ?? item["stk_code"]?.ToString();
                        // 종목코드 정규화
                        code = KV.Code(code);
                        // Empty codes are skipped, so the result is a ';'-separated list with no
                        // empty entries, or "" when nothing matched.
                        if (!string.IsNullOrEmpty(code))
                        {
                            if (sb.Length > 0) sb.Append(';');
                            sb.Append(code);
                        }
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] SearchConditionInitial 오류: {ex.Message}");
                return "";
            }
        }

        /// <summary>종목코드→종목명 캐시</summary>
        private readonly System.Collections.Generic.Dictionary<string, string>
            _codeNameCache = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>종목명 조회 (찾지 못하면 종목코드 그대로)</summary>
        public async Task<string> GetStockName(string stockCode)
        {
            // The cache is a plain Dictionary with no locking, and a null code throws here before
            // the try block.
            if (_codeNameCache.TryGetValue(stockCode, out string cached))
                return cached;

            try
            {
                var obj  = await GetStockPrice(stockCode);
                string name = obj["name"]?.ToString()
                           ?? obj["stk_nm"]?.ToString()
                           ?? obj["stockName"]?.ToString()
                           ?? "";
                // Only names that were found are cached, so a failed lookup is retried on the next
                // call instead of caching the code as a name.
                if (!string.IsNullOrEmpty(name))
                    _codeNameCache[stockCode] = name;

                // The code itself doubles as the name when no name is found, so callers always get
                // a displayable string.
                return string.IsNullOrEmpty(name) ? stockCode : name;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetStockName 오류: {ex.Message}");
                return stockCode;
            }
        }

        /// <summary>외부에서 종목코드→종목명 캐시에 미리 채울 때 사용.</summary>
        public void SetCodeNameCache(string code, string name)
        {
            // This overwrites any existing entry, including one that GetStockName fetched.
            _codeNameCache[code] = name;
        }

        /// <summary>캐시에 저장된 종목명을 반환. 없으면 코드 그대로.</summary>
        public string GetCachedCodeName(string code)
        {
            return _codeNameCache.TryGetValue(code, out string name) ? name : code;
        }

        /// <summary>종목 리스트 조회 (ka10099)</summary>
        public async Task<JObject> GetMarketCodeList(string market)
        {
            var body = new JObject { ["mrkt_tp"] = market };
            var req  = BuildRequest(HttpMethod.Post, "/api/dostk/stkinfo", "ka10099", body);
            try
            {
                var response = await _http.SendAsync(req);
                var json     = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"[KiwoomRest] GetMarketCodeList HTTP {(int)response.StatusCode}: {json}");
                LastRawJson  = json;
                // An HTTP error returns an empty object, and so does an exception thrown while
                // parsing the body.
                if (!response.IsSuccessStatusCode) return new JObject();
                return JObject.Parse(json);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[KiwoomRest] GetMarketCodeList 오류: {ex.Message}");
                return new JObject();
            }
        }

        #endregion

        // ── 로그/진단용 공개 필드 ──────────────────────────────────────────
        public string LastRawJson     { get; private set; } = "";
        /// <summary>
        /// LastReturnMsg and LastReturnCode are set only by the order and cancel calls. LastRawJson
        /// is overwritten by nearly every request, so it reflects whichever call finished last.
        /// </summary>
        public string LastReturnMsg   { get; private set; } = "";
        public string LastReturnCode  { get; private set; } = "";
    }
}
