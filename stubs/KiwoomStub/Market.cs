// Stand-in for the Kiwoom broker's server, written from the client's callers in src/ (what they send and
// what they read), for tests and tries. It is not the broker's code: every answer is computed from the
// in-memory state below (accounts, cash, holdings, open orders, today's fills, prices, tokens, WS sessions).
using System.Globalization;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace KiwoomStub;

public sealed class Session
{
    public required WebSocket Ws;
    public readonly SemaphoreSlim Gate = new(1, 1);            // one send at a time on this socket
    public bool LoggedIn;
    public readonly HashSet<string> Codes = [], Accounts = [];  // REG 0B / REG 00
    public readonly Dictionary<string, HashSet<string>> Conditions = []; // seq -> codes matching now
}

public sealed class Stock { public string Code = "", Name = "", Market = ""; public long Price, Prev, Open, High, Low, Volume, Amount; }
public sealed class Holding { public string Code = ""; public long Qty; public decimal Avg; }
public sealed class Order { public string No = "", Acct = "", Code = ""; public bool Buy; public long Qty, Price, Left; public DateTime Time; }
public sealed class Realized { public string Code = ""; public long Qty, Price; public decimal Avg; }
public sealed class Account { public string No = ""; public long Cash; public List<Holding> Holdings = []; public List<Realized> Fills = []; }
public sealed class Condition
{
    public string Seq = "", Name = ""; public List<string>? Codes; public string? Market; public long Min, Max;
    public bool Matches(Stock s) => (Codes == null || Codes.Contains(s.Code)) && (Market == null || Market == s.Market)
                                    && s.Price >= Min && s.Price <= Max;
}

/// <summary>WS frames produced under the lock, sent after it is released.</summary>
public sealed class Outbox : List<(Session S, string Json)> { }

public static class J
{
    public static readonly JsonSerializerOptions Opts = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    public static string Str(JsonNode? n, string key) => n is JsonObject o && o[key] is JsonNode v ? v.ToString().Trim() : "";
    public static long Num(JsonNode? n, string key) => long.TryParse(Str(n, key), out var v) ? v : 0;
    public static string Code(string? c)
    {
        c = (c ?? "").Trim();
        if (c.IndexOf('_') is var cut and >= 0) c = c[..cut];   // "005930_AL" -> "005930"
        return c.Length == 7 && (c[0] == 'A' || c[0] == 'a') ? c[1..] : c;
    }
    /// <summary>15-char zero-padded amount: "000000000562400", negative "-00000000003663".</summary>
    public static string P15(long v) => v >= 0 ? v.ToString("D15") : "-" + (-v).ToString("D14");
    public static string Pct(decimal v) => v.ToString("0.00", CultureInfo.InvariantCulture);
    public static string Signed(decimal v, string fmt) => (v > 0 ? "+" : "") + v.ToString(fmt, CultureInfo.InvariantCulture);
    public static long Round(decimal v) => (long)Math.Round(v, MidpointRounding.AwayFromZero);
    public static string Now => DateTime.Now.ToString("HHmmss");
    public static JsonObject Ok(string msg = "정상적으로 처리되었습니다") => new() { ["return_code"] = 0, ["return_msg"] = msg };
    public static JsonObject Err(int code, string msg, string? msgCd = null)
    {
        var o = new JsonObject { ["return_code"] = code, ["return_msg"] = msg };
        if (msgCd != null) o["msg_cd"] = msgCd;
        return o;
    }
}

public sealed class Market
{
    public readonly object Lock = new();
    public readonly List<Session> Sessions = [];
    readonly Dictionary<(string, string), string> _keys = [];
    readonly Dictionary<string, Account> _accounts = [];
    readonly Dictionary<string, Stock> _stocks = [];
    readonly List<Condition> _conditions = [];
    readonly List<Order> _open = [];
    readonly Dictionary<string, (string Acct, DateTime Exp)> _tokens = [];
    int _ordSeq;

