// Stand-in for the Dataspin backend's database: the in-memory state of the stand-in server and its seed (seed.json).
// Tests read these public collections directly; hold Server.Gate while reading if requests may be in flight.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace DataspinServer;
public class User
{
    public int Uid;
    public string DeviceId, DeviceType, Gcm, Gpuid, Ip, Av, Nick, Email;   // DeviceId: the last device seen
    public List<string> Devices = new();   // every device_id this account came from
    public long Credits, Vs;          // "total_coins" (currency 0) and "total_coins_B" (currency 1, V$)
    public int Invitations;
}
public class Session { public int Sid, Uid; public string Av; public long Started; public long? Ended; }
public class Race { public int Uid; public string Et; public long S, D, Received; }
public class EventRec { public int Uid; public string Id, Param; public long Time; }
public class Purchase { public int Seq, Uid, Quantity; public string InternalId; public long Charged, Time; }
public class Order { public string OrderId, CoinpackId, Source, PurchaseToken, Verified, Timestamp; public int Uid; public long Time; }
public class Entry { public int Chid, Uid; public long Score, Time; public string Platform; }
public class Payout { public int Uid, Currency; public long Amount, Time; public string Reason; }
public class Picture { public int Id; public string Name, Ext; public byte[] Bytes; public long Time; }
public class Play { public int Id; public Dictionary<string, string> Fields; public long Time; }
public class Invite { public int ReferrerUid; public string Campaign, Platform; public long Time; }
public class EmailReg { public string Email, DeviceId; public int Uid; public long Time; }

// Catalogue entry; price is charged in currency (0 = credits, 1 = V$), promo (if not 0) is charged instead.
public class Item { public string InternalId; public long Price, Promo; public int Currency; }
// Real-money pack: amount of currency credited; usd = the store price shown; grants = items it adds to the purchases.
public class Coinpack { public string CoinpackId; public long Amount; public int Currency; public double Usd; public List<string> Grants = new(); }

public class Challenge
{
    public int Chid, PlatformChallenge;              // 0 = regular challenge, 1 = platform war
    public string Type, Prize;                       // type: score|distance|nearmiss|time|topspeed; prize e.g. "credits=500"
    public long LevelMax, Seed, StartOffset, EndOffset; // offsets in seconds from server start
    public long StartTime, EndTime;                  // unix seconds, set at load
    public bool Settled;
}

public class Duel
{
    public int Chid, CreatorUid, Currency;
    public int? TakerUid;
    public long Amount, Seed, StartTime, EndTime;
    public long? CreatorScore, TakerScore;
    public string Type, Name, LevelMin, LevelMax;
    public string State;                             // pending -> open -> taken -> closed, or expired
}

public class Seed
{
    public string UploadKey = "", NotificationPackage = "";
    public long DuelTtlSeconds = 86400, DuelGraceSeconds = 3600;
    public List<Item> Items = new();
    public List<Coinpack> Coinpacks = new();
    public List<Challenge> Challenges = new();
}

public partial class Server
{
    public readonly object Gate = new object();
    public readonly Dictionary<int, User> Users = new();
    public readonly List<Session> Sessions = new();
    public readonly List<Race> Races = new();
    public readonly List<EventRec> Events = new();
    public readonly List<Purchase> Purchases = new();   // chronological
    public readonly List<Order> Orders = new();
    public readonly List<Entry> Entries = new();
    public readonly List<Duel> Duels = new();
    public readonly List<Payout> Payouts = new();
    public readonly List<Picture> Pictures = new();
    public readonly List<Play> Plays = new();
    public readonly List<Invite> Invites = new();
    public readonly List<EmailReg> Emails = new();
    public List<Item> Items;
    public List<Coinpack> Coinpacks;
    public List<Challenge> Challenges;
    public string UploadKey, NotificationPackage;
    public long DuelTtlSeconds, DuelGraceSeconds;
    public int NextChid;

    // Seconds added to the clock: tests move time forward with it (challenge ends, duel expiry).
    public long ClockOffset;
    public long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockOffset;

    void LoadSeed(string path)
    {
        var o = new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower, ReadCommentHandling = JsonCommentHandling.Skip };
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), o);
        long start = Now;
        Items = seed.Items; Coinpacks = seed.Coinpacks; Challenges = seed.Challenges;
        UploadKey = seed.UploadKey; NotificationPackage = seed.NotificationPackage;
        DuelTtlSeconds = seed.DuelTtlSeconds; DuelGraceSeconds = seed.DuelGraceSeconds;
        foreach (var c in Challenges) { c.StartTime = start + c.StartOffset; c.EndTime = start + c.EndOffset; }
        NextChid = Challenges.Select(c => c.Chid).DefaultIfEmpty(0).Max() + 1;
    }
}
