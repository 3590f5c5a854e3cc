// The menus (issue 9): the title screen's and the main menu's panels, the buttons that open them and the ids escapeHW
// gives them for Back (autoSetActivePanel); the way back to the menu after the shop reloads the scene (setAppState,
// loadMenu); the ads object and the house ads; the loading circles; the notification banner; the gamepad's controllers
// (menu buttons, shop, how to play) and the NVIDIA cube's visibility timer on the game camera.
using System.Linq;
using UnityEngine;

public static partial class Gra
{
    // The scene object of that name (another part may have made it), or a new hidden panel.
    static GameObject Panel(string name, GameObject parent = null)
    {
        var g = EngineLoop.Scene.FirstOrDefault(x => x.name == name);
        if (g != null) return g;
        return ShutPanel(Child(parent ?? uiRoot, name, typeof(UIPanel)));
    }

    static T GetOrAdd<T>(GameObject g) where T : Component => g.GetComponent<T>() ?? g.AddComponent<T>();

    // The ids escapeHW gets when the panel shows and when it hides.
    static void Ids(GameObject panel, int shown, int hidden)
    {
        var auto = panel.AddComponent<autoSetActivePanel>();
        auto.shownNumber = shown;
        auto.hiddenNumber = hidden;
    }

    // A button on a panel, below the ones already there (the gamepad's focus moves by position).
    static GameObject Button(GameObject panel, string name, params System.Type[] scripts)
    {
        var g = Child(panel, name, scripts.Prepend(typeof(UIButton)).ToArray());
        g.transform.localPosition = new Vector3(0, -100 * panel.transform.childCount, 0);
        return g;
    }

