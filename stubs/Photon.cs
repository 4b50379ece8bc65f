// Stand-in for Photon networking and its game servers, held in this process with no network: one
// server per address, each with its rooms. Answers come as the callbacks a real server would bring,
// in the next frame. The host can put another player into this client's room, standing for that
// player's client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered }

public class PhotonPlayer
{
    public int ID = -1;
    public string name = string.Empty;
    internal Vector3 spawn;
}

public class Room
{
    public string name;
    public bool visible, open;
    public int maxPlayers;
    public Hashtable customProperties = new Hashtable();
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastID;
    public int playerCount => players.Count;

    public void SetCustomProperties(Hashtable properties)
    {
        foreach (DictionaryEntry e in properties) customProperties[e.Key] = e.Value;
    }
}

// One game server: its rooms, and the players it holds outside them.
public class PhotonServer
{
    public readonly List<Room> rooms = new List<Room>();
    public int playersOutsideRooms;
    internal static readonly Dictionary<string, PhotonServer> all = new Dictionary<string, PhotonServer>();

    public static PhotonServer At(string address)
    {
        if (!all.TryGetValue(address, out var s)) all[address] = s = new PhotonServer();
        return s;
    }
}

public static class PhotonNetwork
{
    static PhotonServer server;
    static string connecting;
    static readonly List<Action> pending = new List<Action>();

    public static PhotonPlayer player = new PhotonPlayer();
    public static Room room;

    public static string playerName { get => player.name; set => player.name = value; }
    public static bool isMasterClient => room != null && room.players[0] == player;
    public static PhotonPlayer[] playerList => room?.players.ToArray() ?? new PhotonPlayer[0];
    public static int countOfPlayers =>
        server == null ? 0 : server.playersOutsideRooms + server.rooms.Sum(r => r.playerCount) + (room == null ? 1 : 0);
    public static int GetPing() => 0;

    internal static void Reset()
    {
        PhotonServer.all.Clear();
        server = null;
        connecting = null;
        pending.Clear();
        player = new PhotonPlayer();
        room = null;
    }

    // Delivers what arrived since the last frame.
    internal static void Service()
    {
        var now = pending.ToList();
        pending.Clear();
        now.ForEach(a => a());
    }

    static void Answer(string callback, params object[] args) => pending.Add(() => Engine.Broadcast(callback, args));

    public static void Connect(string address, int port, string appId, string version)
    {
        Engine.Print("photon: connect " + address);
        connecting = address;
        pending.Add(() =>
        {
            if (connecting != address) return;
            connecting = null;
            Leave();
            server = PhotonServer.At(address);
            Engine.Broadcast("OnJoinedLobby");
        });
    }

    // A connection still being made is dropped; the room is left with the answer.
    public static void Disconnect()
    {
        connecting = null;
        if (server == null) return;
        Engine.Print("photon: disconnect");
        pending.Add(() =>
        {
            Leave();
            server = null;
            Engine.Broadcast("OnDisconnectedFromPhoton");
        });
    }

    static void Leave()
    {
        if (room != null) server.rooms.Remove(room);
        room = null;
        player.ID = -1;
    }

    public static void JoinRandomRoom()
    {
        var r = server.rooms.FirstOrDefault(x => x.visible && x.open && x.playerCount < x.maxPlayers);
        if (r == null) Answer("OnPhotonRandomJoinFailed");
        else Enter(r);
    }

    public static void JoinRoom(string name)
    {
        var r = server.rooms.FirstOrDefault(x => x.name == name && x.open && x.playerCount < x.maxPlayers);
        if (r == null) Answer("OnPhotonJoinRoomFailed");
        else Enter(r);
    }

    public static void CreateRoom(string name, bool visible, bool open, int maxPlayers)
    {
        var r = new Room { name = name ?? "room" + (server.rooms.Count + 1), visible = visible, open = open, maxPlayers = maxPlayers };
        server.rooms.Add(r);
        Enter(r);
    }

    static void Enter(Room r)
    {
        Engine.Print("photon: joined room " + r.name);
        room = r;
        player.ID = ++r.lastID;
        r.players.Add(player);
        Answer("OnJoinedRoom");
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        // The others' clients load the same level and bring their bodies again.
        foreach (var p in room.players.Where(p => p != player && GameObject.Find(p.ID.ToString()) == null))
            Make(prefabName, p, p.spawn, Quaternion.identity);
        return Make(prefabName, player, position, rotation);
    }

    static GameObject Make(string prefabName, PhotonPlayer owner, Vector3 position, Quaternion rotation) =>
        (GameObject)Engine.Clone(Resources.Load(prefabName), position, rotation, go => go.GetComponent<PhotonView>().owner = owner);

    // Another player's client joins this client's room: its player, then its body at the given place.
    public static PhotonPlayer Join(string name, Vector3 position)
    {
        var p = new PhotonPlayer { ID = ++room.lastID, spawn = position };
        p.name = p.ID + "," + Format(UnityEngine.Random.value) + "," + Format(UnityEngine.Random.value) + "," + Format(UnityEngine.Random.value) + "," + name;
        room.players.Add(p);
        Engine.Print("photon: " + name + " joined as " + p.ID);
        Engine.Broadcast("OnPhotonPlayerConnected", p);
        Make("MoveCube", p, position, Quaternion.identity);
        return p;
    }

    // Another player's client leaves this client's room: its player goes, then its body.
    public static void Leave(string name)
    {
        var p = room.players.FirstOrDefault(x => x != player && x.name.Split(',')[4] == name);
        if (p == null)
        {
            Engine.Print("photon: no player " + name + " in the room");
            return;
        }
        room.players.Remove(p);
        Engine.Print("photon: " + name + " left");
        var body = GameObject.Find(p.ID.ToString());
        if (body != null) UnityEngine.Object.Destroy(body);
    }

    static string Format(float f) => f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
}

public class PhotonView : MonoBehaviour
{
    public PhotonPlayer owner;
    public bool isMine => owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player;

    // Calls the [RPC] method here when the target takes in this client; what goes only to the others is printed.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered
                    || target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
        if (!here)
        {
            if (PhotonNetwork.playerList.Length > 1)
                Engine.Print("photon: " + target + " <- " + methodName + "(" + string.Join(", ", parameters) + ")");
            return;
        }
        foreach (var c in gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            var m = Engine.Method(c, methodName);
            if (m != null && m.GetCustomAttribute<RPC>() != null) Engine.Call(c, m, parameters);
        }
    }
}
