// Stand-in for Photon PUN's client API (PhotonNetwork, PhotonView, PhotonPlayer, Room,
// PhotonTargets, PeerState, PunRPC, Photon.MonoBehaviour): only the members the game's scripts
// call. It talks to the relay in stubs/Servers (the setting PHOTON_SERVER=host:port), one line of
// JSON a message. What arrives is read on a socket thread and queued; the queue is handled in the
// engine's frame by PhotonHandler, so RPCs and instantiations run between the scripts' Updates.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

/// <summary>The game sends every RPC through the server to everyone in the room, itself included,
/// and has it kept for players who join later.</summary>
public enum PhotonTargets { AllBufferedViaServer }

public enum PeerState { PeerCreated, ConnectedToMaster, Joining, Joined }

public class Room
{
    public string name { get; internal set; }
}

public class PhotonPlayer
{
    public readonly bool isLocal;
    string nickName = "";
    internal PhotonPlayer(bool isLocal, int id) { this.isLocal = isLocal; ID = id; }
    public int ID { get; internal set; }
    /// <summary>The local player's name goes to the other players of the room.</summary>
    public string name
    {
        get { return nickName; }
        set
        {
            nickName = value ?? "";
            if (isLocal && PhotonNetwork.inRoom) PhotonNetwork.Send(new JsonObject { ["op"] = "name", ["name"] = nickName });
        }
    }
    public override string ToString() { return "#" + ID.ToString("00") + " '" + name + "'"; }
}