    static partial void Menus()
    {
        aliases["init_panel"] = "Start_Panel";
        aliases["shopMainPanel"] = "main_menu_panel";
        var esc = (escapeHW)All(typeof(escapeHW)).FirstOrDefault() ?? Child(uiRoot, "escapeHW", typeof(escapeHW)).GetComponent<escapeHW>();
        var pages = new[] { 1, 2, 3 }.Select(i => Panel("howToPlay_" + i, Panel("howToPlay"))).ToArray();
        Panel("howToPlay").AddComponent<HowToPlayPanels>().categories = pages;
        esc.howToPlay_panels = pages.Prepend(Panel("howToPlay")).ToArray();
        // Each button: the panel it sits on, that panel's id, the id of the panel it opens and the panels it shows.
        foreach (var (button, parent, parentId, id, shows) in new[] {
            ("menuButton", "Start_Panel", 0, 1, "menu_panel"), ("profileButton", "menu_panel", 1, 2, "profile_panel"),
            ("settingsButton", "menu_panel", 1, 3, "settings_panel"), ("aboutButton", "menu_panel", 1, 4, "about_panel about_panel_scroll"),
            ("howToPlayButton", "menu_panel", 1, 10, "howToPlay howToPlay_1"), ("invitationsButton", "menu_panel", 1, 11, "invitations_panel"),
            ("challengesButton", "profile_panel", 2, 5, "challenges_panel"), ("statsButton", "profile_panel", 2, 8, "stats_panel"),
            ("cloudButton", "profile_panel", 2, 9, "cloud_save_panel") })
        {
            var open = Button(Panel(parent), button);
            foreach (var name in shows.Split(' ')) open.AddComponent<panelpokasz>().panel = Panel(name);
            Ids(Panel(shows.Split(' ')[0]), id, parentId);
        }
        Panel("about_panel_scroll").AddComponent<hideWithParent>().parent = Panel("about_panel");
        Panel("Start_Panel").GetComponent<UIPanel>().alpha = 0;
        var hideTitle = Commands.Find("menuButton").AddComponent<panelpokasz>();
        hideTitle.panel = Panel("Start_Panel");
        hideTitle.czy_schowac = true;
        var menu = Panel("menu_panel");
        ButtonMessage(Button(menu, "multiplayerButton"), esc.gameObject, "hideCurrentPanel");
        foreach (var name in new[] { "multi_menu_1", "multi_menu_2", "multi_menu_3", "multi_menu_4", "multi_menu_5" }) Panel(name);
        Ids(Panel("multi_menu_1"), 20, 1);

        // The shop opens from the menu and reloads the scene on Back; the menu comes back open (applicationVariable).
        var shop = Panel("shop");
        shop.SetActive(false);
        Button(menu, "shopButton", typeof(upgrades), typeof(setAppState)).GetComponent<setAppState>().i = 1;
        Ids(Panel("main_menu_panel"), 6, 1);
        var first = EngineLoop.Scene.FirstOrDefault(x => x.name == "firstRun") ?? Child(uiRoot, "firstRun", typeof(firstRun));
        GetOrAdd<loadMenu>(first).activePanel = 1;

        // The gamepad: the menu's buttons, the shop's tabs and its upgrades list.
        GetOrAdd<UIButton>(Commands.Find("start"));
        foreach (var panel in new[] { Panel("Start_Panel"), menu })
        {
            var pad = panel.AddComponent<buttonsController>();
            pad.buttons = panel.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
            pad.currentButton = pad.buttons[0];
        }
        var tabs = Enumerable.Range(1, 5).Select(s => Child(shop, "tab_" + s, typeof(state_button))).ToArray();
        for (int s = 0; s < 5; s++) tabs[s].GetComponent<state_button>().state = s + 1;
        var shopPad = shop.AddComponent<shieldShopController>();
        shopPad.categories = tabs;
        shopPad.buttons = tabs.Select(t => new[] { t }).ToArray();
        shopPad.currentButton = tabs[0];
        var cells = Panel("upgrades").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        for (int i = 0; i < cells.Count; i++) GetOrAdd<UIButton>(cells[i]).transform.localPosition = new Vector3(0, -100 * i, 0);
        var scroll = ShutPanel(Panel("upgrades")).AddComponent<shieldUIScroll>();
        scroll.buttons = cells;
        scroll.currentButton = cells[0];
        scroll.scrollMultiper = 1;
        Child(uiRoot, "disableComponentsOnNvidia", typeof(disableComponentsOnNvidia)).GetComponent<disableComponentsOnNvidia>().comps =
            new[] { "sensitivity_bar", "sensitivity_bar2" }.Select(n => (Component)GetOrAdd<UISlider>(EngineLoop.Scene.FirstOrDefault(x => x.name == n) ?? Child(uiRoot, n))).ToArray();
        var camera = EngineLoop.Scene.First(x => x.name == "Game_Camera");
        camera.AddComponent<nvidiaVisibilityTime>();
        camera.GetComponent<nvidiaCameraVisibilityTool>().refreshRate = 0.1f;
        prefabs.transform.Find("nvidia_cube").GetComponent<nvidiaVisibilityChecker>().refreshRate = 0.1f;

        // The Android runtime's manager outlives scene loads: a root object, as its own CreateGameObject makes it.
        if (!EngineLoop.Scene.Any(x => x.GetComponent<artOrDalvikManager>() != null)) Child(null, "_artOrDalvikManager", typeof(artOrDalvikManager));

        Child(prefabs, "plane");

        // Ads: the ads object (AdMob's manager beside it) and the house ads, whose buttons open the promoted page.
        Child(null, "Ads", typeof(AdMobManager), typeof(AdsManager));
        for (int i = 1; i <= 4; i++)
        {
            var house = Panel("house_" + i);
            var button = Child(house, "house_" + i + "_button", i < 4 ? typeof(openURL) : typeof(tapjoyShowOfferwall));
            if (i == 4) continue;
            button.GetComponent<openURL>().url = "market://details?id=house.ad." + i;
            button.GetComponent<openURL>().panel = house;
        }

        // The slides: where the panel-moving buttons take their panels.
        var move = Child(uiRoot, "panelMoveVector3", typeof(panelMoveVector3)).GetComponent<panelMoveVector3>();
        move.wektor_2 = new Vector3(0, -500, 0);
        move.czas = 0.5f;
        var tween = Child(uiRoot, "tweenPanelPosition", typeof(tweenPanelPosition)).GetComponent<tweenPanelPosition>();
        tween.toPos = new Vector3(500, 0, 0);
        tween.time = 0.5f;
        var slide = Child(uiRoot, "wysunPanel", typeof(wysunPanel)).GetComponent<wysunPanel>();
        slide.wektor = new Vector3(0, 100, 0);
        slide.wartosc_2 = 3;
        slide.czas = 0.5f;
        var away = Child(uiRoot, "wyjazdZPanelem", typeof(wyjazdZPanelem)).GetComponent<wyjazdZPanelem>();
        away.axis = "x";
        away.to = -500;
        away.czas = 1;

        // The loading circles, the notification banner and the toast.
        foreach (var name in new[] { "loadingCircle", "startHejka" })
        {
            var circle = Child(uiRoot, name, typeof(UISprite), typeof(loadingCircle)).GetComponent<loadingCircle>();
            circle.sprite = circle.GetComponent<UISprite>();
            circle.sprite.alpha = 0;
            circle.timeStep = 0.02f;
        }
        Commands.Find("startHejka").AddComponent<startHejka>();
        Child(Panel("notification"), "notif_label", typeof(UILabel));
        Child(uiRoot, "onClickShowToast", typeof(onClickShowToast)).GetComponent<onClickShowToast>().text = "coming soon";
    }
}
