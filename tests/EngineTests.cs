/*
 * Runs a TrafficLight through simulated seconds and checks that its Light colour and redLight
 * follow the switching schedule.
 */
using UnityEngine;
using Xunit;

// The tests share the stand-in's static state: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    [Fact]
    public void TrafficLightTurnsGreenAfterSevenSecondsAndRedTenLater()
    {
        TrafficLight light = null;
        Host.Register("light", () => light = new GameObject("light", typeof(Light), typeof(TrafficLight)).GetComponent<TrafficLight>());
        // Set back to 1 because an earlier test that pauses can leave timeScale at 0, and that
        // would stop the light's timing.
        Time.timeScale = 1f;
        Host.Load("light");
        Host.Seconds(7.1f);
        Assert.Equal(Color.green, light.GetComponent<Light>().color);
        Host.Seconds(10f);
        Assert.Equal(Color.red, light.GetComponent<Light>().color);
        Assert.True(light.redLight);
    }
}