    public Market(string path)
    {
        var root = JsonNode.Parse(File.ReadAllText(path))!;
        foreach (var k in root["keys"]!.AsArray())
            _keys[(J.Str(k, "appkey"), J.Str(k, "secretkey"))] = J.Str(k, "account");
        foreach (var s in root["stocks"]!.AsArray())
        {
            long p = J.Num(s, "price");
            _stocks[J.Str(s, "code")] = new Stock { Code = J.Str(s, "code"), Name = J.Str(s, "name"), Market = J.Str(s, "market"),
                                                    Price = p, Prev = p, Open = p, High = p, Low = p };
        }
        foreach (var c in root["conditions"]!.AsArray())
            _conditions.Add(new Condition
            {
                Seq = J.Str(c, "seq"), Name = J.Str(c, "name"), Min = J.Num(c, "min"), Max = J.Num(c, "max"),
                Codes = c!["codes"]?.AsArray().Select(x => x!.ToString()).ToList(),
                Market = c["market"]?.ToString(),
            });
        foreach (var a in root["accounts"]!.AsArray())
        {
            var acc = new Account { No = J.Str(a, "account"), Cash = J.Num(a, "cash") };
            _accounts[acc.No] = acc;
            foreach (var h in a!["holdings"]?.AsArray() ?? [])
                acc.Holdings.Add(new Holding { Code = J.Str(h, "code"), Qty = J.Num(h, "qty"), Avg = J.Num(h, "avg") });
            foreach (var r in a["realized"]?.AsArray() ?? [])
                acc.Fills.Add(new Realized { Code = J.Str(r, "code"), Qty = J.Num(r, "qty"), Avg = J.Num(r, "avg"), Price = J.Num(r, "price") });
            foreach (var o in a["orders"]?.AsArray() ?? [])
                _open.Add(new Order { No = NextNo(), Acct = acc.No, Code = J.Str(o, "code"), Buy = J.Str(o, "side") == "buy",
                                      Qty = J.Num(o, "qty"), Left = J.Num(o, "qty"), Price = J.Num(o, "price"), Time = DateTime.Now });
        }
    }

    string NextNo() => (++_ordSeq).ToString("D7");
    static bool SameNo(string a, string b) => a.TrimStart('0') == b.Trim().TrimStart('0') && b.Trim().Length > 0;

    // ── tokens ────────────────────────────────────────────────────────────
    public JsonObject IssueToken(JsonNode? body)
    {
        lock (Lock)
        {
            if (!_keys.TryGetValue((J.Str(body, "appkey"), J.Str(body, "secretkey")), out var acct))
                return J.Err(3, "자격 증명 오류: appkey 또는 secretkey 가 올바르지 않습니다");
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            var exp = DateTime.Now.AddHours(24);
            _tokens[token] = (acct, exp);
            var o = J.Ok();
            o["token"] = token; o["token_type"] = "bearer"; o["expires_dt"] = exp.ToString("yyyyMMddHHmmss");
            return o;
        }
    }

    /// <summary>Account of a valid token ("Bearer x" or bare x), else null.</summary>
    public Account? Auth(string? header)
    {
        var t = (header ?? "").Trim();
        if (t.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) t = t[7..].Trim();
        lock (Lock)
            return t.Length > 0 && _tokens.TryGetValue(t, out var e) && e.Exp > DateTime.Now ? _accounts.GetValueOrDefault(e.Acct) : null;
    }

    // ── REST dispatch: (HTTP status, body) ──────────────────────────────────
    public (int, JsonObject) Rest(string group, string apiId, Account a, JsonNode? b, Outbox ob)
    {
        lock (Lock)
            return (group, apiId) switch
            {
                ("acnt", "ka00001") => (200, With(J.Ok(), "acctNo", a.No)),
                ("acnt", "kt00018") => (200, Balance(a)),
                ("acnt", "ka10075") => (200, OpenOrders(a, J.Str(b, "all_stk_tp"), J.Code(J.Str(b, "stk_cd")))),
                ("acnt", "ka10077") => (200, RealizedToday(a, J.Code(J.Str(b, "stk_cd")))),
                ("ordr", "kt10000") => (200, PlaceOrder(a, true, b, ob)),
                ("ordr", "kt10001") => (200, PlaceOrder(a, false, b, ob)),
                ("ordr", "kt10003") => (200, Cancel(a, b, ob)),
                ("stkinfo", "ka10100") => StockInfo(J.Code(J.Str(b, "stk_cd"))),
                ("stkinfo", "ka10099") => (200, With(J.Ok(), "data", new JsonArray(_stocks.Values.Where(s => s.Market == J.Str(b, "mrkt_tp"))
                                                  .Select(s => (JsonNode)new JsonObject { ["stk_cd"] = s.Code, ["stk_nm"] = s.Name }).ToArray()))),
                ("cndt", "ka10171") => ConditionSearch(J.Str(b, "cond_seq")),
                _ => (400, J.Err(2, $"지원하지 않는 api-id 입니다: {group}/{apiId}")),
            };
    }

