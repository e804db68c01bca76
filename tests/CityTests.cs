using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;

public class CityTests
{
    static ManAI[] Men => Object.FindObjectsOfType(typeof(ManAI)).Cast<ManAI>().Where(m => m.name == "Man(Clone)").ToArray();

    [Fact]
    public void PeopleSpawnOneEachQuarterSecondAndWalkFromNodeToNode()
    {
        Play.Level(2);
        ManAI first = Assert.Single(Men);
        Assert.Equal("PEOPLES", first.curNode.transform.parent.name);
        GameObject next = first.curNode.GetComponent<Waypoint>().possibleNodes[0];
        Host.Seconds(0.55f);
        Assert.Equal(3, Men.Length);
        foreach (ManAI man in Men)
        {
            Assert.Same(man.transform.Find("point"), man.anim.transform.parent);
            Assert.Equal(man.anim.name.Contains("Hippie") ? "hippie" : man.anim.name.Contains("Emo") ? "emo" : "citizen", man.typeName);
        }
        Assert.Same(next, first.curNode);
        Host.Seconds(4.5f);
        Assert.Same(next.GetComponent<Waypoint>().possibleNodes[0], first.curNode);
        Assert.True(first.anim.IsPlaying("Walk"));
    }

    [Fact]
    public void DogChasesThePlayerNearbyAndAttacks()
    {
        Play.Level(2);
        var dog = Play.Find<ManAI>("Dog");
        Assert.True(dog.anim.IsPlaying("Run"));
        // The dog looks for the player on frames that are a multiple of 120.
        Host.Frames(120 - Time.frameCount % 120);
        Assert.Equal(2, dog.state);
        Assert.Equal(4.5f, dog.GetComponent<NavMeshAgent>().speed);
        Host.Seconds(3f);
        Assert.True(Play.Find<AudioSource>("soundBeat").isPlaying);
        Assert.True(Vector3.Distance(dog.transform.position, GameObject.Find("Player").transform.position) < 2.5f);
    }

    [Fact]
    public void PeopleSleepBeyondSeventyFiveWakeWithinSeventyFleeAfterThreeHeadButtsAndDie()
    {
        Play.Level(2);
        ManAI man = Men[0];
        man.GetComponent<NavMeshAgent>().speed = 0f;
        Transform player = GameObject.Find("Player").transform;
        Vector3 at = man.transform.position;
        // The player's distance, how long it stays there, and whether the man walks after.
        foreach ((float distance, float seconds, bool walks) in new[] { (72f, 4.1f, true), (76f, 4.1f, false), (72f, 1f, false), (69f, 1f, true) })
        {
            player.position = at + new Vector3(distance, 0f, 0f);
            Host.Seconds(seconds);
            Assert.Equal(walks, man.anim.IsPlaying("Walk"));
        }
        Assert.Equal(2f, man.GetComponent<NavMeshAgent>().speed);

        man.headButted = 2;
        man.SetState(2);
        Assert.Equal(2, man.state);
        man.headButted = 3;
        man.SetState(2);
        Assert.Equal(1, man.state);
        Assert.Equal(6f, man.GetComponent<NavMeshAgent>().speed);
        Assert.True(Play.Find<AudioSource>("soundManScream").isPlaying);

        var dog = Play.Find<ManAI>("Dog");
        man.healthCurrent = dog.healthCurrent = 0;
        Host.Frames(1);
        Assert.True(man.anim.IsPlaying("Death_01"));
        Assert.False(dog.anim.IsPlaying("Death_01"));
    }

    [Fact]
    public void WalkerHeadsForTheNearestMarkerThenTheNext()
    {
        Play.Level(2);
        var walker = Play.Find<AI>("Walker");
        Assert.Equal("WP0", walker.curNode.name);
        Assert.False(Play.Find<MeshRenderer>("WP0").enabled);
        Host.Seconds(3f);
        Assert.Equal("WP1", walker.curNode.name);
    }

    [Fact]
    public void CarsDriveToTheirTargetAndTheTriggerMovesItsCarOnceTheCatHasEntered()
    {
        GameManager gm = Play.Level(2);
        Host.Seconds(0.98f);
        Assert.Equal(23.5f, GameObject.Find("Taxi").transform.position.x, 1);
        Assert.False(Play.Find<MeshRenderer>("VanBody").enabled);
        Transform van = GameObject.Find("Van").transform;
        Play.Bump(GameObject.Find("Bench"), new Vector3(0f, 0f, 2.5f));
        Assert.Equal(5f, van.position.z);
        Play.Bump(gm.PL, new Vector3(0f, 0f, 3.4f));
        Assert.Equal(6f, van.position.z);
        Play.Bump(GameObject.Find("Bench"), new Vector3(0f, 0f, 2.5f));
        Assert.Equal(7f, van.position.z);
    }

