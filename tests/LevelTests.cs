/*
 * Plays the game scene through Play and Host and checks the rules a level keeps: upgrades read at
 * load, joystick movement, bites and bumps that break elements into XP, car damage, the countdown
 * and its star thresholds, and the ways out of a level. Each test starts a level, moves simulated
 * time with Host.Seconds or Host.Frames, and only then asserts, so every check reads state after
 * the scene has updated. The Cat and Result helpers are shared by many tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// This is expression-bodied, so each read looks up the PlayerController again and still works
    /// after a test reloads the scene.
    /// </summary>
    static PlayerController Cat => Play.Find<PlayerController>("GameManager");

    [Fact]
    public void LevelStartAppliesUpgradesSpawnClockAndMission()
    {
        // Clearing first keeps saved XP, upgrades and progress from earlier tests out of the
        // values checked here.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("damageAmount", 0.2f);
        PlayerPrefs.SetFloat("timeAmount", 0.5f);
        PlayerPrefs.SetFloat("speedAmount", 1f);
        // Level 3's mission is 100 + 150 × 2 = 400 xp, which the Mission text shows.
        PlayerPrefs.SetInt("LevelCurrent", 3);
        Play.Load("game");
        GameManager gm = Play.Find<GameManager>("GameManager");
        Assert.Equal(15f, gm.playerInfo.PDAMAGE);
        Assert.Equal(50, gm.playerInfo.maxHp);
        Assert.Equal(5f, gm.playerInfo.speedCd);
        Assert.Equal(new Vector3(0f, 0f, -2f), gm.PL.transform.position);
        Assert.True(gm.levelInfo.levelBox.activeSelf);
        Assert.Equal(60f, gm.seconds);
        Assert.Equal(GameManager.GameState.Play, gm.gameState);
        Assert.Equal("Collect 400 xp", Play.Find<Text>("Mission").text);
        Assert.Null(GameObject.Find("TUTOR1"));

        // Level 1 opens paused with timeScale 0 and shows TUTOR1, which is still there after five
        // seconds of that pause.
        gm = Play.Level(1);
        Assert.Equal(GameManager.GameState.Pause, gm.gameState);
        Assert.Equal(0f, Time.timeScale);
        Host.Seconds(5f);
        Transform tutor = GameObject.Find("TUTOR1").transform;
        // Once play resumes, the tutorial rises to a positive local y within four seconds and is
        // gone by 5.1 seconds.
        gm.ChangeState("Play");
        Host.Seconds(4f);
        Assert.True(tutor.localPosition.y > 0f);
        Host.Seconds(1.1f);
        Assert.Null(GameObject.Find("TUTOR1"));
    }

    [Fact]
    public void LevelCubeCountsTheElementsItCoversAndTheOthersAreHidden()
    {
        Play.Level(2, 0);
        // optimizeLOD is switched off before the first frame, so anything that vanishes afterwards
        // is down to the level cube.
        Play.Find<optimizeLOD>("Camera").on = false;
        Host.Frames(1);
        Assert.True(GameObject.Find("Crate").activeSelf);
        Host.Seconds(0.25f);
        // The Crate survives the first frame but is gone within a quarter second, so the hiding
        // comes after start; the buildings and the car stay.
        Assert.Equal(30 + 10 + 10 + 1000, Cat.levelXpNeed);
        Assert.Null(GameObject.Find("Crate"));
        Assert.NotNull(GameObject.Find("BuildingA"));
        Assert.NotNull(GameObject.Find("car"));
    }

    [Fact]
    public void JoystickMovesAndTurnsTheCatWithItsAnimations()
    {
        GameManager gm = Play.Level(2);
        PlayerController pc = Cat;
        gm.SetJoy(new Vector2(0f, 1f));
        Host.Frames(10);
        // Ten forward frames reach 2.6 and ten backward frames return to -1, which is where the
        // bite test holds PL. Both runs therefore cover 3.6 units, the walking playerSpeed checked
        // in the sprint test.
        Assert.Equal(2.6f, gm.PL.transform.position.z, 3);
        Assert.True(pc.anim.IsPlaying("walk"));
        Assert.Equal(0.1f, pc.joy.GetComponent<GUITexture>().color.a);
        gm.SetJoy(new Vector2(0f, -1f));
        Host.Frames(10);
        Assert.Equal(-1f, gm.PL.transform.position.z, 3);
        // Walking backwards reuses walk at speed -1, so the clip plays in reverse.
        Assert.Equal(-1f, pc.anim["walk"].speed);
        gm.SetJoy(new Vector2(1f, 0f));
        Host.Frames(5);
        // Five frames of sideways input give 40 degrees, an even 8 per frame.
        Assert.Equal(40f, gm.PL.transform.rotation.eulerAngles.y, 2);
        Assert.Equal(5, pc.animstate);
        gm.SetJoy(Vector2.zero);
        Host.Frames(1);
        Assert.True(pc.anim.IsPlaying("idle"));
        Assert.Equal(0f, pc.joy.GetComponent<GUITexture>().color.a);
    }

    [Fact]
    public void SprintDoublesTheSpeedForFiveSecondsAndTheButtonWaitsItsCooldown()
    {
        GameManager gm = Play.Level(2);
        PlayerController pc = Cat;
        gm.SetJoy(new Vector2(0f, 1f));
        // Two frames after speedButtonCd, playerSpeed is 7.2, twice the walking 3.6, and run
        // plays.
        pc.speedButtonCd();
        Host.Frames(2);
        Assert.Equal(7.2f, pc.playerSpeed, 3);
        Assert.True(pc.anim.IsPlaying("run"));
        // By 6.5 seconds the five-second sprint has ended but the cooldown still keeps the button
        // disabled; it is usable again by 10.1 seconds.
        Host.Seconds(6.5f);
        Assert.Equal(3.6f, pc.playerSpeed, 3);
        Assert.False(pc.runBut.interactable);
        Host.Seconds(3.6f);
        Assert.True(pc.runBut.interactable);
    }

    [Fact]
    public void BiteTurnsTheAttackCubeOnAndStopsTheCatUntilItsCooldownEnds()
    {
        GameManager gm = Play.Level(2);
        PlayerController pc = Cat;
        pc.PlayerAttack();
        pc.attackButtonCd();
        gm.SetJoy(new Vector2(1f, 1f));
        Host.Frames(5);
        Assert.True(pc.attackCube.activeSelf);
        Assert.False(pc.hitBut.interactable);
        Assert.True(pc.anim.IsPlaying("bite"));
        Assert.True(Play.Find<AudioSource>("soundAttack").isPlaying);
        // Five frames of diagonal input leave PL where it was because the bite holds movement; one
        // second later the cube, the button and movement are all back.
        Assert.Equal(new Vector3(0f, 0f, -1f), gm.PL.transform.position);
        Host.Seconds(1f);
        Assert.False(pc.attackCube.activeSelf);
        Assert.True(pc.hitBut.interactable);
        Assert.True(gm.PL.transform.position.z > -1f);
    }

    [Fact]
    public void BuildingsTakeTheDamageThenBreakIntoXpAndSink()
    {
        GameManager gm = Play.Level(2);
        PlayerController pc = Cat;
        var a = Play.Find<elementHp>("BuildingA");
        // Each Bump drives PL into BuildingA at z = 6; the first leaves 25 hp and plays soundHit,
        // and after four more, one frame with PL placed there shows the break.
        Play.Bump(gm.PL, new Vector3(0f, 0f, 6f));
        Assert.Equal(25f, a.currentHp);
        Assert.True(Play.Find<AudioSource>("soundHit").isPlaying);
        for (int i = 0; i < 4; i++)
        {
            Play.Bump(gm.PL, new Vector3(0f, 0f, 6f));
        }
        gm.PL.transform.position = new Vector3(0f, 0f, 6f);
        Host.Frames(1);
        Assert.Equal(0.5f, pc.camJolt.timer);
        Assert.True(Play.Find<AudioSource>("soundBreak").isPlaying);
        Assert.False(a.GetComponent<BoxCollider>().enabled);
        Assert.NotNull(GameObject.Find("XpLabel(Clone)"));
        // XP is credited one frame after the break, not in the same frame, and by then the
        // building has started to sink below y = 0.
        Host.Frames(1);
        Assert.Equal(30, gm.playerInfo.XP);
        Assert.Equal(30, pc.levelXpCurrent);
        Assert.True(a.transform.position.y < 0f);
        // After eleven seconds the sunk building and its label are destroyed, and the jolt has
        // returned the camera to its rest offset (0, 10, -10).
        Host.Seconds(11f);
        Assert.Null(GameObject.Find("BuildingA"));
        Assert.Null(GameObject.Find("XpLabel(Clone)"));
        Assert.Equal(new Vector3(0f, 10f, -10f), pc.camJolt.transform.localPosition);

        var b = Play.Find<elementHp>("BuildingB");
        gm.PL.transform.position = new Vector3(0f, 0f, 12f);
        // A single bite from z = 12 takes BuildingB straight to 0 hp within two frames.
        pc.PlayerAttack();
        Host.Frames(2);
        Assert.Equal(0f, b.currentHp);
        // While the level is paused the jolt from BuildingB leaves the camera still, however many
        // frames pass.
        gm.ChangeState("Pause");
        Vector3 held = pc.camJolt.transform.localPosition;
        Host.Frames(50);
        Assert.Equal(held, pc.camJolt.transform.localPosition);
        gm.ChangeState("Play");

        Play.Bump(gm.PL, new Vector3(0f, 0f, 11f));
        Play.Bump(gm.PL, new Vector3(0f, 0f, 11f));
        Assert.NotEqual(Vector3.zero, Play.Find<Rigidbody>("Bench").force);
        Assert.Equal(30 + 10 + 10, gm.playerInfo.XP);
    }

    [Fact]
    public void EachCarHitTakesFiveHpAndNoHpLosesTheLevel()
    {
        GameManager gm = Play.Level(2);
        // A Bump at z = -4 hits a car: hp falls from 25 to 20, and the bar reads 20 / 25 = 0.8.
        Play.Bump(gm.PL, new Vector3(0f, 0f, -4f));
        Assert.Equal(20f, gm.playerInfo.currentHp);
        Assert.Equal(0.8f, gm.hpBar.fillAmount);
        // Four more hits, five in all, take 25 hp to 0 and end the level in a loss.
        for (int i = 0; i < 4; i++)
        {
            Play.Bump(gm.PL, new Vector3(0f, 0f, -4f));
        }
        Assert.Equal(GameManager.GameState.Lose, gm.gameState);
        Assert.True(gm.screenLose.activeSelf);
    }

    /// <summary>The stars at the end of a level with that XP, or -1 for a loss.</summary>
    static int Result(int level, int xp)
    {
        // Forces an immediate end: the level is set playing, its XP is written directly and its
        // clock is set to 0, so one frame runs the end-of-level check.
        GameManager gm = Play.Level(level);
        gm.ChangeState("Play");
        Cat.levelXpCurrent = xp;
        gm.seconds = 0f;
        Host.Frames(1);
        return gm.gameState == GameManager.GameState.Lose ? -1 : gm.playerInfo.Star;
    }

    [Fact]
    public void StarThresholdsOfEveryLevelAtTheirEdges()
    {
        for (int level = 1; level <= 10; level++)
        {
            int mission = 100 + 150 * (level - 1);
            // Each pair straddles an edge: below 10 × level loses, 10 × level earns 1 star, half
            // the mission earns 2 and the full mission earns 3. For level 2, whose mission is 250,
            // the values are 19, 20, 124, 125, 249 and 250.
            int[] xp = { 10 * level - 1, 10 * level, mission / 2 - 1, mission / 2, mission - 1, mission };
            Assert.Equal(new[] { -1, 1, 1, 2, 2, 3 }, xp.Select(x => Result(level, x)).ToArray());
        }
    }

    [Fact]
    public void TheClockRunsOutIntoALossOrAWinWhoseStarsAreKeptWhenBetter()
    {
        GameManager gm = Play.Level(2);
        // The clock counts down whole seconds, so after 2.1 seconds it reads 58.
        Host.Seconds(2.1f);
        Assert.Equal(58f, gm.seconds);

        // For level 1, 9 xp is one short of 10 × 1, so the level is lost and soundWin stays muted.
        Result(1, 9);
        gm = Play.Find<GameManager>("GameManager");
        Assert.True(gm.screenLose.activeSelf);
        Assert.True(Play.Find<AudioSource>("soundWin").mute);

        // 50 xp is exactly half of level 1's mission of 100, so the win earns 2 stars, saved under
        // lvl1, and LevelEnded becomes 1.
        Result(1, 50);
        gm = Play.Find<GameManager>("GameManager");
        Assert.Equal(GameManager.GameState.Win, gm.gameState);
        Assert.True(Play.Find<AudioSource>("soundWin").isPlaying);
        Assert.False(gm.screenGame.activeSelf);
        Assert.Equal("2 stars", gm.screenWin.transform.Find("Star").GetComponent<Image>().sprite.name);
        Assert.Equal(2, PlayerPrefs.GetInt("lvl1"));
        Assert.Equal(1, gm.playerInfo.LevelEnded);

        // With 3 stars already saved, a replay that ends on 10 xp earns 1 star, but lvl1 keeps the
        // better 3.
        PlayerPrefs.SetInt("lvl1", 3);
        Cat.levelXpCurrent = 10;
        gm.ChangeState("Play");
        Host.Frames(1);
        Assert.Equal(1, gm.playerInfo.Star);
        Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
    }

    [Fact]
    public void PauseFreezesTimeAndPlayResumesIt()
    {
        GameManager gm = Play.Level(2);
        gm.ChangeState("Pause");
        Host.Seconds(2f);
        Assert.Equal(60f, gm.seconds);
        Assert.True(gm.shadow.activeSelf);
        gm.ChangeState("Play");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gm.shadow.activeSelf);
        // At play speed 2, 1.05 seconds become 2.1 seconds of game time, so the clock drops by 2
        // to 58.
        gm.SetPlaySpeed(2f);
        Host.Seconds(1.05f);
        Assert.Equal(58f, gm.seconds);
    }

    [Fact]
    public void AfterALevelEachWayOutSavesAndLoadsItsScene()
    {
        GameManager gm = Play.Level(3);
        // xpPlus brings XP to 10000, and LevelRestart saves it before reloading the game scene.
        gm.xpPlus();
        gm.LevelRestart();
        Assert.Equal(10000, PlayerPrefs.GetInt("XP"));
        Assert.Equal("game", Application.loadedLevelName);
        Host.Frames(1);
        // LevelNext goes from level 3 to 4, whose mission is 100 + 150 × 3 = 550.
        Play.Find<GameManager>("GameManager").LevelNext();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelCurrent"));
        Host.Frames(1);
        Assert.Equal("Collect 550 xp", Play.Find<Text>("Mission").text);

        gm = Play.Level(10);
        // Level 10 is the last, so LevelNext leaves LevelCurrent at 10.
        gm.LevelNext();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent"));

        Play.Find<GameManager>("GameManager").LoadMenu();
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(Vector2.zero, Play.Find<MenuManager>("MenuManager").MainMenu.anchoredPosition);
        // LoadMenulLevel brings the level list into view after a frame; the menu tests reach the
        // same view through param_level.
        Play.Level(1).LoadMenulLevel();
        Host.Frames(1);
        Assert.Equal(Vector2.zero, Play.Find<MenuManager>("MenuManager").LevelMenu.anchoredPosition);
    }

    [Fact]
    public void LevelUpgradesSpendXpAtTheirPricesUpToTheCap()
    {
        GameManager gm = Play.Level(2);
        gm.xpPlus();
        Host.Frames(1);
        Assert.Equal(new[] { "500", "400", "600" }, new[] { gm.damageText.text, gm.speedText.text, gm.timeText.text });
        gm.BuyDamage();
        gm.BuySpeed();
        // The three purchases spend 500 + 400 + 600 = 1500 of the 10000, leaving 8500. Each next
        // price is 1.5 times the last (750, 600, 900), and each bar gains 0.1.
        gm.BuyTime();
        Assert.Equal("8500", gm.xptext.text);
        Host.Frames(1);
        Assert.Equal(new[] { "750", "600", "900" }, new[] { gm.damageText.text, gm.speedText.text, gm.timeText.text });
        Assert.Equal(0.1f, gm.damageIm.fillAmount);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("speedAmount"));

        gm = Play.Level(2);
        PlayerPrefs.SetFloat("damageAmount", 1f);
        // LoadPlayerData rereads the damageAmount of 1 written after load; that is the cap, so
        // BuyDamage leaves XP at 10000.
        gm.LoadPlayerData();
        gm.xpPlus();
        Host.Frames(1);
        gm.BuyDamage();
        Assert.Equal(10000, gm.playerInfo.XP);
        gm.timeMinus();
        Assert.Equal(50f, gm.seconds);
    }

    [Fact]
    public void AdsStartWithBannerAndShowAnInterstitialEveryFiftySecondsOfPlay()
    {
        // Output captures what the ad calls print; a level start issues the start, test suite,
        // banner and one interstitial.
        string start = Play.Output(() => Play.Level(2));
        Assert.Contains("HeyzapAds.start(YOUR_HEYZAP_PUBLISHER_ID, 0)", start);
        Assert.Contains("HeyzapAds.showMediationTestSuite()", start);
        Assert.Contains("HZBannerAd.show(bottom)", start);
        Assert.Contains("HZInterstitialAd.show(default)", start);
        // The next interstitial waits for 50 seconds of play: there is none by 49.9 seconds, one
        // by 50.1, and none during a minute of pause.
        Assert.DoesNotContain("HZInterstitialAd", Play.Output(() => Host.Seconds(49.9f)));
        Assert.Contains("HZInterstitialAd.show(default)", Play.Output(() => Host.Seconds(0.2f)));
        Play.Find<GameManager>("GameManager").ChangeState("Pause");
        Assert.DoesNotContain("HZInterstitialAd", Play.Output(() => Host.Seconds(60f)));
    }

    [Fact]
    public void SoundsPlayAndStopByName()
    {
        Play.Level(2);
        Cat.SoundPlay("soundKick");
        Assert.True(Play.Find<AudioSource>("soundKick").isPlaying);
        Cat.SoundStop("soundKick");
        Assert.False(Play.Find<AudioSource>("soundKick").isPlaying);
    }
}
