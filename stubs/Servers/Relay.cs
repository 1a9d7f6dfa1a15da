// Stand-in for the Photon server, for use on loopback only: the relay that the Photon stand-in
// (stubs/Photon, PHOTON_SERVER=127.0.0.1:PORT+1) talks to, one line of JSON a message.
// Rooms hold up to two players, numbered 1, 2, ... in join order (the lowest is the master client).
// Events go out in the order they come in, to the other players and, when asked, back to the
// sender; cached ones are sent again to a player who joins later. When a player leaves, what they
// cached goes, and the others hear of it through the player list.
//   in:  {"op":"join","room":null|"name","create":bool,"name":"player"}  {"op":"name","name":".."}
//        {"op":"event","cache":bool,"echo":bool,"data":{..}}
//   out: {"op":"joined","room":"..","id":n,"players":[..]}  {"op":"failed"}
//        {"op":"players","players":[{"id":n,"name":".."}]}  {"op":"event","from":n,"data":{..}}

using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;

public static class Relay
{
    const int MaxPlayers = 2;
    static readonly object Gate = new();
    static readonly List<Room> Rooms = new();
    static int roomCount;

    class Client { public StreamWriter Out; public Room Room; public int Id; public string Name = ""; }
    class Room { public string Name; public int LastId; public List<Client> Players = new(); public List<(int From, string Line)> Cache = new(); }

    // Binds 127.0.0.1 on the backend's port plus one, prints the one stdout line, and serves in the background.
    public static void Start(string[] args)
    {
        string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVERS_PORT");
        int port = (string.IsNullOrWhiteSpace(portText) ? 8765 : int.Parse(portText, CultureInfo.InvariantCulture)) + 1;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Out.WriteLine($"Relay listening on 127.0.0.1:{port}");
        Console.Out.Flush();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                try { var client = await listener.AcceptTcpClientAsync(); _ = Task.Run(() => Serve(client)); }
                catch (Exception e) { Console.Error.WriteLine("relay: accept failed: " + e.Message); await Task.Delay(100); }
            }
        });
    }

    static void Serve(TcpClient tcp)
    {
        var me = new Client();
        using (tcp)
        {
            try
            {
                var reader = new StreamReader(tcp.GetStream());
                me.Out = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null) lock (Gate) Handle(me, JsonNode.Parse(line));
            }
            catch (Exception e) { Console.Error.WriteLine("relay: " + e.Message); }
            lock (Gate) Leave(me);
        }
    }

    static void Handle(Client me, JsonNode m)
    {
        string op = (string)m["op"];
        if (op == "join" && me.Room == null)
        {
            string name = (string)m["room"];
            Room room = Rooms.FirstOrDefault(r => (name == null || r.Name == name) && r.Players.Count < MaxPlayers);
            if ((bool)m["create"]) room = name != null && Rooms.Any(r => r.Name == name) ? null : new Room { Name = name ?? "room" + ++roomCount };
            if (room == null) { Send(me, new JsonObject { ["op"] = "failed" }.ToJsonString()); return; }
            if (!Rooms.Contains(room)) Rooms.Add(room);
            me.Room = room;
            me.Id = ++room.LastId;
            me.Name = (string)m["name"] ?? "";
            room.Players.Add(me);
            Send(me, new JsonObject { ["op"] = "joined", ["room"] = room.Name, ["id"] = me.Id, ["players"] = PlayerList(room) }.ToJsonString());
            foreach (var cached in room.Cache) Send(me, cached.Line);
            Players(room, me);
        }
        else if (op == "name" && me.Room != null)
        {
            me.Name = (string)m["name"] ?? "";
            Players(me.Room, me);
        }
        else if (op == "event" && me.Room != null)
        {
            string line = new JsonObject { ["op"] = "event", ["from"] = me.Id, ["data"] = m["data"]?.DeepClone() }.ToJsonString();
            foreach (Client c in me.Room.Players) if (c != me) Send(c, line);
            if ((bool)m["echo"]) Send(me, line);
            if ((bool)m["cache"]) me.Room.Cache.Add((me.Id, line));
        }
    }

    static void Leave(Client me)
    {
        Room room = me.Room;
        if (room == null) return;
        me.Room = null;
        room.Players.Remove(me);
        room.Cache.RemoveAll(c => c.From == me.Id);
        if (room.Players.Count == 0) Rooms.Remove(room);
        else Players(room, null);
    }

    static JsonArray PlayerList(Room room)
    {
        return new JsonArray(room.Players.Select(p => (JsonNode)new JsonObject { ["id"] = p.Id, ["name"] = p.Name }).ToArray());
    }

    // The player list, to everyone in the room but the one it is not news to.
    static void Players(Room room, Client except)
    {
        string line = new JsonObject { ["op"] = "players", ["players"] = PlayerList(room) }.ToJsonString();
        foreach (Client c in room.Players) if (c != except) Send(c, line);
    }

    static void Send(Client c, string line)
    {
        try { c.Out.WriteLine(line); }
        catch (Exception e) { Console.Error.WriteLine("relay: send to player " + c.Id + " failed: " + e.Message); }
    }
}