    static JsonObject With(JsonObject o, string k, JsonNode? v) { o[k] = v; return o; }

    long SellLocked(string acct, string code) => _open.Where(o => !o.Buy && o.Acct == acct && o.Code == code).Sum(o => o.Left);
    long Reserved(string acct) => _open.Where(o => o.Buy && o.Acct == acct).Sum(o => o.Left * o.Price);

    JsonObject Balance(Account a)
    {
        long pur = 0, evl = 0;
        var list = new JsonArray();
        foreach (var h in a.Holdings)
        {
            var s = _stocks[h.Code];
            long p = J.Round(h.Qty * h.Avg), e = h.Qty * s.Price;
            pur += p; evl += e;
            list.Add(new JsonObject
            {
                ["stk_cd"] = "A" + h.Code, ["stk_nm"] = s.Name, ["evltv_prft"] = J.P15(e - p), ["pur_pric"] = J.P15(J.Round(h.Avg)),
                ["cur_prc"] = J.P15(s.Price), ["rmnd_qty"] = J.P15(h.Qty), ["trde_able_qty"] = J.P15(h.Qty - SellLocked(a.No, h.Code)),
                ["evlt_amt"] = J.P15(e), ["pur_amt"] = J.P15(p), ["sum_cmsn"] = J.P15((p + e) * 15 / 100000), ["tax"] = J.P15(e * 18 / 10000),
            });
        }
        var o = J.Ok("조회가 완료되었습니다");
        o["tot_pur_amt"] = J.P15(pur); o["tot_evlt_amt"] = J.P15(evl); o["tot_evlt_pl"] = J.P15(evl - pur);
        o["tot_prft_rt"] = J.Pct(pur == 0 ? 0 : Math.Round((decimal)(evl - pur) * 100 / pur, 2, MidpointRounding.AwayFromZero));
        o["prsm_dpst_aset_amt"] = J.P15(a.Cash + evl);
        o["acnt_evlt_remn_indv_tot"] = list;
        return o;
    }

    JsonObject OpenOrders(Account a, string allTp, string code) => With(J.Ok("조회가 완료되었습니다"), "oso", new JsonArray(
        _open.Where(o => o.Acct == a.No && (allTp != "1" || o.Code == code)).Select(o => (JsonNode)new JsonObject
        {
            ["ord_no"] = o.No, ["stk_cd"] = o.Code, ["stk_nm"] = _stocks[o.Code].Name, ["ord_qty"] = o.Qty.ToString(),
            ["ord_pric"] = o.Price.ToString(), ["oso_qty"] = o.Left.ToString(), ["io_tp_nm"] = o.Buy ? "+매수" : "-매도",
            ["tm"] = o.Time.ToString("HHmmss"), ["cur_prc"] = _stocks[o.Code].Price.ToString(),
        }).ToArray()));

    JsonObject RealizedToday(Account a, string code)
    {
        var lines = a.Fills.Where(f => code == "" || f.Code == code).ToList();
        var o = J.Ok("조회가 완료되었습니다");
        o["tdy_rlzt_pl"] = lines.Sum(f => J.Round((f.Price - f.Avg) * f.Qty)).ToString();
        o["tdy_rlzt_pl_dtl"] = new JsonArray(lines.Select(f => (JsonNode)new JsonObject
        {
            ["stk_nm"] = _stocks[f.Code].Name, ["cntr_qty"] = f.Qty.ToString(), ["buy_uv"] = J.Round(f.Avg).ToString(),
            ["cntr_pric"] = f.Price.ToString(), ["tdy_sel_pl"] = J.Round((f.Price - f.Avg) * f.Qty).ToString(),
            ["pl_rt"] = J.Pct(f.Avg == 0 ? 0 : Math.Round((f.Price - f.Avg) * 100 / f.Avg, 2, MidpointRounding.AwayFromZero)),
            ["stk_cd"] = f.Code,
        }).ToArray());
        return o;
    }

