// Stand-in for the Dataspin server's entrypoint.php: one method per "action" the game sends, every answer computed from
// the request and the in-memory state (Model.cs). Fields come from ?data=<base64url JSON> and/or the plain query/form
// (the old API: ?action=getcoinsamount&device_id=..., ?action=register_email&email=...&device_id=...).
// Every reply is HTTP 200 with a JSON object holding error_code (number); failures are {"error_code":1,"message":"..."}.
// Numbers: error_code, uid, sessid, device_id, distance, challenge_id, winner_uid. Every other value is a string.
//
// getappitems, for the client's price component (DataspinPrices):
//   "items":     [{"internal_id","price","currency","promo"}]  price/promo in whole units; currency "0" = credits,
//                "1" = V$; promo "0" = no promotion, otherwise the promotional price, which is what purchaseitem charges.
//                Listed in seed.json order (an index into this list is stable).
//   "coinpacks": [{"coinpack_id","amount","currency","usd"}]   amount of currency the pack credits; usd e.g. "0.99".
//   "purchases": [{"internal_id","quantity"}] (only with with_purchases=1), the user's purchases, oldest first.
using System;
using System.Collections.Generic;
using R = System.Collections.Generic.Dictionary<string, object>;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DataspinServer;
public partial class Server
{
    Dictionary<string, string> f;
    string ip;

    string F(string k) => Get(f, k);
    static R Err(string message, params object[] kv) => J(new object[] { "error_code", 1, "message", message }.Concat(kv).ToArray());
    static R Ok(params object[] kv) => J(new object[] { "error_code", 0 }.Concat(kv).ToArray());
    static bool Long(string s, out long v) => long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
    long Balance(User u, int cur) => cur == 0 ? u.Credits : u.Vs;
    void Pay(User u, int cur, long amount) { if (cur == 0) u.Credits += amount; else u.Vs += amount; }

    R Entrypoint(Dictionary<string, string> fields, string remoteIp)
    {
        f = fields; ip = remoteIp;
        if (f.TryGetValue("data", out var data))
        {
            try { foreach (var kv in DecodePayload(data)) f[kv.Key] = kv.Value; }
            catch (FormatException) { return Err("bad data payload"); }
        }
        var u = Sender();
        switch (F("action"))   // actions that also answer an unknown sender
        {
            case "getuid": return GetUid();
            case "getcoinsamount": // an unknown user still gets the numeric strings: GetBalance parses them unchecked
                return u == null ? Err("unknown user", new object[] { "device_id", 0 }.Concat(Balances(null)).ToArray()) : Ok(Balances(u));
            case "getappitems": return AppItems(u);
            case "register_email": return RegisterEmail(u);
            case "challenges" when F("chid") == null: return ListChallenges();
        }
        Func<User, R> act = F("action") switch
        {
            "appdata" => AppData, "addcoins" => AddCoins, "coinpackpurchased" => CoinpackPurchased, "purchaseitem" => PurchaseItem,
            "scores" => Scores, "register_event" => RegisterEvent, "register_gplus_user_id" => RegisterGplus, "nicknames" => Nicknames,
            "challenges" => SubmitChallengeScore, "get_user_challenges" => ListDuels, "create_user_challenge" => CreateDuel,
            "take_user_challenge" => TakeDuel, "user_challenge" => PostDuelScore, _ => null
        };
        if (act == null) return Err("unknown action");
        if (u == null) return Err(F("uid") == null && F("device_id") == null ? "missing uid" : "unknown user");
        return act(u);
    }

    // The sender: by uid, or (old API, no uid) by device_id.
    User Sender()
    {
        if (F("uid") != null) return int.TryParse(F("uid"), out int uid) && Users.TryGetValue(uid, out var u) ? u : null;
        return Users.Values.FirstOrDefault(x => F("device_id") != null && x.Devices.Contains(F("device_id")));
    }

