// Stand-in for Google Play Games' real-time rooms (the realtime duel's game server), at /realtime/...: "join" (player,
// name) puts a player in the room of one who waits for a rival, or in a new room to wait in; "poll" (room, participant)
// gives the room's participants and, in order, what came for this participant since its last poll: the others'
// messages and their leaving; "send" (room, participant, data: base64) relays a message to the others; "leave" leaves.
// The same calls are the tests' way to play the rival. Only joins and leaves are printed. A player who waits and stopped
// polling (its host quit without leaving) has gone: no one is matched with it after 20 s.
using System;
using System.Collections.Generic;
using System.Linq;
using R = System.Collections.Generic.Dictionary<string, object>;

namespace DataspinServer;
public class Room { public string Id; public List<Participant> Participants = new(); }
public class Participant { public string Id, Player, Name; public bool Left; public long Polled; public List<R> Inbox = new(); }

public partial class Server
{
    public readonly List<Room> Rooms = new();

    R Realtime(string action, Dictionary<string, string> f)
    {
        var room = Rooms.FirstOrDefault(r => r.Id == Get(f, "room"));
        var me = room?.Participants.FirstOrDefault(p => p.Id == Get(f, "participant") && !p.Left);
        if (action == "join")
        {
            room = Rooms.FirstOrDefault(r => r.Participants.Count == 1 && !r.Participants[0].Left && Now - r.Participants[0].Polled < 20);
            if (room == null) Rooms.Add(room = new Room { Id = "room" + (Rooms.Count + 1) });
            me = new Participant { Id = "p_" + (room.Participants.Count + 1), Player = Get(f, "player"), Name = Get(f, "name"), Polled = Now };
            room.Participants.Add(me);
            Log("realtime join " + me.Name, room.Participants.Count == 2 ? room.Id + ": " + room.Participants[0].Name + " vs " + me.Name : room.Id + ": waits for a rival");
            return J("room", room.Id, "participant", me.Id);
        }
        if (me == null) return J("error", "not in a room");
        var others = room.Participants.Where(p => p != me && !p.Left).ToList();
        if (action == "poll")
        {
            var inbox = me.Inbox.ToList();
            me.Inbox.Clear();
            me.Polled = Now;
            return J("participants", room.Participants.Select(p => J("participantId", p.Id, "displayName", p.Name, "playerId", p.Player)).ToList(), "inbox", inbox);
        }
        if (action == "send") foreach (var p in others) p.Inbox.Add(J("from", me.Id, "data", Get(f, "data")));
        else if (action == "leave")
        {
            me.Left = true;
            foreach (var p in others) p.Inbox.Add(J("from", me.Id, "left", true));
            Log("realtime leave " + me.Name, room.Id);
        }
        return J("result", "OK");
    }
}