    (int, JsonObject) StockInfo(string code)
    {
        if (!_stocks.TryGetValue(code, out var s)) return (200, J.Err(2, "종목정보가 없습니다"));
        var o = J.Ok();
        o["stk_cd"] = s.Code; o["name"] = s.Name; o["lastPrice"] = s.Price.ToString("D8"); o["marketCode"] = s.Market;
        return (200, o);
    }

    (int, JsonObject) ConditionSearch(string seq)
    {
        var c = _conditions.FirstOrDefault(x => x.Seq == seq);
        if (c == null) return (200, J.Err(2, "조건검색식이 존재하지 않습니다"));
        return (200, With(J.Ok(), "data", new JsonArray(Matches(c).Select(x => (JsonNode)new JsonObject { ["stk_cd"] = "A" + x }).ToArray())));
    }

    // ── orders ────────────────────────────────────────────────────────────
    JsonObject PlaceOrder(Account a, bool buy, JsonNode? b, Outbox ob)
    {
        string code = J.Code(J.Str(b, "stk_cd")), tp = J.Str(b, "trde_tp");
        long qty = J.Num(b, "ord_qty"), limit = J.Num(b, "ord_uv");
        if (!_stocks.TryGetValue(code, out var s)) return J.Err(2, "종목코드가 올바르지 않습니다", "RC4010");
        if (qty <= 0) return J.Err(2, "주문수량이 올바르지 않습니다", "RC4011");
        if (tp != "0" && tp != "3") return J.Err(2, "지원하지 않는 매매구분입니다", "RC4013");
        bool market = tp == "3";
        if (!market && limit <= 0) return J.Err(2, "주문가격이 올바르지 않습니다", "RC4012");
        if (buy && qty * (market ? s.Price : limit) > a.Cash - Reserved(a.No))
            return J.Err(2, "주문가능금액이 부족합니다", "RC4025");
        if (!buy && qty > (a.Holdings.FirstOrDefault(h => h.Code == code)?.Qty ?? 0) - SellLocked(a.No, code))
            return J.Err(2, "매도가능수량이 부족합니다", "RC4007");

        var o = new Order { No = NextNo(), Acct = a.No, Code = code, Buy = buy, Qty = qty, Left = qty, Price = market ? 0 : limit, Time = DateTime.Now };
        _open.Add(o);
        Notice(o, "접수", null, null, ob);
        if (market || (buy ? limit >= s.Price : limit <= s.Price)) Execute(o, s.Price, o.Left, ob);
        var r = J.Ok(buy ? "매수주문이 완료되었습니다" : "매도주문이 완료되었습니다");
        r["ord_no"] = o.No;
        return r;
    }

    JsonObject Cancel(Account a, JsonNode? b, Outbox ob)
    {
        string orig = J.Str(b, "orig_ord_no");
        var o = _open.FirstOrDefault(x => x.Acct == a.No && SameNo(x.No, orig));
        if (o == null) return J.Err(2, "원주문번호가 존재하지 않습니다", "RC4032");
        long q = J.Num(b, "ord_qty");
        long n = J.Str(b, "all_ord_yn") == "Y" || q <= 0 || q >= o.Left ? o.Left : q;
        o.Left -= n;
        if (o.Left == 0) _open.Remove(o);
        Notice(o, "확인", null, null, ob);
        var r = J.Ok("주문취소가 완료되었습니다");
        r["ord_no"] = NextNo(); r["base_orig_ord_no"] = o.No; r["cncl_qty"] = n.ToString();
        return r;
    }