    object[] Balances(User u) => new object[] {
        "total_coins", (u?.Credits ?? 0).ToString(), "total_coins_B", (u?.Vs ?? 0).ToString(),
        "invitations", (u?.Invitations ?? 0).ToString(), "purchases_no", Orders.Count(o => o.Uid == u?.Uid).ToString() };

    // ---- account, session, balances, purchases, races, events ----

    // A Play Games id already linked wins (restore on a new device), else the device, else a new account.
    R GetUid()
    {
        string dev = F("device_id"), gp = F("gpuid");
        if (string.IsNullOrEmpty(dev)) return Err("missing device_id");
        var u = (string.IsNullOrEmpty(gp) ? null : Users.Values.FirstOrDefault(x => x.Gpuid == gp))
                ?? Users.Values.FirstOrDefault(x => x.Devices.Contains(dev));
        if (u == null) Users[Users.Count + 1] = u = new User { Uid = Users.Count + 1 };
        if (!u.Devices.Contains(dev)) u.Devices.Add(dev);
        u.DeviceId = dev; u.DeviceType = F("device_type") ?? u.DeviceType; u.Gcm = F("GCM_device_id") ?? u.Gcm;
        u.Av = F("av") ?? u.Av; u.Ip = ip;
        if (!string.IsNullOrEmpty(gp)) u.Gpuid = gp;
        return Ok("uid", u.Uid);
    }

    // Without sid: a new session. With sid: that session ends.
    R AppData(User u)
    {
        if (F("sid") == null)
        {
            Sessions.Add(new Session { Sid = Sessions.Count + 1, Uid = u.Uid, Av = F("av"), Started = Now });
            return Ok("sessid", Sessions.Count);
        }
        var s = Sessions.FirstOrDefault(x => x.Sid.ToString() == F("sid") && x.Uid == u.Uid && x.Ended == null);
        if (s == null) return Err("unknown session");
        s.Ended = Now;
        return Ok();
    }

    // source GAME (race V$) / GOOV -> V$; HARV, DEVG, GOOG -> credits. astotal "true" sets the balance instead of adding.
    R AddCoins(User u)
    {
        if (!Long(F("coins"), out long coins) || coins < 0) return Err("bad coins");
        int cur = F("source") switch { "GAME" or "GOOV" => 1, "HARV" or "DEVG" or "GOOG" => 0, _ => -1 };
        if (cur < 0) return Err("unknown source");
        if (F("astotal") == "true") Pay(u, cur, coins - Balance(u, cur)); else Pay(u, cur, coins);
        return Ok(Balances(u));
    }

    // A Google Play purchase, credited once per order_id (a known order answers 0 and changes nothing).
    // The pack's catalogue currency decides where the amount goes; its grants are added to the purchases.
    R CoinpackPurchased(User u)
    {
        string order = F("order_id");
        if (!string.IsNullOrEmpty(order) && Orders.Any(o => o.OrderId == order)) return Ok("replay", "1");
        var pack = Coinpacks.FirstOrDefault(p => p.CoinpackId == F("coinpack_id"));
        if (pack == null) return Err("unknown coinpack");
        Pay(u, pack.Currency, pack.Amount);
        foreach (var g in pack.Grants) AddPurchase(u, g, 1, 0);
        Orders.Add(new Order { OrderId = order, Uid = u.Uid, CoinpackId = pack.CoinpackId, Source = F("source"), PurchaseToken = F("purchase_token"),
                               Verified = F("verified"), Timestamp = F("timestamp"), Time = Now });
        return Ok(Balances(u));
    }

    void AddPurchase(User u, string iid, int q, long charged) =>
        Purchases.Add(new Purchase { Seq = Purchases.Count + 1, Uid = u.Uid, InternalId = iid, Quantity = q, Charged = charged, Time = Now });

