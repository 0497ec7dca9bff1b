// Stand-in for the Kiwoom broker's server, written from the client's callers in src/ (KiwoomRestService,
// KiwoomWebSocketService, KiwoomApiAdapter), for tests and tries. Not the broker's code.
// Run: dotnet run --project stubs/KiwoomStub -- --urls http://127.0.0.1:5080
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using KiwoomStub;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information); // keeps "Now listening on"
var app = builder.Build();
app.UseWebSockets();

var m = new Market(Path.Combine(AppContext.BaseDirectory, "market.json"));

static IResult Json(JsonNode body, int status = 200) =>
    Results.Text(body.ToJsonString(J.Opts), "application/json; charset=utf-8", Encoding.UTF8, status);

static async Task<JsonNode?> Body(HttpRequest r)
{
    try { return await JsonNode.ParseAsync(r.Body); } catch { return null; }
}

async Task Send(Session s, string json)
{
    await s.Gate.WaitAsync();
    try
    {
        if (s.Ws.State == WebSocketState.Open)
            await s.Ws.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, CancellationToken.None);
    }
    catch { /* closed underneath us: ignored */ }
    finally { s.Gate.Release(); }
}

async Task Flush(Outbox ob) { foreach (var (s, json) in ob) await Send(s, json); }

// ── REST ──────────────────────────────────────────────────────────────────
app.MapPost("/oauth2/token", async (HttpRequest r) => Json(m.IssueToken(await Body(r))));

app.MapPost("/api/dostk/{group}", async (string group, HttpRequest r) =>
{
    var a = m.Auth(r.Headers.Authorization);
    if (a == null) return Json(J.Err(3, "token 오류: 유효하지 않거나 만료된 접근토큰입니다"), 401);
    var ob = new Outbox();
    var (status, body) = m.Rest(group, r.Headers["api-id"].ToString().Trim(), a, await Body(r), ob);
    await Flush(ob); // notices go out after the state changed and before the reply
    return Json(body, status);
});

// ── driving endpoints (not broker API) ─────────────────────────────────────
app.MapPost("/stub/price", async (HttpRequest r) =>
{
    var b = await Body(r);
    long price = J.Num(b, "price");
    if (price <= 0) return Json(new JsonObject { ["ok"] = false, ["error"] = "price must be > 0" }, 400);
    var ob = new Outbox();
    if (!m.SetPrice(J.Str(b, "stk_cd"), price, ob)) return Json(new JsonObject { ["ok"] = false, ["error"] = "unknown stk_cd" }, 404);
    await Flush(ob);
    return Json(new JsonObject { ["ok"] = true });
});

app.MapPost("/stub/drop", async () =>
{
    List<Session> all;
    lock (m.Lock) { all = [.. m.Sessions]; m.Sessions.Clear(); }
    foreach (var s in all)
    {
        await s.Gate.WaitAsync();
        try { await s.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "dropped by stub", CancellationToken.None); }
        catch { }
        finally { s.Gate.Release(); }
        _ = Task.Delay(2000).ContinueWith(_ => s.Ws.Abort()); // in case the client never answers the close
    }
    return Json(new JsonObject { ["dropped"] = all.Count });
});

// ── WebSocket ─────────────────────────────────────────────────────────────
app.Map("/api/dostk/websocket", async (HttpContext ctx) =>
{
    if (!ctx.WebSockets.IsWebSocketRequest) { ctx.Response.StatusCode = 400; return; }
    var s = new Session { Ws = await ctx.WebSockets.AcceptWebSocketAsync() };
    lock (m.Lock) m.Sessions.Add(s);
    var buf = new byte[16384];
    var msg = new MemoryStream();
    try
    {
        while (s.Ws.State == WebSocketState.Open)
        {
            msg.SetLength(0);
            WebSocketReceiveResult res;
            do { res = await s.Ws.ReceiveAsync(buf, CancellationToken.None); msg.Write(buf, 0, res.Count); } while (!res.EndOfMessage);
            if (res.MessageType == WebSocketMessageType.Close) break;
            JsonNode? n;
            try { n = JsonNode.Parse(msg.ToArray()); } catch { continue; }
            if (!await OnMessage(s, n)) break;
        }
        if (s.Ws.State == WebSocketState.CloseReceived)
        {
            await s.Gate.WaitAsync();
            try { await s.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); } finally { s.Gate.Release(); }
        }
    }
    catch { /* aborted or reset */ }
    finally { lock (m.Lock) m.Sessions.Remove(s); }
});

