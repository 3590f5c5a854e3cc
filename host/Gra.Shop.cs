// The shop's part of the scene: the "shop" object, inactive until a shop button opens it (its scripts start then, with
// the server's prices), holding the main panel with the tab labels (state_button 1-5), the tabs (the upgrades tab of
// Upgrades(), power-ups, modules, store, codes) and their extras, the back button and the popups the shop's scripts
// find by name; beside it the "purchasing" overlay, the billing manager with its listener and verifier, the upgrades
// button of the menu and Tapjoy's claim.
using System.Linq;
using UnityEngine;

public static partial class Gra
{
    static partial void Shop()
    {
        var shop = EngineLoop.Scene.FirstOrDefault(g => g.name == "shop") ?? Child(uiRoot, "shop");
        var main = ShutPanel(Child(shop, "main_menu_panel", typeof(UIPanel)));
        var handler = Child(main, "store_handler", typeof(store_handler));
        Child(main, "back", typeof(back));
        Child(main, "cashLabel", typeof(UILabel));
        Child(main, "creditsLabel", typeof(UILabel));
        var tabs = new[] { "upgrades", "power_ups", "modules", "store", "codes" }.Select((name, i) =>
        {
            var label = Child(main, name + "_label", typeof(UILabel), typeof(state_button));
            label.GetComponent<UILabel>().text = name;
            label.GetComponent<state_button>().state = i + 1;
            return ShutPanel(i == 0 ? EngineLoop.Scene.First(g => g.name == name) : Child(main, name, typeof(UIPanel)));
        }).ToArray();
        tabs[0].transform.SetParent(main.transform, false);
        foreach (var u in tabs[0].GetComponentsInChildren<upgradesFramework>(true))
        {
            u.cost_label = Child(u.gameObject, "cost", typeof(UILabel)).GetComponent<UILabel>();
            u.info = Child(u.gameObject, "info", typeof(UILabel)).GetComponent<UILabel>();
            u.progress = Child(u.gameObject, "progress", typeof(UISlider)).GetComponent<UISlider>();
        }
        var extras = new[] { "storeAdditions", "modulesAdditions", "powerUpsAdditions" }.Select(name => ShutPanel(Child(main, name, typeof(UIPanel)))).ToArray();

        // Power-ups: each with credits (the catalogue's price and item) and with V$.
        foreach (var (name, pref, credits, sku) in new[] { ("score_doubler", "score_doubler", 2, "vs_doubler_1"),
            ("exp_doubler", "experience_doubler", 2, "exp_doubler_1"), ("headstart", "headstart_count", 2, "headstart_1"), ("shield", "shield_count", 3, "shield") })
            foreach (var cost in new[] { "credits", "cash" })
            {
                var p = Child(tabs[1], name + "_" + cost, typeof(power_upper)).GetComponent<power_upper>();
                p.playerpref = pref;
                p.costType = cost;
                p.koszt = cost == "credits" ? credits : 5000;
                p.sku = cost == "credits" ? sku : name + "_cash";
                p.count = 1;
            }
        Child(tabs[1], "score_count_label", typeof(UILabel));
        Child(tabs[1], "exp_count_label", typeof(UILabel));
        foreach (var pref in new[] { "headstart_count", "shield_count" })
            Child(tabs[1], pref + "_label", typeof(UILabel), typeof(powerUpsCount)).GetComponent<powerUpsCount>().playerpref = pref;
        var shield = Child(tabs[1], "shield_shop", typeof(shieldPurchase), typeof(shieldRenderer));
        shield.GetComponent<shieldPurchase>().playerpref = "shield_count";
        shield.GetComponent<shieldRenderer>().sku = "shield";
        shield.GetComponent<shieldRenderer>().priceLabel = Child(shield, "price", typeof(UILabel)).GetComponent<UILabel>();
        var promo = Child(tabs[1], "shield_promo", typeof(checkPromo)).GetComponent<checkPromo>();
        promo.sku = "shield";
        promo.priceLabel = Child(promo.gameObject, "price", typeof(UILabel)).GetComponent<UILabel>();
        Child(extras[2], "powerup_pack", typeof(IABClick)).GetComponent<IABClick>().sku = "powerup_pack";
        // The NVIDIA weekend's switcher (it starts at launch): the sponsor's banner in place of the power-ups.
        var nvidia = Child(uiRoot, "nvidiaPowerupsSwitcher", typeof(nvidiaPowerupsSwitcher)).GetComponent<nvidiaPowerupsSwitcher>();
        nvidia.cells = tabs[1].GetComponentsInChildren<power_upper>(true).Select(p => p.gameObject).ToArray();
        nvidia.nvidiaSponsoredGameObject = Child(tabs[1], "nvidiaSponsored");
        nvidia.nvidiaSponsoredGameObject.SetActive(false);

        // Modules, their default prices (the server's win), the premium badge and the offer of them all.
        foreach (var (module, price) in new[] { ("3d", 30), ("rave", 30), ("score", 50), ("shield", 50), ("experience", 50), ("harvest", 40), ("event", 40) })
        {
            var m = Child(tabs[2], module + "_module", typeof(modulePurchase)).GetComponent<modulePurchase>();
            m.playerpref = m.sku = module + "_module";
            m.defaultCost = price;
            m.costLabel = Child(m.gameObject, "cost", typeof(UILabel)).GetComponent<UILabel>();
        }
        var premium = Child(tabs[2], "premiumRender", typeof(premiumRender)).GetComponent<premiumRender>();
        premium.label1 = Child(premium.gameObject, "status", typeof(UILabel));
        premium.label2 = Child(premium.gameObject, "offer", typeof(UILabel));
        Child(extras[1], "buy_all_modules", typeof(IABClick)).GetComponent<IABClick>().sku = "buy_all_modules";

        // The store: the packs for real money, with packPrices' labels and the rewards granted while the server's are unknown.
        var prices = Child(tabs[3], "packPrices", typeof(packPrices)).GetComponent<packPrices>();
        foreach (var (size, credits, cash) in new[] { ("small", 10, 100000), ("medium", 60, 600000), ("big", 150, 1500000), ("huge", 400, 4000000) })
            foreach (var (kind, skuField, reward) in new[] { ("Pack", "Sku", credits), ("Currency", "CSku", cash) })
            {
                string sku = size + "_" + kind.ToLower();
                var pack = Child(tabs[3], sku, typeof(IABClick));
                pack.GetComponent<IABClick>().sku = sku;
                SetField(prices, size + skuField, sku);
                SetField(prices, size + kind + "Rew", reward);
                SetField(prices, size + kind + "Price", Child(pack, "price", typeof(UILabel)).GetComponent<UILabel>());
                SetField(prices, size + kind + "Reward", Child(pack, "reward", typeof(UILabel)).GetComponent<UILabel>());
            }

        // The popups found by name, and the way from "not enough credits" to the store.
        var notEnough = ShutPanel(Child(main, "not_enough_credits", typeof(UIPanel)));
        Child(notEnough, "_infotext", typeof(UILabel));
        Child(notEnough, "gotoStore", typeof(gotoStore));
        Child(ShutPanel(Child(main, "notification", typeof(UIPanel))), "notif_label", typeof(UILabel));
        ShutPanel(Child(uiRoot, "purchasing", typeof(UIPanel)));
        shop.SetActive(false);

        Child(uiRoot, "upgrades_button", typeof(upgrades));
        Child(null, "IABManager", typeof(IABManager), typeof(IABVerifier), typeof(IABListener)).GetComponent<IABManager>().powerup_packExecutor = handler;
        Child(uiRoot, "TapjoyManager", typeof(TapjoyManager), typeof(thisAddDsBalance));
        aliases["claimer"] = "claimCrWithObject";
    }

    static void SetField(Component c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);
}