    [Fact]
    public void WaypointsHideReadTheirLightAndFindNodesAboveAndBelow()
    {
        Play.Level(2);
        var crossing = Play.Find<Waypoint>("Node0");
        Assert.False(crossing.GetComponent<MeshRenderer>().enabled);
        Host.Seconds(10f);
        Assert.False(Play.Find<TrafficLight>("TrafficLight").redLight);
        Assert.True(crossing.redLight);
        Host.Seconds(1.1f);
        Assert.False(crossing.redLight);

        GameObject node1 = GameObject.Find("Node1");
        Assert.Equal(new[] { "Upper", "Lower" }, node1.GetComponent<Waypoint>().possibleNodes.Skip(4).Select(n => n.name));
        Assert.False(Play.Find<Rigidbody>("Node2").detectCollisions);
        node1.GetComponent<Waypoint>().possibleNodes = new GameObject[5];
        var copy = (GameObject)Object.Instantiate(node1, node1.transform.position, Quaternion.identity);
        Assert.Equal("Upper", copy.GetComponent<Waypoint>().possibleNodes[4].name);
        Assert.Equal(5, copy.GetComponent<Waypoint>().possibleNodes.Length);
    }

    [Fact]
    public void CullingSwitchesObjectsOffFarAndOnNear()
    {
        Play.Level(2);
        Transform cam = GameObject.Find("Camera").transform;
        cam.GetComponent<optimizeLOD>().on = false;
        Host.Frames(2);
        Assert.Null(GameObject.Find("Tower"));
        cam.position = new Vector3(450f, 0f, 0f);
        Host.Frames(2);
        Assert.NotNull(GameObject.Find("Tower"));

        Play.Level(2);
        cam = GameObject.Find("Camera").transform;
        cam.GetComponent<Optimizer>().on = false;
        cam.position = new Vector3(450f, 0f, 0f);
        Host.Frames(10);
        Assert.NotNull(GameObject.Find("Tower"));
        Assert.Null(GameObject.Find("BuildingA"));
        cam.position = Vector3.zero;
        Host.Frames(10);
        Assert.NotNull(GameObject.Find("BuildingA"));
        Assert.Null(GameObject.Find("Tower"));
    }

    [Fact]
    public void WidgetsShowBarsSegmentsImagesAndTheLastTrigger()
    {
        GameManager gm = Play.Level(2);
        var bar = Play.Find<Bar>("HpBar3D");
        Assert.Equal(Color.red, bar.BarIndicator.GetComponent<Image>().color);
        bar.SetCurrent(30);
        Assert.Equal(0.3f, bar.BarIndicator.transform.localScale.x);
        bar.SetCurrent(-5);
        Assert.Equal(0f, bar.BarIndicator.transform.localScale.x);
        bar.SetCurrent(150);
        Assert.Equal(100, bar.pcur);
        bar.SetMax(0);
        bar.SetMax(200);
        Host.Frames(1);
        Assert.Equal(0.5f, bar.BarIndicator.transform.localScale.x);

        var health = Play.Find<HealthIndicator>("HealthIndicator");
        Assert.Equal(new[] { true, true, false }, health.ind.Select(i => i.activeSelf));
        Assert.Equal(new[] { false, false, true }, health.indb.Select(i => i.activeSelf));
        Vector3 toCamera = (GameObject.Find("Camera").transform.position - health.transform.position).normalized;
        Assert.True(Vector3.Distance(toCamera, health.transform.forward) < 0.001f);

        Assert.True(Play.Find<Image>("PausedHint").enabled);
        gm.screenPause.SetActive(true);
        Host.Frames(1);
        Assert.False(Play.Find<Image>("PausedHint").enabled);
        Assert.Equal(Vector3.zero, GameObject.Find("Pinned").transform.localPosition);

        PlayerTriggerCollider trigger = Play.Find<PlayerController>("GameManager").PTC;
        gm.PL.transform.position = new Vector3(0f, 0f, 5.6f);
        Host.Frames(1);
        Assert.Equal("builds", trigger.coltag);
        Assert.Equal("BuildingA", trigger.colobj.name);
        gm.PL.transform.position = Vector3.zero;
        Host.Frames(1);
        Assert.Null(trigger.colobj);
        Assert.Equal("null", trigger.coltag);
    }

    [Fact]
    public void WaterWavesWrapAndDisplacementFollowsTheComponent()
    {
        Play.Level(2);
        GameObject water = GameObject.Find("Water");
        Vector4 offset = water.GetComponent<Renderer>().sharedMaterial.GetVector("_WaveOffset");
        Assert.Equal(Mathf.Repeat(-3f * Time.time / 20f * 0.1f, 1f), offset.z, 4);
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        water.GetComponent<GerstnerDisplace>().enabled = false;
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        water.GetComponent<GerstnerDisplace>().enabled = true;
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        var disabled = new GameObject("Still");
        disabled.SetActive(false);
        disabled.AddComponent<Displace>().enabled = false;
        disabled.SetActive(true);
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));

        var mesh = new Mesh { vertices = new[] { Vector3.zero } };
        var container = new MeshContainer(mesh);
        container.vertices[0] = Vector3.one;
        Assert.Equal(Vector3.zero, mesh.vertices[0]);
        container.Update();
        Assert.Equal(Vector3.one, mesh.vertices[0]);
    }
}
