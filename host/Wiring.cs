// The Inspector's wiring: every public field of the scene's scripts that the builder left empty is pointed at the
// scene object of that name (the same panel is one object for every script that names it), or at the scene's one
// instance of that script, or at a blank placeholder object carrying the components the code asks of it. Strings and
// lists start empty, as the Inspector serialises them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Gra
{
    // The components the code asks of the objects it names (GetComponent, shortcuts, messages); by default a panel.
    static readonly Dictionary<string, string> parts = Table(@"
aAttempts UILabel|aSkill UILabel|aValue UILabel|agressive_bar UISlider|audio_camera AudioSource|audio_camera_2 AudioSource|
bonus_points_label UILabel|cashLabel UILabel|challengesPanel UIGrid UIPanel|co UILabel UIPanel|cr UILabel|creditsLabel UILabel|
cube_l ParticleSystem|cube_r ParticleSystem|customChallengesPanel UIGrid UIPanel|customLoadingBackLabel UILabel|
customLoadingInfo UILabel|customType UILabel|dominationBar UISlider|dominatonLabel UILabel|doubler UILabel|doubler_b UILabel|
dzwieki AudioSource|equation_label UILabel|exp_count_label UILabel|gotoShopLabel UILabel|highscore_label UILabel|
iAttempts UILabel|iSkill UILabel|iValue UILabel|immune_progress UISprite|immune_timer UILabel|label1 UILabel|label2 UILabel|
left_gradient UISprite|miss_label UILabel Animation|multiGoal UILabel|multiPercentageGoal UILabel|multiPercentageSprite UISprite|
multiPrize UILabel|multiTimeLeft UILabel|multiTypeHeader UILabel|multiYourScore UILabel|music UISprite|nicknameLabel UILabel|
notSoDeadCircle UISprite|objekt UILabel|panel UIGrid UIPanel|parent UIPanel|parentPanel UIDraggablePanel|
particle_1 ParticleSystem|particle_2 ParticleSystem|platformPrize UILabel|platformWarAvgScoreLabel_1 UILabel|
platformWarAvgScoreLabel_2 UILabel|platformWarBar UISlider|platformWarYourScore UILabel|playersBar UISlider|prizeSlider UISlider|
progressInfo UILabel|rankNumer UILabel|responseLabel UILabel|right_gradient UISprite|scoreBar UISlider|score_count_label UILabel|
sensitivity_bar UISlider|sensitivity_bar2 UISlider|slowmo_progress UISprite|slowmo_timer UILabel|status UILabel|
swiatlo Light|loading loadingCircle UISprite|tooLowSkillLabel UILabel|ui UILabel UIPanel|vs UILabel|warTimeLeft UILabel|vehicle Rigidbody");

    // Field names that name one object of the scene under another name.
    static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
    {
        ["realtimeManager"] = "gRealtimeManager", ["ManagerOfAds"] = "Ads", ["dataspin"] = "DataspinManager",
        ["dataspinManager"] = "DataspinManager", ["ui_panel"] = "UI", ["UI_gameObject"] = "UI", ["start_panel"] = "Start_Panel",
        ["start_panel_go"] = "Start_Panel", ["game_camera"] = "Game_Camera", ["game_camera_gameObject"] = "Game_Camera",
        ["audio_camera"] = "AudioCamera", ["gameover_panel"] = "gameoverpanel_gameObject", ["pause_panel"] = "pause_panel_gameObject", ["myTransform"] = "", ["obstacle"] = "prefabs/obstacle", ["playerCam"] = "Game_Camera",
        ["startPanel"] = "Start_Panel", ["menuPanel"] = "menu_panel", ["esc"] = "type:escapeHW",
    };

    // Names used by several scripts for things of their own: each script gets its own object.
    static readonly HashSet<string> ownNames = new HashSet<string>
    {
        "co", "currentButton", "label", "panel", "panel_b", "panel_c", "priceLabel", "slider", "sprite", "status", "statusLabel", "parent",
        "header", "circle", "sound", "target", "cell", "ui", "cost_label", "progress", "info",
    };

    // Where a placeholder sits: the panel that shows it (a label is visible only while its panels are).
    static readonly Dictionary<string, string> under = new Dictionary<string, string>();

    static Dictionary<string, string> Table(string text) =>
        text.Split('|').Select(e => e.Trim().Split(new[] { ' ' }, 2)).Where(e => e[0] != "").ToDictionary(e => e[0], e => e[1]);

    static void Wire()
    {
        var done = new HashSet<Component>();
        while (true)
        {
            var todo = EngineLoop.Scene.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Assembly == game && !done.Contains(c)).ToList();
            if (todo.Count == 0) break;
            foreach (var c in todo)
            {
                done.Add(c);
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.GetValue(c) == null || (f.GetValue(c) is UnityEngine.Object o && !o)) Fill(c, f);
            }
        }
    }

    static void Fill(Component owner, FieldInfo f)
    {
        Type t = f.FieldType;
        object value = null;
        if (t == typeof(string)) value = "";
        else if (t.IsArray)
        {
            Type e = t.GetElementType();
            var found = typeof(Component).IsAssignableFrom(e) && e.Assembly == game ? All(e).ToArray() : new object[0];
            var array = Array.CreateInstance(e, found.Length);
            Array.Copy(found, array, found.Length);
            value = array;
        }
        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
        else if (t == typeof(AudioClip)) value = new AudioClip { name = f.Name };
        else if (t == typeof(Texture2D) || t == typeof(Texture)) value = new Texture2D(2, 2) { name = f.Name };
        else if (t == typeof(Material)) value = new Material { name = f.Name };
        else if (t == typeof(GameObject)) value = Named(owner, f.Name, null);
        else if (t == typeof(Transform)) value = f.Name == "myTransform" ? owner.transform : Named(owner, f.Name, null).transform;
        else if (typeof(Component).IsAssignableFrom(t))
        {
            var single = t.Assembly == game ? All(t).FirstOrDefault() : null;
            value = single ?? Named(owner, f.Name, t).GetComponent(t);
        }
        if (value != null) f.SetValue(owner, value);
    }

    static IEnumerable<Component> All(Type t) =>
        EngineLoop.Scene.Select(g => g.GetComponent(t)).Where(c => c != null);

    // The scene object of that name, or a new placeholder in the UI with the components the code asks of it.
    static GameObject Named(Component owner, string field, Type component)
    {
        string name = aliases.TryGetValue(field, out var a) && a != "" ? a : field;
        if (name.StartsWith("type:")) return All(EngineLoop.FindType(name.Substring(5))).First().gameObject;
        bool own = ownNames.Contains(field);
        string path = own ? owner.gameObject.name + "." + field : name;
        var g = own ? null : EngineLoop.Scene.Concat(prefabs.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)).FirstOrDefault(x => x.name == name || Commands.Path(x) == name);
        if (g == null)
        {
            g = Child(under.TryGetValue(field, out var panel) ? Named(owner, panel, null) : uiRoot, path);
            var kinds = parts.TryGetValue(field, out var p) ? p.Split(' ') : component == null ? new[] { "UIPanel" } : new string[0];
            foreach (var k in kinds) g.AddComponent(EngineLoop.FindType(k));
            if (g.GetComponent<UIPanel>() is UIPanel shown) (shown.enabled, shown.alpha) = (false, 0);   // a panel shows when the game shows it
        }
        else if (parts.TryGetValue(field, out var p))
            foreach (var k in p.Split(' ').Select(EngineLoop.FindType).Where(k => g.GetComponent(k) == null)) g.AddComponent(k);
        if (component != null && g.GetComponent(component) == null) g.AddComponent(component);
        return g;
    }
}
