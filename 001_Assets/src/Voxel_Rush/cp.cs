/// <summary>
/// Gives this object a random footprint and height, then tips it over on z to 90 degrees with an
/// iTween ease-in. Every duration is scaled inversely by fwd_speed, read from the mainSteering
/// component on the object named "vehicle". Start must find that component before RewindCollapse or
/// UnRewindCollapse runs. RewindCollapse rotates back to 0. UnRewindCollapse collapses again over
/// twice the time. For example, with fwd_speed 20 the tumble takes 16 s. Start waits 15 s and then
/// schedules destruction 6 s later.
/// </summary>
[System.Serializable]
public class cp : UnityEngine.MonoBehaviour
{
    public int losowana;
    public mainSteering mainSteering;
    public cp()
    {
    }
    public virtual System.Collections.IEnumerator Start()
    {
        this.mainSteering = ((mainSteering)UnityEngine.GameObject.Find("vehicle").GetComponent("mainSteering"));
        // Integer Range excludes its maximum, so losowana is 10 to 29 and the height at the next
        // line is 50 to 249.
        this.losowana = UnityEngine.Random.Range(10, 30);
        this.transform.localScale = new UnityEngine.Vector3(this.losowana, UnityEngine.Random.Range(50, 250), this.losowana);
        iTween.RotateTo(this.gameObject, new Boo.Lang.Hash() { { "z"           , 90 }
                                                             , { "time"        , 10f / this.mainSteering.fwd_speed * 32 }
                                                             , { "easetype"    , "easeInQuart" }});

        yield return new UnityEngine.WaitForSeconds((float)(10f / this.mainSteering.fwd_speed * 30));
        UnityEngine.Object.Destroy(this.gameObject, 6);
    }
    public virtual System.Collections.IEnumerator RewindCollapse()
    {
        iTween.Stop(this.gameObject);
        yield return null;
        iTween.RotateTo(this.gameObject, new Boo.Lang.Hash() { { "z"           , 0 }
                                                             , { "time"        , 10f / this.mainSteering.fwd_speed * 32 }
                                                             , { "easetype"    , "easeOutQuart" }});
    }
    public virtual System.Collections.IEnumerator UnRewindCollapse()
    {
        iTween.Stop(this.gameObject);
        yield return null;
        iTween.RotateTo(this.gameObject, new Boo.Lang.Hash() { { "z"           , 90 }
                                                             , { "time"        , 10f / this.mainSteering.fwd_speed * 64 }
                                                             , { "easetype"    , "easeInQuart" }});
    }
}