    /// <summary>Fills qty of o at price, updates cash/holdings/realized/volume, then sends the 체결 notice.</summary>
    void Execute(Order o, long price, long qty, Outbox ob)
    {
        var a = _accounts[o.Acct];
        var s = _stocks[o.Code];
        var h = a.Holdings.FirstOrDefault(x => x.Code == o.Code);
        if (o.Buy)
        {
            if (h == null) a.Holdings.Add(h = new Holding { Code = o.Code });
            h.Avg = (h.Qty * h.Avg + qty * price) / (h.Qty + qty);
            h.Qty += qty;
            a.Cash -= qty * price;
        }
        else
        {
            qty = Math.Min(qty, h?.Qty ?? 0);
            if (h == null || qty == 0) { _open.Remove(o); return; }
            a.Fills.Add(new Realized { Code = o.Code, Qty = qty, Price = price, Avg = h.Avg });
            h.Qty -= qty;
            if (h.Qty == 0) a.Holdings.Remove(h);
            a.Cash += qty * price;
        }
        s.Volume += qty; s.Amount += qty * price;
        o.Left -= qty;
        if (o.Left == 0) _open.Remove(o);
        Notice(o, "체결", price, qty, ob);
    }

    void Notice(Order o, string status, long? price, long? qty, Outbox ob)
    {
        var json = Real("00", "주문체결", "", new JsonObject
        {
            ["9201"] = o.Acct, ["9203"] = o.No, ["9001"] = "A" + o.Code, ["302"] = _stocks[o.Code].Name,
            ["900"] = o.Qty.ToString(), ["902"] = o.Left.ToString(), ["910"] = price?.ToString() ?? "",
            ["911"] = qty?.ToString() ?? "", ["913"] = status, ["907"] = o.Buy ? "2" : "1",
        });
        foreach (var ss in Sessions.Where(x => x.LoggedIn && x.Accounts.Contains(o.Acct))) ob.Add((ss, json));
    }

    public static string Real(string type, string name, string item, JsonObject values) => new JsonObject
    {
        ["trnm"] = "REAL",
        ["data"] = new JsonArray(new JsonObject { ["type"] = type, ["name"] = name, ["item"] = item, ["values"] = values }),
    }.ToJsonString(J.Opts);

    // ── prices and conditions ─────────────────────────────────────────────
    /// <summary>Sets a price: 0B ticks, fills of crossing open orders, 02 condition changes. False if unknown.</summary>
    public bool SetPrice(string code, long price, Outbox ob)
    {
        lock (Lock)
        {
            if (!_stocks.TryGetValue(J.Code(code), out var s)) return false;
            s.Price = price; s.High = Math.Max(s.High, price); s.Low = Math.Min(s.Low, price);
            decimal diff = price - s.Prev;
            var tick = Real("0B", "주식체결", s.Code, new JsonObject
            {
                ["10"] = (diff > 0 ? "+" : diff < 0 ? "-" : "") + price, ["11"] = J.Signed(diff, "0"),
                ["12"] = J.Signed(s.Prev == 0 ? 0 : Math.Round(diff * 100 / s.Prev, 2, MidpointRounding.AwayFromZero), "0.00"),
                ["13"] = s.Volume.ToString(), ["14"] = s.Amount.ToString(),
                ["16"] = s.Open.ToString(), ["17"] = s.High.ToString(), ["18"] = s.Low.ToString(),
            });
            foreach (var ss in Sessions.Where(x => x.LoggedIn && x.Codes.Contains(s.Code))) ob.Add((ss, tick));

            foreach (var o in _open.Where(o => o.Code == s.Code && (o.Buy ? o.Price >= price : o.Price <= price)).ToList())
                Execute(o, o.Price, o.Left, ob);  // a resting limit order fills at its limit

            foreach (var ss in Sessions.Where(x => x.LoggedIn))
                foreach (var (seq, had) in ss.Conditions)
                {
                    var c = _conditions.First(x => x.Seq == seq);
                    var now = Matches(c).ToHashSet();
                    foreach (var x in now.Except(had)) ob.Add((ss, CondEvent(seq, x, "I")));
                    foreach (var x in had.Except(now)) ob.Add((ss, CondEvent(seq, x, "D")));
                    had.Clear(); had.UnionWith(now);
                }
            return true;
        }
    }

    static string CondEvent(string seq, string code, string io) => Real("02", "조건검색", "A" + code,
        new JsonObject { ["9001"] = "A" + code, ["841"] = seq, ["843"] = io, ["20"] = J.Now });

    public IEnumerable<string> Matches(Condition c) => _stocks.Values.Where(c.Matches).Select(s => s.Code);
    public Condition? FindCondition(string seq) => _conditions.FirstOrDefault(x => x.Seq == seq);
    public IReadOnlyList<Condition> Conditions => _conditions;
}
