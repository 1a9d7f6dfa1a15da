// Stand-in for the game's web backend ("Moocoins"), for use on loopback only.
// It is the HTTP proxy named by http_proxy=http://127.0.0.1:PORT: it accepts proxy-form
// ("POST http://backend.example/Moocoins/party/save HTTP/1.1") and origin-form requests,
// answers every one of them itself from a small JSON store kept in the data file, and never
// opens a connection to any other address. The URL path picks the endpoint; the host is ignored.
// The session token comes in the "token" header, not in the URL; a POST without one is refused.

using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class Backend
{
    const string WebPage = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\"><title>ok</title></html>";
    const int MaxBody = 1 << 20;
    static readonly object Gate = new();
    // Relaxed escaping keeps non-ASCII text readable ("Cé"); quotes, backslashes and control characters are still escaped.
    static readonly JsonSerializerOptions Opts = new() { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly JsonSerializerOptions Wire = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static Store store = new();
    static string dataFile;

    public class Player { public string Id, FirstName, LastName, Name; }
    public class Party { public string PlayerId, Projet, Date; public double Score, Moocoins; }
    public class Invitation { public string PlayerId, InvitedId, Projet, Date, RewardDate; public bool Rewarded; public double RewardMoocoins; }
    // TRANSFERT: PlayerId asks DebiteurId to pay (WAITING -> DONE/REFUSE). DON: PlayerId gives to DebiteurId (DONE at once).
    public class Transfer { public int Id; public string PlayerId, DebiteurId, Projet, Operation, Etat, Date; public double Moocoins; }
    public class Store
    {
        public List<Player> Players = new(); public List<Party> Parties = new();
        public List<Invitation> Invitations = new(); public List<Transfer> Transfers = new();
        public int NextTransferId = 1;
    }

    // Binds 127.0.0.1:port, prints the one stdout line, and serves in the background.
    public static void Start(string[] args)
    {
        string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVERS_PORT");
        int port = string.IsNullOrWhiteSpace(portText) ? 8765 : int.Parse(portText, CultureInfo.InvariantCulture);
        dataFile = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("SERVERS_DATA");
        if (string.IsNullOrWhiteSpace(dataFile)) dataFile = Path.Combine(Path.GetTempPath(), "servers-data.json");
        dataFile = Path.GetFullPath(dataFile);
        Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
        Load();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Out.WriteLine($"Servers listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                try { var client = await listener.AcceptTcpClientAsync(); _ = Task.Run(() => Serve(client)); }
                catch (Exception e) { Console.Error.WriteLine("servers: accept failed: " + e.Message); await Task.Delay(100); }
            }
        });
    }

    static void Load()
    {
        if (!File.Exists(dataFile)) return;
        try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(dataFile), Opts) ?? new Store(); }
        catch (Exception e)
        {
            Console.Error.WriteLine($"servers: cannot read {dataFile} ({e.Message}); moved to .bad, starting empty");
            File.Move(dataFile, dataFile + ".bad", true);
        }
    }

    static void Save()
    {
        string tmp = dataFile + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(store, Opts));
        File.Move(tmp, dataFile, true);
    }

    static async Task Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
                var ct = cts.Token;
                var stream = client.GetStream();
                var reader = new Reader(stream, ct);
                string requestLine = await reader.Line();
                if (string.IsNullOrWhiteSpace(requestLine)) return;
                string[] parts = requestLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 3) { await Send(stream, 400, "text/plain", "bad request", false, ct); return; }
                string method = parts[0].ToUpperInvariant(), target = parts[1];
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (string h; !string.IsNullOrEmpty(h = await reader.Line());)
                {
                    int i = h.IndexOf(':');
                    if (i > 0) headers[h[..i].Trim()] = h[(i + 1)..].Trim();
                    if (headers.Count > 100) throw new IOException("too many headers");
                }
                if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    await stream.WriteAsync("HTTP/1.1 100 Continue\r\n\r\n"u8.ToArray(), ct);
                byte[] body;
                if (headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked", StringComparison.OrdinalIgnoreCase))
                {
                    var ms = new MemoryStream();
                    for (int size; (size = Convert.ToInt32((await reader.Line() ?? "0").Split(';')[0].Trim(), 16)) > 0;)
                    {
                        if (ms.Length + size > MaxBody) throw new IOException("body too large");
                        ms.Write(await reader.Bytes(size));
                        await reader.Line();
                    }
                    while (!string.IsNullOrEmpty(await reader.Line())) { } // trailers
                    body = ms.ToArray();
                }
                else
                {
                    int n = headers.TryGetValue("Content-Length", out var cl) ? int.Parse(cl, CultureInfo.InvariantCulture) : 0;
                    if (n < 0 || n > MaxBody) { await Send(stream, 413, "text/plain", "too large", false, ct); return; }
                    body = await reader.Bytes(n);
                }

                string path = target;
                if (target.Contains("://")) path = Uri.TryCreate(target, UriKind.Absolute, out var uri) ? uri.AbsolutePath : "/";
                else { int q = path.IndexOfAny(['?', '#']); if (q >= 0) path = path[..q]; }
                path = path.TrimEnd('/');

                int code = 200; string type = "application/json", answer;
                if (method == "CONNECT") { code = 405; type = "text/plain"; answer = "only plain http is served here"; }
                else if (method != "POST") { type = "text/html"; answer = WebPage; }
                else if (!Routes.TryGetValue(path, out var handler)) { code = 404; answer = Statut("unknown").ToJsonString(Wire); }
                else if (!headers.TryGetValue("token", out var token) || token == "") { code = 401; answer = Statut("echec").ToJsonString(Wire); }
                else
                {
                    try { lock (Gate) answer = handler(ParseBody(body)).ToJsonString(Wire); }
                    catch (Exception e) { Console.Error.WriteLine($"servers: {path}: {e.Message}"); code = 500; answer = Statut("echec").ToJsonString(Wire); }
                }
                Console.Error.WriteLine($"servers: {method} {path} -> {code}");
                await Send(stream, code, type, answer, method == "HEAD", ct);
                client.Client.Shutdown(SocketShutdown.Send);
            }
            catch (Exception e) { Console.Error.WriteLine("servers: connection error: " + e.Message); }
        }
    }

    static async Task Send(Stream s, int code, string type, string body, bool headOnly, CancellationToken ct)
    {
        byte[] b = Encoding.UTF8.GetBytes(body);
        string reason = code switch { 200 => "OK", 400 => "Bad Request", 401 => "Unauthorized", 404 => "Not Found", 405 => "Method Not Allowed", 413 => "Payload Too Large", _ => "Internal Server Error" };
        await s.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {reason}\r\nContent-Type: {type}; charset=utf-8\r\nContent-Length: {b.Length}\r\nConnection: close\r\n\r\n"), ct);
        if (!headOnly) await s.WriteAsync(b, ct);
    }

    // Buffered reader for CRLF header lines and exact-length body bytes.
    sealed class Reader(Stream s, CancellationToken ct)
    {
        readonly byte[] buf = new byte[8192];
        int pos, len;
        async Task<bool> Fill() { pos = 0; len = await s.ReadAsync(buf, ct); return len > 0; }
        public async Task<string> Line() // null at end of stream
        {
            var sb = new StringBuilder();
            while (true)
            {
                if (pos == len && !await Fill()) return sb.Length == 0 ? null : throw new IOException("connection closed mid-line");
                byte b = buf[pos++];
                if (b == '\n') return sb.ToString().TrimEnd('\r');
                if (sb.Length > 16384) throw new IOException("line too long");
                sb.Append((char)b);
            }
        }
        public async Task<byte[]> Bytes(int n)
        {
            var r = new byte[n];
            for (int got = 0, k; got < n; got += k)
            {
                if (pos == len && !await Fill()) throw new IOException("body cut short");
                k = Math.Min(n - got, len - pos);
                Buffer.BlockCopy(buf, pos, r, got, k);
                pos += k;
            }
            return r;
        }
    }

    // ---- endpoints (called under Gate; the ones that change the store save it) ----

    static readonly Dictionary<string, Func<JsonElement, JsonObject>> Routes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["/Moocoins/player/verify"] = b => Statut(FindPlayer(S(b, "player", "idplayer")) != null ? "existant" : "non_existant"),
        ["/Moocoins/player/create"] = b =>
        {
            string id = S(b, "player", "idplayer");
            if (id == "") return Statut("echec");
            var p = FindPlayer(id);
            if (p == null) store.Players.Add(p = new Player { Id = id });
            p.FirstName = S(b, "player", "first_name"); p.LastName = S(b, "player", "last_name"); p.Name = S(b, "player", "name");
            if (p.Name == "") p.Name = $"{p.FirstName} {p.LastName}".Trim();
            Save(); return Statut("sucess");
        },
        ["/Moocoins/player/getuserid"] = b =>
        {
            string name = S(b, "user", "name");
            if (name == "") name = $"{S(b, "user", "first_name")} {S(b, "user", "last_name")}".Trim();
            var p = name == "" ? null : store.Players.FirstOrDefault(p => Same(p.Name, name) || Same($"{p.FirstName} {p.LastName}", name));
            return new JsonObject { ["id"] = p?.Id ?? "empty" };
        },
        ["/Moocoins/party/save"] = b =>
        {
            string id = S(b, "player", "idplayer");
            if (id == "") return Statut("echec");
            store.Parties.Add(new Party { PlayerId = id, Projet = S(b, "player", "projet"), Score = Num(S(b, "player", "score")), Moocoins = Num(S(b, "player", "moocoins")), Date = Now() });
            Save(); return Statut("sucess");
        },
        ["/Moocoins/party/gethighscore"] = b =>
            new JsonObject { ["highscore"] = F(PartiesOf(S(b, "player", "idplayer"), S(b, "player", "projet")).Select(p => p.Score).DefaultIfEmpty(0).Max()) },
        ["/Moocoins/party/gettotalmoocoins"] = b => new JsonObject { ["total_moocoins"] = F(Total(S(b, "player", "idplayer"))) },
        ["/Moocoins/party/getparty"] = b => Result(PartiesOf(S(b, "player", "idplayer"), S(b, "player", "projet"))
            .Select(p => new JsonObject { ["score"] = F(p.Score), ["moocoins"] = F(p.Moocoins), ["date"] = p.Date })),
        ["/Moocoins/Invited/create"] = b =>
        {
            string id = S(b, "player", "idplayer"), invited = S(b, "player", "id_player_invited"), projet = S(b, "player", "projet");
            if (id == "" || invited == "") return Statut("echec");
            if (!store.Invitations.Any(i => i.PlayerId == id && i.InvitedId == invited && i.Projet == projet))
            {
                store.Invitations.Add(new Invitation { PlayerId = id, InvitedId = invited, Projet = projet, Date = Now() });
                Save();
            }
            return Statut("sucess");
        },
        ["/Moocoins/Invited/getPlayer"] = b =>
        {
            // An invited person rewards one inviter, once: the first invitation naming them.
            string invited = S(b, "player", "id_player_invited");
            var inv = invited == "" ? null
                : (store.Invitations.FirstOrDefault(i => i.InvitedId == invited && i.Rewarded) ?? store.Invitations.FirstOrDefault(i => i.InvitedId == invited));
            if (inv == null) return new JsonObject { ["idplayer"] = "none" };
            if (!inv.Rewarded)
            {
                inv.Rewarded = true; inv.RewardMoocoins = Num(S(b, "player", "moocoins")); inv.RewardDate = Now();
                Save();
            }
            return new JsonObject { ["idplayer"] = inv.PlayerId };
        },
        ["/Moocoins/Transaction/savetransfert"] = b =>
        {
            string id = S(b, "player", "idplayer"), deb = S(b, "player", "iddebiteur"), op = S(b, "player", "operation").ToUpperInvariant();
            double m = Num(S(b, "player", "moocoins"));
            if (id == "" || deb == "" || m <= 0 || (op != "TRANSFERT" && op != "DON")) return Statut("echec");
            store.Transfers.Add(new Transfer
            {
                Id = store.NextTransferId++, PlayerId = id, DebiteurId = deb, Projet = S(b, "player", "projet"), Operation = op,
                Moocoins = m, Etat = op == "DON" ? "DONE" : "WAITING", Date = Now(),
            });
            Save(); return Statut("sucess");
        },
        ["/Moocoins/Transaction/getTransfertToPlayer"] = b => Result(Asks(S(b, "etat")).Where(t => t.DebiteurId == S(b, "id"))
            .Select(t => new JsonObject { ["id"] = Id(t), ["player_name"] = NameOf(t.PlayerId), ["player_id"] = t.PlayerId, ["moocoins"] = F(t.Moocoins), ["date"] = t.Date })),
        ["/Moocoins/Transaction/getTransfertFromPlayer"] = b => Result(Asks(S(b, "etat")).Where(t => t.PlayerId == S(b, "id"))
            .Select(t => new JsonObject { ["id"] = Id(t), ["player_name"] = NameOf(t.DebiteurId), ["moocoins"] = F(t.Moocoins), ["date"] = t.Date })),
        ["/Moocoins/Transaction/checkTransfert"] = b =>
        {
            // Only a WAITING ask can be answered, and only once.
            var t = store.Transfers.FirstOrDefault(t => t.Operation == "TRANSFERT" && Id(t) == S(b, "id"));
            string r = S(b, "reponse").ToLowerInvariant();
            if (t == null || t.Etat != "WAITING" || (r != "yes" && r != "no")) return Statut("echec");
            t.Etat = r == "yes" ? "DONE" : "REFUSE";
            Save(); return Statut("sucess");
        },
        ["/Moocoins/Transaction/getInvitationMoocoins"] = b => Result(store.Invitations.Where(i => i.Rewarded && i.PlayerId == S(b, "id"))
            .Select(i => new JsonObject { ["player_name"] = NameOf(i.InvitedId), ["moocoins"] = F(i.RewardMoocoins), ["date"] = i.RewardDate })),
    };

    // total_moocoins = moocoins of the player's own parties (all projets)
    //   + invitation rewards earned as inviter
    //   + DON received − DON given
    //   + accepted (DONE) TRANSFERT asks where the player is the creditor − those where the player is the debtor.
    // It may go below zero; nothing is checked against the balance.
    static double Total(string id)
    {
        double total = store.Parties.Where(p => p.PlayerId == id).Sum(p => p.Moocoins)
            + store.Invitations.Where(i => i.Rewarded && i.PlayerId == id).Sum(i => i.RewardMoocoins);
        foreach (var t in store.Transfers.Where(t => t.Etat == "DONE"))
        {
            int sign = t.Operation == "DON" ? -1 : 1; // sign for PlayerId: giver of a DON, creditor of a TRANSFERT
            total += ((t.PlayerId == id ? sign : 0) - (t.DebiteurId == id ? sign : 0)) * t.Moocoins;
        }
        return total;
    }

    static IEnumerable<Party> PartiesOf(string id, string projet) => store.Parties.Where(p => p.PlayerId == id && p.Projet == projet);
    static IEnumerable<Transfer> Asks(string etat) => store.Transfers.Where(t => t.Operation == "TRANSFERT" && Same(t.Etat, etat));
    static Player FindPlayer(string id) => id == "" ? null : store.Players.FirstOrDefault(p => p.Id == id);
    static string NameOf(string id) => FindPlayer(id)?.Name is { Length: > 0 } n ? n : id;
    static string Id(Transfer t) => t.Id.ToString(CultureInfo.InvariantCulture);
    static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    static JsonObject Statut(string s) => new() { ["statut"] = s };

    static JsonObject Result(IEnumerable<JsonObject> rows)
    {
        var a = new JsonArray(rows.Select(r => (JsonNode)r).ToArray());
        return new JsonObject { ["result"] = a.Count == 0 ? (JsonNode)"empty" : a };
    }

    // Numbers arrive as strings written by Unity's float.ToString() ("12.5", maybe "12,5" or "1E+07").
    static double Num(string s) =>
        double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) && double.IsFinite(d) ? d : 0;
    static string F(double d) => Math.Round(d, 6).ToString(CultureInfo.InvariantCulture);

    static JsonElement ParseBody(byte[] body)
    {
        try { return JsonDocument.Parse(body).RootElement; }
        catch (JsonException) { return default; } // the scripts build JSON by hand; treat junk as an empty body
    }

    // String value at b.k1.k2..., "" when missing; numbers are given as their JSON text.
    static string S(JsonElement e, params string[] keys)
    {
        foreach (var k in keys)
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(k, out e)) return "";
        return e.ValueKind switch
        {
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.GetRawText(),
            JsonValueKind.True => "true",
            JsonValueKind.False => "false",
            _ => "",
        };
    }
}
