// G1: the scene builds and starts; the first launch runs the tutorial, a second one shows the title screen with the
// car driving through the obstacles Rez spawns.
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchRunsTheTutorialAndTheNextOneShowsTheTitleScreen()
    {
        string folder = Phone.NewFolder();
        Phone.Start(folder);
        Phone.Wait(5);
        var car = Phone.Get<mainSteering>();
        Assert.True(car.isTutorial);
        // The tutorial ray length, compared to 3 decimal places.
        Assert.Equal(5.5f, car.raydist, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("the_first_play"));
        // The tutorial spawns no obstacles.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
        Assert.Equal(0, Debug.ExceptionCount);
        Application.Quit();

        Phone.Start(folder);
        Phone.Wait(3);
        car = Phone.Get<mainSteering>();
        // More than 100 units in 2 s means over 50 units a second on the title screen.
        float z = car.transform.position.z;
        Phone.Wait(2);
        Assert.False(car.isTutorial);
        Assert.Equal("agressive 50.00% / passive 50.00%", car.agressive_label.text);
        Assert.True(Phone.Find("Start_Panel").GetComponent<UIPanel>().enabled);
        Assert.True(car.transform.position.z > z + 100);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Obstacle"), o => o.transform.position.z > car.transform.position.z);
        Assert.Equal(0, Debug.ExceptionCount);
    }
}