    // The client has already paid locally; the server charges the same, clamped at 0 and never refused (a refusal would
    // stay on the client's tape forever). Items not in the catalogue (the cloud-save levels inv_N, slomo_N, ...) cost 0.
    R PurchaseItem(User u)
    {
        if (string.IsNullOrEmpty(F("iid"))) return Err("missing iid");
        int q = int.TryParse(F("quantity"), out int n) && n > 0 ? n : 1;
        var item = Items.FirstOrDefault(i => i.InternalId == F("iid"));
        int cur = item?.Currency ?? 0;
        long charged = Math.Min(item == null ? 0 : (item.Promo != 0 ? item.Promo : item.Price) * q, Balance(u, cur));
        Pay(u, cur, -charged);
        AddPurchase(u, F("iid"), q, charged);
        return Ok(Balances(u));
    }

    R AppItems(User u)
    {
        var kv = new List<object> {
            "items", Items.Select(i => J("internal_id", i.InternalId, "price", i.Price.ToString(), "currency", i.Currency.ToString(), "promo", i.Promo.ToString())).ToList(),
            "coinpacks", Coinpacks.Select(p => J("coinpack_id", p.CoinpackId, "amount", p.Amount.ToString(), "currency", p.Currency.ToString(),
                                                 "usd", p.Usd.ToString(CultureInfo.InvariantCulture))).ToList() };
        if (F("with_purchases") != "1") return Ok(kv.ToArray());
        kv.Add("purchases");
        kv.Add(Purchases.Where(p => p.Uid == u?.Uid).Select(p => J("internal_id", p.InternalId, "quantity", p.Quantity.ToString())).ToList());
        return u == null ? Err("unknown user", kv.ToArray()) : Ok(kv.ToArray());
    }

    // A race (s, d) is kept once per (uid, et, s, d), so tape replays count once; the reply is the user's total distance.
    R Scores(User u)
    {
        if (F("s") != null || F("d") != null)
        {
            if (!Long(F("s"), out long s) || !Long(F("d"), out long d)) return Err("bad s or d");
            if (!Races.Any(r => r.Uid == u.Uid && r.Et == F("et") && r.S == s && r.D == d))
                Races.Add(new Race { Uid = u.Uid, Et = F("et"), S = s, D = d, Received = Now });
        }
        return Ok("distance", Races.Where(r => r.Uid == u.Uid).Sum(r => r.D));
    }

    R RegisterEvent(User u)
    {
        if (string.IsNullOrEmpty(F("id"))) return Err("missing id");
        Events.Add(new EventRec { Uid = u.Uid, Id = F("id"), Param = F("param"), Time = Now });
        return Ok();
    }

    // Links a Play Games id to this user. An id stays with the account it was first linked to: a new device gets a new
    // account at its first start and links it on sign-in, and its next getuid must still find the old account.
    R RegisterGplus(User u)
    {
        string gp = F("gpuid");
        if (string.IsNullOrEmpty(gp)) return Err("empty gpuid");
        if (Users.Values.Any(x => x != u && x.Gpuid == gp)) return Err("gpuid is linked to another account");
        u.Gpuid = gp;
        return Ok();
    }

    R RegisterEmail(User u)
    {
        string email = F("email") ?? "";
        if (!email.Contains('@')) return Err("bad email");
        if (u != null) u.Email = email;
        Emails.Add(new EmailReg { Email = email, DeviceId = F("device_id"), Uid = u?.Uid ?? 0, Time = Now });
        return Ok();
    }

    R Nicknames(User u)
    {
        string nick = F("nick");
        if (string.IsNullOrWhiteSpace(nick)) return Err("empty nickname");
        if (Users.Values.Any(x => x != u && string.Equals(x.Nick, nick, StringComparison.OrdinalIgnoreCase))) return Err("nickname is already taken");
        u.Nick = nick;
        return Ok();
    }

    // ---- challenges and the platform war ----