/// <summary>A networked object. Scene views have fixed IDs below 1000; an object made by
/// PhotonNetwork.Instantiate gets its creator's ID times 1000 plus a count, on every client.</summary>
public class PhotonView : MonoBehaviour
{
    public int viewID;
    /// <summary>0 for a scene view, which the master client counts as its own.</summary>
    public int ownerId;
    public bool isMine { get { return ownerId == PhotonNetwork.player.ID || ownerId == 0 && PhotonNetwork.isMasterClient; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        var args = new JsonArray(parameters.Select(p => JsonSerializer.SerializeToNode(p)).ToArray());
        PhotonNetwork.SendEvent(new JsonObject { ["k"] = "rpc", ["view"] = viewID, ["method"] = methodName, ["args"] = args }, true, true);
    }

    /// <summary>Asks the owner's client, whose scripts get OnOwnershipRequest.</summary>
    public void RequestOwnership() { PhotonNetwork.SendEvent(new JsonObject { ["k"] = "request", ["view"] = viewID }, false, false); }

    public void TransferOwnership(int newOwnerId)
    {
        ownerId = newOwnerId;
        PhotonNetwork.SendEvent(new JsonObject { ["k"] = "owner", ["view"] = viewID, ["owner"] = newOwnerId }, true, false);
    }

    public override string ToString() { return "View " + viewID + " on " + gameObject.name; }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public static class PhotonNetwork
{
    static TcpClient connection;
    static StreamWriter output;
    static readonly ConcurrentQueue<(TcpClient from, JsonNode message)> incoming = new ConcurrentQueue<(TcpClient, JsonNode)>();
    static List<PhotonPlayer> players = new List<PhotonPlayer>();
    static int lastViewId, awaited, answered;
    static bool joiningRandom;
    static GameObject handler;

    public static readonly PhotonPlayer player = new PhotonPlayer(true, -1);
    public static PeerState connectionStateDetailed { get; private set; } = PeerState.PeerCreated;
    public static Room room { get; private set; }
    public static bool inRoom { get { return connectionStateDetailed == PeerState.Joined; } }
    public static bool isMasterClient { get { return inRoom && players.Min(p => p.ID) == player.ID; } }
    public static PhotonPlayer[] playerList { get { return players.ToArray(); } }
    public static PhotonPlayer[] otherPlayers { get { return players.Where(p => !p.isLocal).ToArray(); } }
    /// <summary>Here the players of the room, the only ones the relay tells about.</summary>
    public static int countOfPlayers { get { return players.Count; } }
    public static string playerName { get { return player.name; } set { player.name = value; } }

    /// <summary>Connects to the relay named by PHOTON_SERVER; OnConnectedToMaster follows in a frame.
    /// Without a relay the state stays PeerCreated.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionStateDetailed != PeerState.PeerCreated) return false;
        if (!handler)
        {
            handler = new GameObject("PhotonMono");
            handler.AddComponent<PhotonHandler>();
            UnityEngine.Object.DontDestroyOnLoad(handler);
        }
        string server = Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "";
        var tcp = new TcpClient();
        try
        {
            int colon = server.LastIndexOf(':');
            tcp.Connect(server.Substring(0, colon), int.Parse(server.Substring(colon + 1)));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Photon: no connection to PHOTON_SERVER '" + server + "': " + e.Message);
            tcp.Dispose();
            return false;
        }
        connection = tcp;
        output = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
        var reader = new StreamReader(tcp.GetStream());
        connectionStateDetailed = PeerState.ConnectedToMaster;
        incoming.Enqueue((tcp, new JsonObject { ["op"] = "connected" }));
        new System.Threading.Thread(() =>
        {
            try { string line; while ((line = reader.ReadLine()) != null) incoming.Enqueue((tcp, JsonNode.Parse(line))); }
            catch (Exception) { }
            incoming.Enqueue((tcp, new JsonObject { ["op"] = "closed" }));
        }) { IsBackground = true }.Start();
        return true;
    }

    public static bool JoinRandomRoom() { return Join(null, false); }
    public static bool JoinRoom(string roomName) { return Join(roomName, false); }
    /// <summary>A null name lets the relay name the room.</summary>
    public static bool CreateRoom(string roomName) { return Join(roomName, true); }

    static bool Join(string roomName, bool create)
    {
        if (connectionStateDetailed != PeerState.ConnectedToMaster)
        {
            Debug.LogError("Photon: cannot join a room in state " + connectionStateDetailed);
            return false;
        }
        connectionStateDetailed = PeerState.Joining;
        joiningRandom = roomName == null && !create;
        Send(new JsonObject { ["op"] = "join", ["room"] = roomName, ["create"] = create, ["name"] = player.name });
        Await(1);
        return true;
    }

    public static void Disconnect()
    {
        if (connection != null) connection.Close();
        connection = null;
        output = null;
        connectionStateDetailed = PeerState.PeerCreated;
        room = null;
        player.ID = -1;
        players = new List<PhotonPlayer>();
        Await(-awaited);
        answered = 0;
    }

    /// <summary>Made here and, under the view ID both clients agree on, on every other client of
    /// the room, now and when one joins later. The prefab is the one the host registered.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (!inRoom)
        {
            Debug.LogError("Photon: Instantiate needs a joined room");
            return null;
        }
        int viewId = player.ID * 1000 + ++lastViewId;
        SendEvent(new JsonObject
        {
            ["k"] = "instantiate", ["prefab"] = prefabName, ["view"] = viewId,
            ["position"] = new JsonArray(position.x, position.y, position.z),
            ["rotation"] = new JsonArray(rotation.x, rotation.y, rotation.z, rotation.w),
        }, true, false);
        return Spawn(prefabName, viewId, position, rotation);
    }

    static GameObject Spawn(string prefabName, int viewId, Vector3 position, Quaternion rotation)
    {
        var prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
        if (!prefab)
        {
            Debug.LogError("Photon: no prefab " + prefabName);
            return null;
        }
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        PhotonView view = go.GetComponent<PhotonView>();
        view.viewID = viewId;
        view.ownerId = viewId / 1000;
        return go;
    }

    internal static void Send(JsonObject message)
    {
        try { output?.WriteLine(message.ToJsonString()); }
        catch (Exception e) { Debug.LogWarning("Photon: send failed: " + e.Message); }
    }

    /// <summary>cache: kept for players who join later; echo: sent back to this client as well,
    /// and the host's frames wait for it.</summary>
    internal static void SendEvent(JsonObject data, bool cache, bool echo)
    {
        if (!inRoom)
        {
            Debug.LogError("Photon: " + data["k"] + " needs a joined room");
            return;
        }
        Send(new JsonObject { ["op"] = "event", ["cache"] = cache, ["echo"] = echo, ["data"] = data });
        if (echo) Await(1);
    }

