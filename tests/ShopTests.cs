// S1-S8: the shop and the economy, driven as the player drives them, on a returning player's phone and the stand-in server.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static readonly string[] Tabs = { "upgrades", "power_ups", "modules", "store", "codes" };

    // A returning player (title screen) with these balances here and on the server; prefs written before the launch.
    static void Start(Backend b, int credits, int cash, Action prefs = null)
    {
        // The prefs are written into the folder before launch, because the game reads them when it
        // starts.
        string folder = Phone.PrefsBeforeLaunch(() =>
        {
            PlayerPrefs.SetInt("the_first_play", 1);
            PlayerPrefs.SetInt("ad", 1);
            CryptoPlayerPrefs.SetInt("cash", cash);
            prefs?.Invoke();
        });
        Phone.Start(folder, b?.Url);
        Phone.Wait(4);
        // The server runs on another thread, so its account is changed under its lock.
        if (b != null) lock (b.Server.Gate) Phone.Account(b).Credits = credits;
        // The local balance is set to match the server's, so both start equal.
        CryptoPlayerPrefs.SetInt("c", credits);
    }

    static string[] Bought(Backend b) { lock (b.Server.Gate) return b.Server.Purchases.Select(p => p.InternalId).OrderBy(i => i).ToArray(); }
    /// <summary>
    /// Both are checked: a panel that is enabled but not fully shown does not count as open.
    /// </summary>
    static bool Open(string tab) => Phone.Panel("main_menu_panel/" + tab).enabled && Phone.Panel("main_menu_panel/" + tab).alpha == 1;
    static int C(string pref) => CryptoPlayerPrefs.GetInt(pref);

    static void Click(string name, float wait = 0.1f)
    {
        Commands.Click(name);
        Phone.Wait(wait);
    }

    static void OpenShop(string tab)
    {
        Click("upgrades_button", 3);
        Click(tab + "_label", 0.5f);
    }

    [Fact]
    public void S1_TheShopShowsTheBalancesSwitchesTabsAndLeaves()
    {
        Start(null, 1234, 1234567);
        Click("upgrades_button", 3);
        Assert.Equal("V$ 1,234,567", Phone.Label("HEADERR"));
        Assert.Equal("1234 credits", Phone.Label("creditss"));
        Assert.Equal(new[] { "upgrades" }, Tabs.Where(Open));
        // upgrades is open already, so the loop starts at the next tab and ends back on upgrades.
        foreach (var tab in Tabs.Skip(1).Append("upgrades"))
        {
            Click(tab + "_label", 0.5f);
            Assert.Equal(new[] { tab }, Tabs.Where(Open));
        }
        Click("gotoStore", 0.5f);
        Assert.Equal(new[] { "store" }, Tabs.Where(Open));
        Click("back", 1);
        Assert.False(Phone.Find("shop").activeSelf);
        // No exception may be logged on the way through.
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void S2_TheUpgradesShowLevelsAndCostsAndTheRunUsesTheLevels()
    {
        Start(null, 0, 50000, () => { CryptoPlayerPrefs.SetInt("immune_level", 3); CryptoPlayerPrefs.SetInt("nearMiss_level", 15); });
        // Level 3 of immune and maxed nearMiss leave seven upgrades, each V$ 5,000 at level 1,
        // against V$ 50,000.
        Assert.Equal("7", Phone.Get<mainSteering>().upgrcount.text); // level 1 (V$ 5,000) of the 7 others is affordable
        Assert.Equal(1, Phone.Get<mainSteering>().newupgrade.alpha);
        Assert.Equal(6.25f, Phone.Get<mainSteering>().raydist, 3);
        Click("upgrades_button", 3);
        Assert.Equal("V$ 80,000", Phone.Label("upgrades/immune_level/cost"));
        Assert.Equal("invulnerability lasts 1.2 seconds longer", Phone.Label("upgrades/immune_level/info"));
        // Three of fifteen levels: 3 / 15 = 0.2.
        Assert.Equal(0.2f, Phone.Find("upgrades/immune_level/progress").GetComponent<UISlider>().sliderValue, 3);
        Assert.Equal("Maxed out", Phone.Label("upgrades/nearMiss_level/cost"));
        Assert.Equal("V$ 5,000", Phone.Label("upgrades/slowmo_level/cost"));
    }

    [Fact]
    public void S2_UpgradeLevelsAreBoughtWithCashUntilItIsShortAndTheNextRunUsesThem()
    {
        using var b = new Backend();
        Start(b, 0, 30000);
        Click("upgrades_button", 3);
        Click("nearMiss_level", 1.5f);
        Click("nearMiss_level", 1.5f);
        // 30,000 less 5,000 for level 1 and 20,000 for level 2 leaves 5,000.
        Assert.Equal((5000, 2), (C("cash"), C("nearMiss_level")));
        Assert.Equal(("V$ 45,000", "V$ 5,000"), (Phone.Label("upgrades/nearMiss_level/cost"), Phone.Label("HEADERR")));
        Assert.Equal(2 / 15f, Phone.Find("upgrades/nearMiss_level/progress").GetComponent<UISlider>().sliderValue, 3);
        Assert.Equal(new[] { "nearMiss_level", "nearMiss_level" }, Bought(b));
        // V$ 45,000 against 5,000: refused, nothing changes.
        Click("nearMiss_level", 0.5f);
        Assert.Equal((5000, 2), (C("cash"), C("nearMiss_level")));
        Assert.Equal("Not enough money", Phone.Label("notif_label"));
        Click("back", 3);
        Assert.Equal("8", Phone.Get<mainSteering>().upgrcount.text); // the next level of nearMiss (V$ 45,000) is out of reach
        Assert.Equal(5.6f, Phone.Get<mainSteering>().raydist, 3);
    }

    [Fact]
    public void S3_PowerUpsAreBoughtWithCreditsOrCashAndRefusedWhenShort()
    {
        using var b = new Backend();
        Start(b, 10, 10000);
        OpenShop("power_ups");
        // Four buys with credits take 9 of the 10; the two cash buys take all 10,000.
        foreach (var item in new[] { "score_doubler", "exp_doubler", "headstart", "shield" }) Click(item + "_credits");
        Click("score_doubler_cash");
        Click("exp_doubler_cash", 0.5f);
        Assert.Equal((1, 0), (C("c"), C("cash")));
        // The button is exp_doubler, but its count is kept as experience_doubler.
        Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { "score_doubler", "experience_doubler", "headstart_count", "shield_count" }.Select(C));
        Assert.Equal(new[] { "2", "2", "1 credits", "V$ 0" }, new[] { "score_count_label", "exp_count_label", "creditsLabel", "cashLabel" }.Select(Phone.Label));
        // The server's ids come back sorted, so the order of the buys does not matter.
        Assert.Equal(new[] { "exp_doubler_1", "exp_doubler_cash", "headstart_1", "score_doubler_cash", "shield", "vs_doubler_1" }, Bought(b));
        Assert.Equal(1, Phone.Account(b).Credits);

        Click("headstart_cash", 0.6f);
        Assert.Equal(1, C("headstart_count"));
        Assert.Equal("Not enough money", Phone.Label("notif_label"));
        Assert.True(Phone.Panel("notification").enabled);
        // With 1 credit left the shield (3 credits) is refused, and the not enough credits panel
        // says so.
        Click("shield_credits", 0.5f);
        Assert.Equal((1, 1), (C("c"), C("shield_count")));
        Assert.True(Phone.Panel("not_enough_credits").enabled);
        Assert.Equal("sorry, not enough credits!", Phone.Label("_infotext"));

        // The price is taken from the saved balance, not from the copy the shop read when it opened.
        CryptoPlayerPrefs.SetInt("c", 6);
        Click("shield_credits");
        // 6 - 3 = 3.
        Assert.Equal((3, 2), (C("c"), C("shield_count")));
    }

    [Fact]
    public void S4_ModulesAreBoughtAfterTheServerCheckAndSwitchedOffAndOn()
    {
        using var b = new Backend();
        Start(b, 40, 0);
        OpenShop("modules");
        Assert.Equal("30 credits", Phone.Label("3d_module/cost"));
        Click("3d_module", 1.5f);
        // 40 - 30 = 10.
        Assert.Equal((10, 1), (C("c"), C("3d_module")));
        Assert.Equal("enabled", Phone.Label("3d_module/cost"));
        Assert.StartsWith("Module bought.", Phone.Label("notif_label"));
        Assert.Equal(new[] { "3d_module" }, Bought(b));
        Assert.Equal(10, Phone.Account(b).Credits);
        Click("3d_module", 1.5f);
        // A second click switches the owned module off (-1) and a third on again (1), with no
        // further charge.
        Assert.Equal((-1, "disabled"), (C("3d_module"), Phone.Label("3d_module/cost")));
        Click("3d_module", 1.5f);
        Assert.Equal((1, "enabled"), (C("3d_module"), Phone.Label("3d_module/cost")));

        Click("score_module", 0.5f); // 50 credits, 10 here
        Assert.True(Phone.Panel("not_enough_credits").enabled);
        CryptoPlayerPrefs.SetInt("c", 100); // enough here, 10 on the server
        Click("rave_module", 1);
        // The server refuses the purchase with 10 credits, so the local 100 is left untouched and
        // nothing is bought.
        Assert.Equal((100, 0), (C("c"), C("rave_module")));
        Assert.Equal("sorry, not enough credits!", Phone.Label("_infotext"));
        Assert.Equal(new[] { "3d_module" }, Bought(b));
    }

    [Fact]
    public void S5_TheShieldCostsTheServersPrice()
    {
        using var b = new Backend();
        // The shop charges the server's price, set here to 4.
        b.Server.Items.First(i => i.InternalId == "shield").Price = 4;
        Start(b, 9, 0);
        OpenShop("power_ups");
        Click("shield_shop", 1);
        Assert.Equal((5, 1), (C("c"), C("shield_count")));
        Assert.Equal("1", Phone.Label("shield_count_label"));
        Assert.Equal(new[] { "shield" }, Bought(b));
        Assert.Equal(5, Phone.Account(b).Credits);
        Click("shield_shop", 1);
        Click("shield_shop", 1);
        // 9 - 4 - 4 = 1, and the third buy is refused.
        Assert.Equal((1, 2), (C("c"), C("shield_count")));
        Assert.Equal("Not enough money", Phone.Label("notif_label"));
    }

    // The test's own completed Google Play purchase of that sku (order-1), signed with a key the IABManager is given.
    static GooglePurchase PaidByGoogle(string sku)
    {
        var google = RSA.Create(2048);
        // A new key for each call, given to the IABManager before the purchase completes, so that
        // its check can pass.
        Phone.Get<IABManager>().key = Convert.ToBase64String(google.ExportSubjectPublicKeyInfo());
        var paid = new GooglePurchase(sku, "order-1", "token-1");
        // SHA1 with PKCS#1 v1.5 over the purchase's JSON.
        paid.signature = Convert.ToBase64String(google.SignData(Encoding.UTF8.GetBytes(paid.originalJson), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
        GoogleIAB.CompletePurchaseForTest(paid);
        return paid;
    }

    [Fact]
    public void S6_RealMoneyPacksAreGrantedOnlyWhenPaidAndReportTheCheck()
    {
        using var b = new Backend();
        Start(b, 0, 0);
        Click("gottaShop", 3);
        Assert.True(Open("store"));
        // A tap alone only shows the purchasing panel; until Google completes the purchase,
        // nothing is granted or sent to the server.
        Click("small_pack");
        Assert.True(Phone.Panel("purchasing").enabled);
        Phone.Wait(1.5f);
        Assert.False(Phone.Panel("purchasing").enabled);
        Assert.Equal(0, C("c"));
        Assert.Empty(b.Server.Orders);

        var iab = Phone.Get<IABManager>();
        var paid = PaidByGoogle("small_pack");
        Phone.Wait(2);
        Assert.Equal("verified!", iab.statusLabel.text);
        // small_pack grants 10 credits, both here and on the server.
        Assert.Equal(10, C("c"));
        Assert.Equal(1, PlayerPrefs.GetInt("qwerty"));
        Assert.Equal(("small_pack", "1", 10L), (b.Server.Orders.Single().CoinpackId, b.Server.Orders.Single().Verified, Phone.Account(b).Credits));

        // A signature of other data: the check says no; the code still grants the pack and reports it unverified.
        GoogleIAB.CompletePurchaseForTest(new GooglePurchase("buy_all_modules", "order-2", "token-2") { signature = paid.signature });
        Phone.Wait(4);
        Assert.Equal("unverified", iab.statusLabel.text);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, new[] { "3d_module", "rave_module", "score_module", "shield_module", "experience_module", "event_module", "allbought" }.Select(C));
        Assert.Equal("premium player", Phone.Label("premiumRender/status"));
        Assert.Equal("0", b.Server.Orders.Single(o => o.OrderId == "order-2").Verified);
        Assert.False(Phone.Panel("purchasing").enabled);
    }

    [Fact]
    public void S6_TheQuickShopsSellTheirPackAndAPaidOneBuysTheDoublerTheGrabLacked()
    {
        using var b = new Backend();
        Start(b, 0, 0);
        Click("start", 1.5f);
        Click("expGrabCell");
        // The experience grab lacked a doubler, so this quick shop is the one that opened.
        Click("UI Root/QuickShopPanel/medium_pack_steroids");
        Assert.True(Phone.Panel("purchasing").enabled);
        Phone.Wait(1);
        Assert.Equal(0, C("c"));
        Assert.Empty(b.Server.Orders);

        PaidByGoogle("medium_pack_steroids");
        Phone.Wait(5);
        var car = Phone.Get<mainSteering>();
        Assert.True(car.expUsed);
        Assert.Equal("activated!", car.expCountLabel.text);
        // The doubler is bought on its own once the pack is paid.
        Assert.Equal(88, C("c")); // the pack's 90 credits less the doubler's 2
        Assert.Equal(new[] { "exp_doubler_1" }, Bought(b));
        Assert.Equal(("medium_pack_steroids", 88L), (b.Server.Orders.Single().CoinpackId, Phone.Account(b).Credits));

        // The second chance's quick shop offers the same pack; unpaid, it grants nothing.
        Run.Ahead(car.obstacle.gameObject, 20);
        Phone.Wait(0.5f);
        Click("useShield");
        Click("UI Root/quickShopPanel/medium_pack_steroids");
        Assert.True(Phone.Panel("purchasing").enabled);
        Phone.Wait(1);
        // Still 88 credits and one order: the unpaid second purchase adds neither.
        Assert.Equal((88, 1), (C("c"), b.Server.Orders.Count));
    }

    [Fact]
    public void S7_EnergyRenewSpendsCashAndRefills()
    {
        using var b = new Backend();
        Start(b, 0, 150000, () => PlayerPrefs.SetFloat("energy", 0.3f));
        var bar = Phone.Get<energySlider>();
        Assert.Equal(("30%", 0.3f), (bar.thumb.text, bar.slider.sliderValue));
        Click("energyRenew", 0.5f);
        // 150,000 - 100,000 = 50,000, and the energy bar is full again.
        Assert.Equal((50000, 1f, "100%"), (C("cash"), PlayerPrefs.GetFloat("energy"), bar.thumb.text));
        Assert.Equal(new[] { "energy_renew" }, Bought(b));
        Click("energyRenew", 0.5f);
        Assert.Equal(50000, C("cash"));
        // 50,000 is short of the price, so the not enough label shows.
        Assert.Equal(1, Phone.Get<energyRenew>().notEnoughLabel.alpha);
    }

    [Fact]
    public void S8_FreeCreditsFromTapjoyTheFirstSignInAndTheCheats()
    {
        // No account at launch, so the sign-in below is the first one.
        PlayGameServices.SetAccount(null);
        using var b = new Backend();
        Start(b, 0, 0);
        foreach (int points in new[] { 7, 150 }) // up to 100 they are credits, more are V$
        {
            TapjoyAndroid.CompleteOfferForTest(points);
            Phone.Get<mainSteering>().HouseAd(4); // the Tapjoy house ad opens the offer wall
            Click("house_4_button", 0.5f);
            TapjoyAndroid.CloseOffers();
            Phone.Wait(2);
        }
        // 7 goes to credits, 150 to V$, and the Tapjoy balance is spent down to 0.
        Assert.Equal((7, 150, 0), (C("c"), C("cash"), TapjoyAndroid.TapPoints));
        Assert.Equal((7L, 150L), (Phone.Account(b).Credits, Phone.Account(b).Vs));

        Click("gRewardedLogin", 2);
        Phone.Find("gRewardedLogin").SendMessage("Check");
        Phone.Wait(0.5f);
        // The first sign-in adds 5 credits: 7 + 5 = 12.
        Assert.Equal((12, 12L), (C("c"), Phone.Account(b).Credits));

        Click("100k Add");
        Click("+1 lvl");
        // 150 + 100,000 = 100,150; the level rises from the unset 0 to 1.
        Assert.Equal((100150, 1), (C("cash"), PlayerPrefs.GetInt("player_level")));
    }
}
