// Plays one session in Unity's place: loads "menu", calls what the UI's buttons, joystick and keys would
// call, runs frames in between and prints the log and, at the end, the texts the player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameManager gm;
    static PlayerController pc;

    /// <summary>
    /// Returns the component T on the object with that name; GameManager and PlayerController are
    /// both reached through "GameManager", because Scenes.Game puts the two on one object.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Say(string line) => Console.WriteLine("== " + line);

    /// <summary>Holds the joystick for some seconds, then lets it go.</summary>
    static void Joy(float x, float y, float seconds)
    {
        // Host.Seconds turns the time into whole frames of 0.02 s, so 0.4 s holds the stick for 20
        // frames and 0.66 s for 33; the stick is zeroed afterwards so the next call starts from
        // rest.
        gm.SetJoy(new Vector2(x, y));
        Host.Seconds(seconds);
        gm.SetJoy(Vector2.zero);
    }

    static void Game()
    {
        // Host.Load sends only Awake and OnEnable, so this frame gives the level's behaviours
        // their Start before anything is read; gm and pc are then looked up afresh each time,
        // because a Host.Load destroys every object of the scene before it.
        Host.Frames(1);
        gm = Find<GameManager>("GameManager");
        pc = Find<PlayerController>("GameManager");
        Say($"level {gm.playerInfo.LevelCurrent}: {gm.gameState}, \"{pc.textmission.GetComponent<Text>().text}\", {gm.seconds} s, "
            + $"damage {gm.playerInfo.PDAMAGE}, HP {gm.playerInfo.maxHp}, sprint cooldown {gm.playerInfo.speedCd} s, cat at {gm.PL.transform.position}, "
            + $"tutorial shown: {GameObject.Find("TUTOR1") != null}");
    }

    public static void Main()
    {
        // The scene builders must be registered before the first Host.Load, which looks the name
        // up in its table and fails on an unknown one.
        Scenes.Register();
        Host.Load("menu");
        Host.Frames(1);
        var menu = Find<MenuManager>("MenuManager");
        Say("menu: level list " + Stars());
        menu.OpenGameURL("https://example.com/cat");
        menu.LoadLevel(5);
        Say("level 5 is locked: still in " + Application.loadedLevelName);
        menu.SetGameMode(0);
        menu.LoadLevel(1);
        Game();

        gm.ChangeState("Play");
        Host.Seconds(0.5f);
        Say($"resumed: {gm.gameState}, level XP needed {pc.levelXpNeed}, the crate outside the level cube shown: {GameObject.Find("Crate") != null}");
        // Six round trips of 20 frames forward and 20 back toward BuildingA, whose 4-unit box at z
        // 8 spans z 6 to 10; Host sends an enter message only when a pair of boxes starts to
        // overlap, so a repeated hit needs the boxes to have parted in between.
        for (int i = 0; i < 6; i++)
        {
            Joy(0f, 1f, 0.4f);
            Joy(0f, -1f, 0.4f);
        }
        Say($"six runs into BuildingA: XP {gm.playerInfo.XP}, level XP {pc.levelXpCurrent}, camera jolt {pc.camJolt.timer:F2}, sound break playing {Find<AudioSource>("soundBreak").isPlaying}, "
            + $"tutorial gone {GameObject.Find("TUTOR1") == null}");
        Joy(0f, 1f, 0.6f);
        Joy(0f, -1f, 0.6f);
        Joy(0f, 1f, 0.6f);
        Joy(0f, -1f, 0.6f);
        // Rigidbody here only sums what AddForce added, so a non-zero force shows the bench was
        // pushed even though it never moves.
        Say($"the bench is thrown: force {GameObject.Find("Bench").GetComponent<Rigidbody>().force}, XP {gm.playerInfo.XP}");
        Joy(0f, 1f, 0.66f);
        pc.PlayerAttack();
        pc.attackButtonCd();
        Host.Frames(2);
        Say($"bite: attack cube on {pc.attackCube.activeSelf}, hit button {pc.hitBut.interactable}, bite playing {pc.anim.IsPlaying("bite")}");
        Host.Seconds(1f);
        Say($"after the bite: attack cube on {pc.attackCube.activeSelf}, hit button {pc.hitBut.interactable}, level XP {pc.levelXpCurrent}");
        Joy(1f, 0f, 0.1f);
        Say($"turning: cat facing {gm.PL.transform.rotation.eulerAngles.y:F0} degrees");
        Joy(-1f, 0f, 0.1f);
        pc.speedButtonCd();
        // The stick is left held backwards here, with no release, so the two frames read the
        // sprint while moving.
        gm.SetJoy(new Vector2(0f, -1f));
        Host.Frames(2);
        Say($"sprint: speed {pc.playerSpeed:F2} a frame, run button {pc.runBut.interactable}, joystick alpha {pc.joy.GetComponent<GUITexture>().color.a}");
        Joy(0f, -1f, 0.5f);
        Joy(0f, 0f, 0.1f);
        Say($"idle playing {pc.anim.IsPlaying("idle")}, joystick alpha {pc.joy.GetComponent<GUITexture>().color.a}");
        Joy(0f, -1f, 0.2f);
        Say($"the car hit the cat: HP {gm.playerInfo.currentHp}/{gm.playerInfo.maxHp}, bar {gm.hpBar.fillAmount}");
        City();
        gm.ChangeState("Pause");
        Host.Seconds(1f);
        Say($"paused: {gm.gameState}, pause hint shown {Find<Image>("PausedHint").enabled}, clock {gm.seconds}");
        gm.ChangeState("Play");
        // Host.Seconds counts unscaled frames, so these 10 seconds are always 500 frames; a larger
        // Time.timeScale only makes each frame's deltaTime longer, 0.02 times the scale.
        gm.SetPlaySpeed(2f);
        pc.SoundPlay("soundKick");
        pc.SoundStop("soundKick");
        Host.Seconds(10f);
        gm.SetPlaySpeed(1f);
        Host.Seconds(31f);
        Say($"time is up: {gm.gameState}, clock {gm.seconds}, level XP {pc.levelXpCurrent}, win screen {gm.screenWin.activeSelf}, BuildingA gone {GameObject.Find("BuildingA") == null}, "
            + $"star {gm.screenWin.transform.Find("Star").GetComponent<Image>().sprite.name}");

        gm.xpPlus();
        Host.Frames(1);
        gm.BuyDamage();
        Host.Frames(1);
        Say($"bought damage: XP {gm.xptext.text}, next prices {gm.damageText.text} {gm.speedText.text} {gm.timeText.text}, fill {gm.damageIm.fillAmount}");
        gm.OpenGameURL("https://example.com/cat");
        gm.LevelNext();
        Game();
        gm.timeMinus();
        Host.Seconds(51f);
        Say($"level 2 ends: {gm.gameState}, lose screen {gm.screenLose.activeSelf}, win sound muted {Find<AudioSource>("soundWin").mute}");
        gm.LoadMenulLevel();
        Host.Frames(2);
        // Menu and Evolve are looked up again: any Host.Load destroys every object of the earlier
        // scene, so the old menu reference points at a destroyed component.
        menu = Find<MenuManager>("MenuManager");
        var evolve = Find<menuEvolve>("Evolve");
        Say($"back in the {Application.loadedLevelName}: level list at {menu.LevelMenu.anchoredPosition}, main menu at {menu.MainMenu.anchoredPosition} {Stars()}");
        evolve.BuySpeed();
        evolve.BuyTime();
        Host.Frames(2);
        Say($"menu upgrades: XP {evolve.XPText.text}, prices {evolve.damageText.text} {evolve.speedText.text} {evolve.timeText.text}, "
            + $"fills {evolve.damageIm.fillAmount:F1} {evolve.speedIm.fillAmount:F1} {evolve.timeIm.fillAmount:F1}");
        menu.SetGameMode(1);
        menu.LoadSurvival();
        Game();
        gm.LoadMenu();
        Host.Frames(1);
        // The key holds for one frame only, since Host.Frames clears it at the end of each frame,
        // so this single frame is the one in which Q is seen.
        Host.Press(KeyCode.Q);
        Host.Frames(1);
        Say($"Q erased the progress: XP saved {PlayerPrefs.HasKey("XP")}, stars saved {PlayerPrefs.HasKey("lvl1")}");
    }

    /// <summary>Prints the city at work, some seconds into level 1.</summary>
    static void City()
    {
        // FindObjectsOfType lists every live ManAI, the dog built in the scene as well as any
        // copies of the Man prefab made since.
        var men = UnityEngine.Object.FindObjectsOfType(typeof(ManAI)).Cast<ManAI>().ToList();
        Say("people: " + string.Join(", ", men.Select(m => $"{m.name} {m.typeName} state {m.state} at {m.transform.position}")));
        var walker = Find<AI>("Walker");
        Say($"walker at {walker.transform.position} heading for {walker.curNode.name}; taxi at {GameObject.Find("Taxi").transform.position}; "
            + $"van at {GameObject.Find("Van").transform.position}, body shown {Find<MeshRenderer>("VanBody").enabled}");
        Waypoint node1 = Find<Waypoint>("Node1");
        Say($"traffic light red {Find<TrafficLight>("TrafficLight").redLight}, crossing red {Find<Waypoint>("Node0").redLight}, "
            + $"Node1 above and below: {node1.possibleNodes[4].name} {node1.possibleNodes[5].name}, Node2 collides {Find<Rigidbody>("Node2").detectCollisions}");
        Say($"BuildingA sinking at y {GameObject.Find("BuildingA").transform.position.y:F0}, far tower shown {GameObject.Find("Tower") != null}, cat's forward trigger last touched {pc.PTC.coltag}");
        var bar = Find<Bar>("HpBar3D");
        bar.SetCurrent(30);
        var health = Find<HealthIndicator>("HealthIndicator");
        Say($"bar {bar.BarIndicator.transform.localScale.x} in {bar.BarIndicator.GetComponent<Image>().color}; health segments lit {health.ind.Count(i => i.activeSelf)} of 3; "
            + $"pinned at {GameObject.Find("Pinned").transform.localPosition}");
        Say($"water offset {Find<Renderer>("Water").sharedMaterial.GetVector("_WaveOffset")}, displacement on {Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON")}");
        // Mesh hands out copies of its arrays, so changing container.vertices cannot reach the
        // mesh by itself; the print after Update shows whether Update wrote vertex 1 back.
        var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one }, normals = new[] { Vector3.up, Vector3.up } };
        var container = new UnityStandardAssets.Water.MeshContainer(mesh);
        container.vertices[1] = new Vector3(2f, 2f, 2f);
        container.Update();
        Say($"mesh vertex written back: {mesh.vertices[1]}");
    }

    /// <summary>The name of the star sprite on a level's button in the menu.</summary>
    public static string Star(int level) => GameObject.Find("Level" + level).transform.Find("Image").GetComponent<Image>().sprite.name;

    /// <summary>
    /// Joins the sprite names of the ten level buttons; for two levels s would be " 1:a 2:b" and
    /// Trim makes the result "[1:a 2:b]".
    /// </summary>
    static string Stars()
    {
        string s = "";
        for (int i = 1; i <= 10; i++)
        {
            s += " " + i + ":" + Star(i);
        }
        return "[" + s.Trim() + "]";
    }
}
