// The Dataspin part of the scene: the tape beside DataspinManager, the cloud panel's buttons, the migration assistant
// (started by firstRun's "check notifications" through notify), and the shop's price widgets, inside the "shop" object
// that stays inactive until the shop opens (so they start with the server's prices in hand).
using UnityEngine;

public static partial class Gra
{
    static partial void Backend()
    {
        var dataspin = Get<DataspinManager>().gameObject;
        dataspin.AddComponent<DataspinTape>();
        aliases["progressLoadPanel"] = "cloud_ProgressLoadedPanel";
        var cloud = Child(uiRoot, "cloud_save_panel", typeof(UIPanel));
        Child(cloud, "cloud_save", typeof(cloudButton));
        Child(cloud, "data_sync", typeof(cloudButton)).GetComponent<cloudButton>().sync = true;
        BackendButton(cloud, "cloud_load", dataspin, "CloudLoad");
        BackendButton(Child(uiRoot, "cloud_ProgressLoadedPanel", typeof(UIPanel)), "load_progress", dataspin, "LoadProgress");

        together["notify"] = "firstRun";
        Child(uiRoot, "migration_panel", typeof(UIPanel));
        Child(uiRoot, "migrationAssistant", typeof(migrationAssistant)).GetComponent<migrationAssistant>().status = "wczytaj";

        var shop = Child(uiRoot, "shop", typeof(UIPanel));
        shop.SetActive(false);
        var packs = Child(shop, "packs", typeof(packPrices)).GetComponent<packPrices>();
        (packs.smallSku, packs.mediumSku, packs.bigSku, packs.hugeSku) = ("small_pack", "medium_pack", "big_pack", "huge_pack");
        (packs.smallCSku, packs.mediumCSku, packs.bigCSku, packs.hugeCSku) = ("small_currency", "medium_currency", "big_currency", "huge_currency");
        var shield = Child(shop, "shield_buy", typeof(shieldPurchase), typeof(shieldRenderer));
        shield.GetComponent<shieldPurchase>().playerpref = "shield_count";
        shield.GetComponent<shieldRenderer>().sku = "shield";
        Child(shop, "shield_promo", typeof(checkPromo)).GetComponent<checkPromo>().sku = "shield";
        var module = Child(shop, "3d_module", typeof(modulePurchase)).GetComponent<modulePurchase>();
        (module.sku, module.playerpref, module.skuId, module.defaultCost) = ("3d_module", "3d_module", 5, 30);
    }

    static void BackendButton(GameObject parent, string name, GameObject target, string function)
    {
        var b = Child(parent, name, typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
        b.target = target;
        b.functionName = function;
    }
}