// Handles one client frame; false closes the socket.
async Task<bool> OnMessage(Session s, JsonNode? n)
{
    string trnm = J.Str(n, "trnm");
    if (trnm is "PING" or "PINGPONG" or "") return true;
    JsonObject reply;
    if (trnm == "LOGIN")
    {
        bool ok = m.Auth(J.Str(n, "token")) != null;
        lock (m.Lock) s.LoggedIn = ok;
        reply = ok ? J.Ok("접속이 허용되었습니다") : J.Err(1, "LOGIN 실패: token 이 유효하지 않거나 만료되었습니다");
        reply.Insert(0, "trnm", "LOGIN");
        await Send(s, reply.ToJsonString(J.Opts));
        if (!ok)
        {
            await s.Gate.WaitAsync();
            try { await s.Ws.CloseOutputAsync(WebSocketCloseStatus.PolicyViolation, "login failed", CancellationToken.None); } catch { }
            finally { s.Gate.Release(); }
        }
        return ok;
    }
    lock (m.Lock)
    {
        string seq = J.Str(n, "seq");
        if (!s.LoggedIn) reply = J.Err(1, "LOGIN 이 필요합니다");
        else switch (trnm)
        {
            case "CNSRLST":
                reply = J.Ok();
                reply["data"] = new JsonArray(m.Conditions.Select(c => (JsonNode)new JsonObject { ["seq"] = c.Seq, ["name"] = c.Name }).ToArray());
                break;
            case "CNSRREQ":
                var c = m.FindCondition(seq);
                if (c == null) { reply = J.Err(1, "조건검색식이 존재하지 않습니다"); break; }
                var now = m.Matches(c).ToHashSet();
                if (J.Str(n, "search_type") == "1") s.Conditions[seq] = now;
                reply = J.Ok();
                reply["data"] = new JsonArray(now.Select(x => (JsonNode)new JsonObject { ["jmcode"] = "A" + x }).ToArray());
                break;
            case "CNSRCLR":
                s.Conditions.Remove(seq);
                reply = J.Ok();
                break;
            case "REG":
            case "REMOVE":
                foreach (var d in (n!["data"] as JsonArray ?? []).OfType<JsonObject>())
                {
                    var types = (d["type"] as JsonArray ?? []).Select(t => t?.ToString() ?? "").ToList();
                    var items = (d["item"] as JsonArray ?? []).Select(t => t?.ToString() ?? "").ToList();
                    foreach (var t in types)
                    {
                        (HashSet<string>? set, IEnumerable<string> list) = t switch
                        {
                            "0B" => (s.Codes, items.Select(J.Code)),
                            "00" => (s.Accounts, items.SelectMany(i => i.Split(';')).Select(i => i.Trim())),
                            _ => (null, Enumerable.Empty<string>()),
                        };
                        if (set == null) continue;
                        foreach (var i in list.Where(i => i != ""))
                            if (trnm == "REG") set.Add(i); else set.Remove(i);
                    }
                }
                reply = J.Ok();
                break;
            default:
                reply = J.Err(1, $"지원하지 않는 trnm 입니다: {trnm}");
                break;
        }
        reply.Insert(0, "trnm", trnm);
        if (trnm.StartsWith("CNSR") && trnm != "CNSRLST") reply.Insert(1, "seq", seq);
    }
    await Send(s, reply.ToJsonString(J.Opts));
    return true;
}

app.Run();