    static void Await(int count)
    {
        awaited += count;
        System.Threading.Interlocked.Add(ref Engine.PendingRequests, count);
    }

    /// <summary>Handles what has arrived; called in the frame. The host's frames wait for an
    /// answer until the frame after it was handled, so every script has seen it.</summary>
    internal static void Dispatch()
    {
        Await(-answered);
        answered = 0;
        (TcpClient from, JsonNode message) item;
        while (incoming.TryDequeue(out item))
            if (item.from == connection) Engine.Guard(() => Handle(item.message));
    }

    static void Handle(JsonNode m)
    {
        switch ((string)m["op"])
        {
            case "connected":
                Broadcast("OnConnectedToMaster", null);
                break;
            case "closed":
                Debug.LogWarning("Photon: the connection to the server was lost");
                Disconnect();
                break;
            case "joined":
                answered++;
                room = new Room { name = (string)m["room"] };
                player.ID = (int)m["id"];
                lastViewId = 0;
                connectionStateDetailed = PeerState.Joined;
                goto case "players";
            case "failed":
                answered++;
                connectionStateDetailed = PeerState.ConnectedToMaster;
                Broadcast(joiningRandom ? "OnPhotonRandomJoinFailed" : "OnPhotonJoinRoomFailed", null);
                break;
            case "players":
                var now = new List<PhotonPlayer>();
                foreach (JsonNode p in m["players"].AsArray())
                {
                    int id = (int)p["id"];
                    PhotonPlayer known = id == player.ID ? player : players.FirstOrDefault(x => x.ID == id) ?? new PhotonPlayer(false, id);
                    if (!known.isLocal) known.name = (string)p["name"];
                    now.Add(known);
                }
                // As PUN does by default, what a leaving player made goes with them.
                foreach (PhotonPlayer gone in players.Except(now))
                    foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>())
                        if (v.viewID / 1000 == gone.ID) UnityEngine.Object.Destroy(v.gameObject);
                players = now;
                break;
            case "event":
                Event((int)m["from"], m["data"]);
                break;
        }
    }

    static void Event(int from, JsonNode data)
    {
        string kind = (string)data["k"];
        if (kind == "instantiate")
        {
            JsonArray p = data["position"].AsArray(), r = data["rotation"].AsArray();
            Spawn((string)data["prefab"], (int)data["view"], new Vector3((float)p[0], (float)p[1], (float)p[2]), new Quaternion((float)r[0], (float)r[1], (float)r[2], (float)r[3]));
            return;
        }
        if (kind == "rpc" && from == player.ID) answered++;
        int viewId = (int)data["view"];
        PhotonView view = UnityEngine.Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewId);
        if (!view)
        {
            Debug.LogWarning("Photon: " + kind + " for view " + viewId + ", which does not exist here");
            return;
        }
        if (kind == "rpc") Call(view, (string)data["method"], data["args"].AsArray());
        else if (kind == "owner") view.ownerId = (int)data["owner"];
        else if (kind == "request" && view.isMine)
            Broadcast("OnOwnershipRequest", new object[] { view, players.FirstOrDefault(p => p.ID == from) });
    }

    static void Call(PhotonView view, string method, JsonArray args)
    {
        foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.IsDefined(typeof(PunRPC)) && x.GetParameters().Length == args.Count);
            if (m == null) continue;
            object[] values = m.GetParameters().Select((p, i) => args[i].Deserialize(p.ParameterType)).ToArray();
            try { m.Invoke(mb, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    /// <summary>Calls the method on every active script that has it, as PUN's callbacks.</summary>
    static void Broadcast(string method, object arg)
    {
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            if (Engine.HasMethod(mb, method)) Engine.CallMethod(mb, method, arg);
    }
}

/// <summary>PUN's hidden handler object: runs the network's part of each frame.</summary>
public class PhotonHandler : MonoBehaviour
{
    void Update() { PhotonNetwork.Dispatch(); }
}
