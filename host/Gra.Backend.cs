// The Dataspin part of the scene: the tape beside DataspinManager, the cloud panel's buttons, the migration assistant
// (started by firstRun's "check notifications" through notify).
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
        ButtonMessage(Child(cloud, "cloud_load"), dataspin, "CloudLoad");
        ButtonMessage(Child(Child(uiRoot, "cloud_ProgressLoadedPanel", typeof(UIPanel)), "load_progress"), dataspin, "LoadProgress");

        together["notify"] = "firstRun";
        Child(uiRoot, "migration_panel", typeof(UIPanel));
        Child(uiRoot, "migrationAssistant", typeof(migrationAssistant)).GetComponent<migrationAssistant>().status = "wczytaj";
    }
}
