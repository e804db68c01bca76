// The scenes that Unity would load from scene files, built in code with the objects, names, tags and
// inspector values that the scripts look up. Sprites and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class Scenes
{
    public static void Register()
    {
        Host.Register("menu", Menu);
        Host.Register("game", Game);
    }

    /// <summary>
    /// The parent is set before localPosition, so position is read relative to the parent, or as a
    /// world position when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    static T UI<T>(string name, Transform parent) where T : Component =>
        Make(name, parent, Vector3.zero, typeof(RectTransform), typeof(T)).GetComponent<T>();

    /// <summary>
    /// The cast expects the object's transform to be the RectTransform it was created with;
    /// anything else throws InvalidCastException.
    /// </summary>
    static RectTransform Panel(string name, Transform parent) => (RectTransform)Make(name, parent, Vector3.zero, typeof(RectTransform)).transform;

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    static GameObject Box(string name, string tag, Vector3 position, Vector3 scale, params Type[] components)
    {
        // A BoxCollider goes first on every box; with its default size of 1, the scale given is
        // the box's size in the world, since no parent is set.
        GameObject g = Make(name, null, position, components.Prepend(typeof(BoxCollider)).ToArray());
        g.tag = tag;
        g.transform.localScale = scale;
        return g;
    }

    static void Menu()
    {
        Transform canvas = Panel("Canvas", null);
        MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        menu.MainMenu = Panel("MainMenu", canvas);
        menu.LevelMenu = Panel("LevelMenu", canvas);
        // The order fixes each sprite's index in the array, from "0 stars" at 0 to "locked" at 4.
        menu.star = Sprites("0 stars", "1 star", "2 stars", "3 stars", "locked");
        menu.blocked = new Sprite { name = "blocked" };
        // Ten buttons Level1 to Level10 under LevelMenu, each with an Image child for its star and
        // a Text child with its number; Program.Star finds them by those names.
        menu.lvlButton = Enumerable.Range(1, 10).Select(i =>
        {
            Image button = UI<Image>("Level" + i, menu.LevelMenu);
            UI<Image>("Image", button.transform);
            UI<Text>("Text", button.transform).text = i.ToString();
            return button.gameObject;
        }).ToArray();
        Text loading = UI<Text>("Loading", canvas);
        loading.text = "Loading...";
        loading.enabled = false;
        menu.textLoading = loading.gameObject;
        menu.playerInfo.LevelMax = 10;

        menuEvolve evolve = new GameObject("Evolve").AddComponent<menuEvolve>();
        evolve.XPText = UI<Text>("XP", menu.MainMenu);
        evolve.damageText = UI<Text>("DamagePrice", menu.MainMenu);
        evolve.speedText = UI<Text>("SpeedPrice", menu.MainMenu);
        evolve.timeText = UI<Text>("TimePrice", menu.MainMenu);
        evolve.damageIm = UI<Image>("DamageFill", menu.MainMenu);
        evolve.speedIm = UI<Image>("SpeedFill", menu.MainMenu);
        evolve.timeIm = UI<Image>("TimeFill", menu.MainMenu);
    }

    static void Game()
    {
        // GameManager and PlayerController share one object, which Program finds under the name
        // GameManager for both.
        var managerObject = new GameObject("GameManager", typeof(GameManager), typeof(PlayerController));
        var gm = managerObject.GetComponent<GameManager>();
        var pc = managerObject.GetComponent<PlayerController>();

        // One object with an AudioSource per sound, named as listed; Program reads soundBreak and
        // soundWin by these names.
        foreach (string sound in new[] { "soundWin", "soundAttack", "soundBreak", "soundHit", "2", "3", "4", "5", "6", "7", "soundKick", "soundBeat", "soundDog", "soundManScream" })
        {
            new GameObject(sound, typeof(AudioSource));
        }
        new GameObject("Cubecong");
        GameObject cam = Make("Camera", null, new Vector3(0f, 10f, -10f), typeof(CameraJolt), typeof(optimizeLOD), typeof(Optimizer));
        cam.tag = "MainCamera";
        pc.camJolt = cam.GetComponent<CameraJolt>();
        cam.GetComponent<optimizeLOD>().on = true;
        cam.GetComponent<optimizeLOD>().dist = 200f;
        cam.GetComponent<optimizeLOD>().step = 5;
        Optimizer optimizer = cam.GetComponent<Optimizer>();
        optimizer.on = true;
        // A squared distance: 200 squared is 40000, while Tower at x 500 is, from the camera at
        // (0, 10, -10), 500² + 10² + 10² = 250200 away squared, well beyond it.
        optimizer.sqrDist = 200f * 200f;
        optimizer.gtag = "Far";
        Box("Tower", "Far", new Vector3(500f, 0f, 0f), Vector3.one);
        LANRIDORHeyzap ads = new GameObject("Ads").AddComponent<LANRIDORHeyzap>();
        ads.test = ads.banner = ads.bannerIsBottom = true;

        // The cat, with its forward trigger and its attack cube.
        GameObject cat = Box("Player", "playercat", Vector3.zero, Vector3.one, typeof(Animation));
        pc.player = gm.PL = cat;
        pc.anim = cat.GetComponent<Animation>();
        pc.runSpeed = 9f;
        pc.turnSpeed = 1f;
        // The trigger sits 0.7 ahead of the cat's centre along its local z; with the cat's scale
        // of 1 its unit box spans 0.2 to 1.2 in front.
        GameObject forward = Make("trForward", cat.transform, new Vector3(0f, 0f, 0.7f), typeof(BoxCollider), typeof(PlayerTriggerCollider));
        forward.GetComponent<BoxCollider>().isTrigger = true;
        pc.trForward = forward.transform;
        pc.PTC = forward.GetComponent<PlayerTriggerCollider>();
        pc.PTC.pl = gm;
        // The attack cube starts inactive, so its trigger box can only touch anything while the
        // game switches it on; Program prints its state during and after a bite.
        pc.attackCube = Make("AttackCube", cat.transform, new Vector3(0f, 0f, 1f), typeof(BoxCollider));
        pc.attackCube.tag = "cube";
        pc.attackCube.GetComponent<BoxCollider>().isTrigger = true;
        pc.attackCube.SetActive(false);

        // The screens and the HUD.
        Transform canvas = Panel("Canvas", null);
        RectTransform hud = Panel("GameMenu", canvas);
        gm.screenGame = hud.gameObject;
        gm.screenPause = Panel("PauseMenu", canvas).gameObject;
        // Pause, win and lose screens start inactive; the HUD and the shadow start shown.
        gm.screenPause.SetActive(false);
        gm.screenWin = Panel("WinMenu", canvas).gameObject;
        UI<Image>("Star", gm.screenWin.transform);
        gm.screenWin.SetActive(false);
        gm.screenLose = Panel("LoseMenu", canvas).gameObject;
        gm.screenLose.SetActive(false);
        gm.shadow = Panel("Shadow", canvas).gameObject;
        gm.star = Sprites("0 stars", "1 star", "2 stars", "3 stars");
        gm.xptext = UI<Text>("XP", hud);
        gm.xpVis = gm.xptext.gameObject;
        gm.levelInfo.timerInfo = UI<Text>("Timer", hud);
        gm.timerVis = gm.levelInfo.timerInfo.gameObject;
        gm.hpBar = UI<Image>("HP", hud);
        gm.damageText = UI<Text>("DamagePrice", hud);
        gm.speedText = UI<Text>("SpeedPrice", hud);
        gm.timeText = UI<Text>("TimePrice", hud);
        gm.damageIm = UI<Image>("DamageFill", hud);
        gm.speedIm = UI<Image>("SpeedFill", hud);
        gm.timeIm = UI<Image>("TimeFill", hud);
        pc.counterXP = UI<Text>("CounterXP", hud);
        pc.lvlXpText = UI<Text>("LevelXP", hud);
        pc.textmission = UI<Text>("Mission", hud).gameObject;
        pc.runBut = UI<Button>("Run", hud);
        pc.hitBut = UI<Button>("Hit", hud);
        pc.joy = UI<GUITexture>("Joystick", hud).gameObject;
        UI<TutorSc>("TUTOR1", canvas);
        // PausedHint gets an Image besides its ShowHideImage, whose go points at the pause screen;
        // Program reads that Image's enabled flag while paused.
        UI<ShowHideImage>("PausedHint", canvas).gameObject.AddComponent<Image>();
        canvas.Find("PausedHint").GetComponent<ShowHideImage>().go = gm.screenPause;
        UI<CreateOnAwake>("Pinned", hud).transform.localPosition = new Vector3(5f, 5f, 0f);

        // The level: spawn points, the level box, the elements and the XP label.
        gm.playerInfo.LevelCurrent = 1;
        gm.playerInfo.LevelMax = 10;
        gm.levelInfo.levelTime = 60f;
        // Ten spawn points Spawn1 to Spawn10 in a row along -z: index i gives Spawn(i+1) at z -i,
        // so i = 3 is Spawn4 at (0, 0, -3).
        gm.levelInfo.levelSpawnPos = Enumerable.Range(0, 10).Select(i => Make("Spawn" + (i + 1), null, new Vector3(0f, 0f, -i)).transform).ToArray();
        gm.xpInfo = Make("XPInfo", null, new Vector3(0f, 5f, 0f));
        gm.levelInfo.levelBox = new GameObject("LevelBox");
        // A 30 by 10 by 30 trigger whose centre is at z 10, so it spans x -15 to 15, y -5 to 5 and
        // z -5 to 25: the centres of BuildingA, Bench, BuildingB and the car lie inside, the Crate
        // at x 300 does not.
        GameObject cube = Make("LevelCube", gm.levelInfo.levelBox.transform, new Vector3(0f, 0f, 10f), typeof(BoxCollider), typeof(levelCube));
        cube.transform.localScale = new Vector3(30f, 10f, 30f);
        cube.GetComponent<BoxCollider>().isTrigger = true;
        cube.GetComponent<levelCube>().GM = managerObject;
        // LevelBox starts inactive, and Host.Load only wakes active roots, so the cube's levelCube
        // gets no Awake until the box is switched on.
        gm.levelInfo.levelBox.SetActive(false);
        // The XP label is a prefab outside the scene, to be copied; every element gets the same
        // one.
        GameObject label = Host.Prefab("XpLabel", typeof(Ten));
        pc.ten = label;
        // BuildingA has 30 HP and, with its 4-unit box at z 8, spans z 6 to 10, the nearest
        // building ahead of the cat along +z.
        Element(Box("BuildingA", "builds", new Vector3(0f, 0f, 8f), new Vector3(4f, 4f, 4f), typeof(MeshRenderer), typeof(elementHp)), 30, pc, label);
        Element(Box("Bench", "Untagged", new Vector3(0f, 0f, 11f), Vector3.one, typeof(Rigidbody), typeof(elementHp)), 10, pc, label);
        Element(Box("BuildingB", "builds", new Vector3(0f, 0f, 15f), new Vector3(4f, 4f, 4f), typeof(MeshRenderer), typeof(elementHp)), 10, pc, label);
        // The car sits behind the cat, its 3-unit length spanning z -5.5 to -2.5, with 1000 HP,
        // far more than the other elements.
        Element(Box("car", "Untagged", new Vector3(0f, 0f, -4f), new Vector3(2f, 2f, 3f), typeof(Rigidbody), typeof(elementHp)), 1000, pc, label);
        Element(Box("Crate", "Untagged", new Vector3(300f, 0f, 0f), Vector3.one, typeof(Rigidbody), typeof(elementHp)), 10, pc, label);

        City(cat);
    }

    /// <summary>
    /// Each element needs an elementHp component, which GetComponent returns; it gets its HP, the
    /// PlayerController and the shared XP label.
    /// </summary>
    static void Element(GameObject g, int maxHp, PlayerController pc, GameObject label)
    {
        var e = g.GetComponent<elementHp>();
        e.maxHp = maxHp;
        e.pl = pc;
        e.xpInfo = label;
    }

    /// <summary>The city's life: people, walkers, cars, traffic, widgets and water.</summary>
    static void City(GameObject cat)
    {
        // Traffic: a light, and the nodes under PEOPLES that people walk along possibleNodes[0].
        GameObject light = Make("TrafficLight", null, new Vector3(-30f, 3f, -30f), typeof(Light), typeof(TrafficLight));
        Transform peoples = new GameObject("PEOPLES").transform;
        Vector3[] corners = { new Vector3(-30f, 0f, -30f), new Vector3(-20f, 0f, -30f), new Vector3(-20f, 0f, -20f), new Vector3(-30f, 0f, -20f) };
        GameObject[] nodes = corners.Select((c, i) => Make("Node" + i, peoples, c, typeof(MeshRenderer), typeof(Rigidbody), typeof(Waypoint))).ToArray();
        for (int i = 0; i < nodes.Length; i++)
        {
            nodes[i].tag = "Node";
            Waypoint w = nodes[i].GetComponent<Waypoint>();
            // Node1 gets six slots and the rest one; slot 0 always links to the next node round
            // the ring, so Node3 wraps to Node0 through (3 + 1) % 4 = 0. Slots 1 to 5 of Node1
            // start empty.
            w.possibleNodes = new GameObject[i == 1 ? 6 : 1];
            w.possibleNodes[0] = nodes[(i + 1) % nodes.Length];
            w.manual = i != 1;
        }
        nodes[0].GetComponent<Waypoint>().trafficNode = true;
        nodes[0].GetComponent<Waypoint>().trafficLight = light;
        nodes[1].GetComponent<Waypoint>().VertNode = true;
        nodes[2].GetComponent<Waypoint>().noCollisions = false;
        Transform bridge = new GameObject("Bridge").transform;
        // Upper and Lower stand 5 units straight above and below Node1 and carry the Node tag;
        // Program later prints Node1's slots 4 and 5.
        Make("Upper", bridge, new Vector3(-20f, 5f, -30f), typeof(BoxCollider)).tag = "Node";
        Make("Lower", bridge, new Vector3(-20f, -5f, -30f), typeof(BoxCollider)).tag = "Node";

        // Pedestrians: a copy of the man with a random model under its point, and a dog.
        GameObject man = Host.Prefab("Man", typeof(NavMeshAgent), typeof(ManAI));
        man.GetComponent<ManAI>().typeName = "citizen";
        man.GetComponent<NavMeshAgent>().speed = 2f;
        Make("point", man.transform, new Vector3(0f, 1f, 0f));
        PeopleController people = new GameObject("People").AddComponent<PeopleController>();
        people.peopleMan = man;
        people.peoples = new[] { "SimpleCitizens_Hippie_Black", "SimpleCitizens_Emo_White", "SimpleCitizens_Worker" }.Select(n => Host.Prefab(n, typeof(Animation))).ToArray();
        people.peoplesMax = 3;
        people.player = cat.transform;
        // The dog is placed in the scene itself, starting on Node0.
        GameObject dog = Make("Dog", null, new Vector3(5f, 0f, -5f), typeof(NavMeshAgent), typeof(Animation), typeof(ManAI));
        dog.GetComponent<NavMeshAgent>().speed = 2f;
        dog.GetComponent<ManAI>().typeName = "dog";
        dog.GetComponent<ManAI>().anim = dog.GetComponent<Animation>();
        dog.GetComponent<ManAI>().curNode = nodes[0];

        // A walker on a ring of WP markers.
        GameObject[] wps = Enumerable.Range(0, 3).Select(i => Make("WP" + i, null, new Vector3(30f + 10f * (i % 2), 0f, -30f + 10f * (i / 2)), typeof(MeshRenderer), typeof(WP))).ToArray();
        for (int i = 0; i < wps.Length; i++)
        {
            wps[i].tag = "WP";
            wps[i].GetComponent<WP>().next_wps = new[] { wps[(i + 1) % wps.Length].transform };
        }
        Make("Walker", null, new Vector3(30f, 0f, -35f), typeof(AI)).GetComponent<AI>().speed = 2f;

        // Cars: one driven to its stop, one moved by a trigger the cat runs through.
        Make("Taxi", null, new Vector3(20f, 0f, 20f), typeof(NavMeshAgent), typeof(carAI)).GetComponent<carAI>().target = Make("TaxiStop", null, new Vector3(40f, 0f, 20f)).transform;
        // A 3 by 3 by 1 trigger centred at z 2.5, so it spans z 2 to 3 in the cat's path toward
        // BuildingA.
        CarTrigger carTrigger = Box("CarTrigger", "Untagged", new Vector3(0f, 0f, 2.5f), new Vector3(3f, 3f, 1f), typeof(CarTrigger)).GetComponent<CarTrigger>();
        carTrigger.GetComponent<BoxCollider>().isTrigger = true;
        carTrigger.car = Make("Van", null, new Vector3(-10f, 0f, 5f));
        carTrigger.carm = new[] { Make("VanBody", carTrigger.car.transform, Vector3.zero, typeof(MeshRenderer)) };

        // Widgets and water.
        Bar bar = Make("HpBar3D", null, new Vector3(0f, 3f, 0f), typeof(Bar)).GetComponent<Bar>();
        bar.BarIndicator = UI<Image>("Indicator", bar.transform).gameObject;
        bar.BarBack = UI<Image>("Back", bar.transform).gameObject;
        bar.barColor = Color.red;
        bar.pmax = bar.pcur = 100;
        HealthIndicator health = Make("HealthIndicator", null, new Vector3(5f, 3f, 5f), typeof(HealthIndicator)).GetComponent<HealthIndicator>();
        // Three On and three Off children under the indicator; Program counts how many On objects
        // are active.
        health.ind = Enumerable.Range(0, 3).Select(i => Make("On" + i, health.transform, Vector3.zero)).ToArray();
        health.indb = Enumerable.Range(0, 3).Select(i => Make("Off" + i, health.transform, Vector3.zero)).ToArray();
        health.proc = 2f;
        GameObject water = Make("Water", null, new Vector3(0f, -1f, 60f), typeof(MeshRenderer), typeof(WaterBasic), typeof(GerstnerDisplace));
        // Assigned as sharedMaterial, so the renderer does not own it yet; Renderer copies it on
        // the first read of material.
        Material sea = water.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Sea" };
        // The material carries WaveSpeed and _WaveScale only; _WaveOffset, which Program prints,
        // is not set here.
        sea.SetVector("WaveSpeed", new Vector4(7f, 5f, -3f, 1f));
        sea.SetFloat("_WaveScale", 0.1f);
    }
}
