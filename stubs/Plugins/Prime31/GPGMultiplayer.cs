// Stand-in for the real-time multiplayer of Prime31's Play Game Services plug-in (GPGMultiplayer, and the events of
// GPGMultiplayerManager): the rooms are the stand-in server's relay (/realtime/..., Relay.cs), reached through WWW as
// every host the game names (VOXELRUSH_SERVER). createRoomProgrammatically asks the server for a match with the signed-in
// player; the plug-in then asks it 10 times a second (real time) what came: onRoomConnectedEvent when the rival is in,
// onRealTimeMessageReceivedEvent for each message, onPeerLeftEvent when the rival leaves. Not signed in, or offline, the
// room fails (onRoomConnectedEvent with that status). Both kinds of message go the same way, in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum GPGRoomUpdateStatus { STATUS_OK = 0, STATUS_CLIENT_RECONNECT_REQUIRED = 2, STATUS_REAL_TIME_CONNECTION_FAILED = 7000 }
public class GPGRoom { public string roomId; }
public class GPGMultiplayerParticipant { public string participantId, displayName, playerId, iconImageUrl; }

public static class GPGMultiplayerManager
{
    public static event Action<GPGRoom, GPGRoomUpdateStatus> onRoomConnectedEvent;
    public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
    public static event Action<string> onPeerLeftEvent;
    internal static void Connected(GPGRoom room, GPGRoomUpdateStatus status) => onRoomConnectedEvent?.Invoke(room, status);
    internal static void Received(string from, byte[] message) => onRealTimeMessageReceivedEvent?.Invoke(from, message);
    internal static void PeerLeft(string id) => onPeerLeftEvent?.Invoke(id);
}

public static class GPGMultiplayer
{
    const string Relay = "http://games.googleapis.com/realtime/";
    static string room, me;
    static List<GPGMultiplayerParticipant> participants = new List<GPGMultiplayerParticipant>();
    static void Log(string s) => Debug.Log("[GPGMultiplayer] " + s);
    internal static void Forget() { room = null; }

    static JsonElement? Call(string action, params string[] fields)
    {
        var form = new WWWForm();
        for (int i = 0; i < fields.Length; i += 2) form.AddField(fields[i], fields[i + 1]);
        var w = new WWW(Relay + action, form);
        return w.error == null ? JsonDocument.Parse(w.text).RootElement.Clone() : (JsonElement?)null;
    }

    static string Text(JsonElement e, string key) => e.TryGetProperty(key, out var v) ? v.ToString() : null;

    /// <summary>
    /// The player counts reach only the log and exclusiveBitmask is unused here, while the plug-in
    /// passes them on as the criteria for auto-matching.
    /// </summary>
    public static void createRoomProgrammatically(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitmask = 0)
    {
        var r = PlayGameServices.isSignedIn() ? Call("join", "player", PlayGameServices.getLocalPlayerId(), "name", PlayGameServices.getLocalPlayerName()) : null;
        if (r == null)
        {
            var status = PlayGameServices.isSignedIn() ? GPGRoomUpdateStatus.STATUS_REAL_TIME_CONNECTION_FAILED : GPGRoomUpdateStatus.STATUS_CLIENT_RECONNECT_REQUIRED;
            Log("createRoomProgrammatically failed: " + status);
            PluginCallbacks.Later(0.5f, () => GPGMultiplayerManager.Connected(null, status));
            return;
        }
        room = Text(r.Value, "room");
        me = Text(r.Value, "participant");
        participants.Clear();
        Log("auto-matching " + minAutoMatchPlayers + "-" + maxAutoMatchPlayers + " opponents: in " + room + ", waiting");
        string asked = room;
        PluginCallbacks.Later(0.1f, () => Poll(asked));
    }

    static void Poll(string asked)
    {
        if (room != asked) return;
        var r = Call("poll", "room", room, "participant", me);
        if (r != null && r.Value.TryGetProperty("inbox", out var inbox))
        {
            var all = r.Value.GetProperty("participants").EnumerateArray().ToList();
            if (participants.Count == 0 && all.Count > 1)
            {
                participants = all.Select(p => new GPGMultiplayerParticipant { participantId = Text(p, "participantId"), displayName = Text(p, "displayName"),
                    playerId = Text(p, "playerId"), iconImageUrl = "https://lh3.googleusercontent.com/" + Text(p, "playerId") + "/photo.jpg" }).ToList();
                Log("room connected: " + string.Join(" vs ", participants.Select(p => p.displayName)));
                GPGMultiplayerManager.Connected(new GPGRoom { roomId = room }, GPGRoomUpdateStatus.STATUS_OK);
            }
            foreach (var m in inbox.EnumerateArray())
                if (room != asked) break;
                else if (m.TryGetProperty("left", out _)) { Log("peer left: " + Text(m, "from")); GPGMultiplayerManager.PeerLeft(Text(m, "from")); }
                else GPGMultiplayerManager.Received(Text(m, "from"), Convert.FromBase64String(Text(m, "data")));
        }
        PluginCallbacks.Later(0.1f, () => Poll(asked));
    }

    public static List<GPGMultiplayerParticipant> getParticipants() => participants;
    public static string getCurrentPlayerParticipantId() => me;

    public static void sendReliableRealtimeMessageToAll(byte[] message) => Send(message);
    public static void sendUnreliableRealtimeMessageToAll(byte[] message) => Send(message);
    static void Send(byte[] message) { if (room != null) Call("send", "room", room, "participant", me, "data", Convert.ToBase64String(message)); }

    public static void leaveRoom()
    {
        if (room == null) return;
        Log("leaveRoom " + room);
        Call("leave", "room", room, "participant", me);
        room = null;
    }
}