    static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    bool SignatureOk() => string.Equals(F("signature"), Md5("VoxelRush:" + F("chid") + ":" + F("score")), StringComparison.OrdinalIgnoreCase);

    R SubmitChallengeScore(User u)
    {
        var yours = new object[] { "your_uid", u.Uid.ToString() }; // Send() int.Parses your_uid whatever the outcome
        var ch = Challenges.FirstOrDefault(c => c.Chid.ToString() == F("chid"));
        if (ch == null) return Err("unknown challenge", yours);
        if (Now < ch.StartTime || Now >= ch.EndTime) return Err("challenge is not live", yours);
        if (!Long(F("score"), out long score) || score < 0) return Err("bad score", yours);
        if (!SignatureOk()) return Err("bad signature", yours);
        string p = (F("p") ?? "").ToLowerInvariant();
        string platform = ch.PlatformChallenge == 0 ? "" : p.Contains("ios") || p.Contains("iphone") ? "ios" : "android";
        Entries.Add(new Entry { Chid = ch.Chid, Uid = u.Uid, Score = score, Platform = platform, Time = Now });
        return Ok(yours);
    }

    // Best score per player, best first (the earlier entry first on a tie).
    List<Entry> Top(int chid) => Entries.Where(e => e.Chid == chid).GroupBy(e => e.Uid)
        .Select(g => g.OrderByDescending(e => e.Score).ThenBy(e => e.Time).First())
        .OrderByDescending(e => e.Score).ThenBy(e => e.Time).Take(5).ToList();

    R Describe(Challenge c)
    {
        var entries = Entries.Where(e => e.Chid == c.Chid).ToList();
        var top = Top(c.Chid);
        var d = J("chid", c.Chid.ToString(), "platform_challenge", c.PlatformChallenge.ToString(), "type", c.Type, "prize", c.Prize,
                  "start_time", c.StartTime.ToString(), "end_time", c.EndTime.ToString(), "level_max", c.LevelMax.ToString(),
                  "seed", c.Seed.ToString(), "players_no", entries.Count.ToString(), "winner0", top.Count > 0 ? top[0].Uid.ToString() : "");
        for (int i = 0; i < 5; i++)
        {
            d["record" + i] = i < top.Count ? top[i].Score.ToString() : "0";
            d["nick" + i] = i >= top.Count ? "" : string.IsNullOrEmpty(Users[top[i].Uid].Nick) ? "player" + top[i].Uid : Users[top[i].Uid].Nick;
        }
        if (c.PlatformChallenge == 1)
            foreach (var side in new[] { "ios", "android" })
            {
                d["players_no_" + side] = entries.Count(e => e.Platform == side).ToString();
                d["score_total_" + side] = entries.Where(e => e.Platform == side).Sum(e => e.Score).ToString();
            }
        return d;
    }

    // Live and coming challenges (ended ones are left out).
    R ListChallenges() => Ok("challenges", Challenges.Where(c => Now < c.EndTime).OrderBy(c => c.StartTime).Select(Describe).ToList());

    // ---- duels (user challenges): the stake is paid on create and on take, the winner gets floor(stake * 1.7) ----

    // Open duels of other players, the soonest to end first.
    R ListDuels(User u) => Ok("challenges", Duels.Where(d => d.State == "open" && Now < d.EndTime && d.CreatorUid != u.Uid).OrderBy(d => d.EndTime)
        .Select(d => J("chid", d.Chid.ToString(), "type", d.Type, "name", d.Name, "prize", d.Amount.ToString(), "currency", d.Currency.ToString(),
                       "level_max", d.LevelMax, "start_time", d.StartTime.ToString(), "end_time", d.EndTime.ToString(), "record0", d.CreatorScore.ToString())).ToList());

    R CreateDuel(User u)
    {
        if (!Long(F("amount"), out long amount) || amount <= 0) return Err("bad amount");
        if (F("currency") != "0" && F("currency") != "1") return Err("bad currency");
        if (!Long(F("seed"), out long seed) || !Long(F("level_max"), out _)) return Err("bad seed or level_max");
        int cur = F("currency") == "1" ? 1 : 0;
        if (Balance(u, cur) < amount) return Err("not enough money");
        Pay(u, cur, -amount);
        var d = new Duel { Chid = NextChid++, CreatorUid = u.Uid, Amount = amount, Currency = cur, Type = F("type") ?? "", Name = F("name") ?? "",
                           LevelMin = F("level_min") ?? "0", LevelMax = F("level_max"), Seed = seed, StartTime = Now, EndTime = Now + DuelTtlSeconds, State = "pending" };
        Duels.Add(d);
        return Ok("challenge_id", d.Chid);
    }

    Duel FindDuel() => Duels.FirstOrDefault(d => d.Chid.ToString() == F("chid"));

    R TakeDuel(User u)
    {
        var d = FindDuel();
        if (d == null || d.State != "open" || Now >= d.EndTime) return Err("duel no longer available");
        if (d.CreatorUid == u.Uid) return Err("you cannot take your own duel");
        if (Balance(u, d.Currency) < d.Amount) return Err("not enough money");
        Pay(u, d.Currency, -d.Amount);
        d.TakerUid = u.Uid;
        d.State = "taken";
        return Ok("seed", d.Seed.ToString());
    }

    // The creator's score opens the duel; the taker's score closes it (the taker wins ties, as the client decides).
    R PostDuelScore(User u)
    {
        var d = FindDuel();
        if (d == null) return Err("unknown duel");
        if (!Long(F("score"), out long score) || score < 0) return Err("bad score");
        if (!SignatureOk()) return Err("bad signature");
        if (u.Uid == d.CreatorUid && d.State == "pending") { d.CreatorScore = score; d.State = "open"; return Ok(); }
        if (u.Uid != d.TakerUid || d.State != "taken") return Err("no score expected from you in this duel");
        d.TakerScore = score;
        d.State = "closed";
        int winner = score >= d.CreatorScore ? u.Uid : d.CreatorUid;
        long prize = (long)Math.Floor(d.Amount * 1.7);
        Credit(winner, d.Currency, prize, "duel " + d.Chid + " won");
        return Ok("winner_uid", winner, "prize", prize.ToString());
    }

    void Credit(int uid, int cur, long amount, string reason)
    {
        Pay(Users[uid], cur, amount);
        Payouts.Add(new Payout { Uid = uid, Currency = cur, Amount = amount, Time = Now, Reason = reason });
    }

    // ---- lazy settlement, before every request ----
    // A duel past its end while pending/open refunds the creator; a taken duel whose taker never posted (end + grace)
    // refunds both. A regular challenge that ended pays places 1-5 50/25/15/7/3 % of its prize number in credits.
    // A platform war that ended pays nothing (the rule is not known).
    void Settle()
    {
        foreach (var d in Duels.Where(d => (d.State == "pending" || d.State == "open") && Now >= d.EndTime
                                         || d.State == "taken" && Now >= d.EndTime + DuelGraceSeconds))
        {
            Credit(d.CreatorUid, d.Currency, d.Amount, "duel " + d.Chid + " expired");
            if (d.State == "taken") Credit(d.TakerUid.Value, d.Currency, d.Amount, "duel " + d.Chid + " expired");
            d.State = "expired";
        }
        int[] share = { 50, 25, 15, 7, 3 };
        foreach (var c in Challenges.Where(c => !c.Settled && Now >= c.EndTime))
        {
            c.Settled = true;
            if (c.PlatformChallenge == 1 || !Long((c.Prize ?? "").Split('=').Last(), out long prize)) continue;
            var top = Top(c.Chid);
            for (int i = 0; i < top.Count; i++) Credit(top[i].Uid, 0, prize * share[i] / 100, "challenge " + c.Chid + " place " + (i + 1));
        }
    }
}
