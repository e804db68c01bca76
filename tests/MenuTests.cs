/*
 * Loads the menu scene with chosen PlayerPrefs and checks what it shows and allows: stars and
 * locks in the level list, which panel starts in view, level choice gated by LevelEnded, survival,
 * and upgrade purchases. Menu clears the prefs and saves LevelEnded before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static MenuManager Menu(int levelEnded)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelEnded", levelEnded);
        Play.Load("menu");
        return Play.Find<MenuManager>("MenuManager");
    }

    [Fact]
    public void LevelListShowsSavedStarsTheNextLevelAndLockedOnes()
    {
        PlayerPrefs.DeleteAll();
        // With LevelEnded 2, levels 1 and 2 show their saved stars, level 3 is open with 0 stars,
        // and level 4 is locked with its number text hidden.
        PlayerPrefs.SetInt("LevelEnded", 2);
        PlayerPrefs.SetInt("lvl1", 3);
        PlayerPrefs.SetInt("lvl2", 1);
        Play.Load("menu");
        Assert.Equal(new[] { "3 stars", "1 star", "0 stars", "locked" }, new[] { Program.Star(1), Program.Star(2), Program.Star(3), Program.Star(4) });
        Assert.Equal("blocked", Play.Find<Image>("Level4").sprite.name);
        Assert.False(GameObject.Find("Level4").transform.Find("Text").GetComponent<Text>().enabled);
        Assert.True(GameObject.Find("Level3").transform.Find("Text").GetComponent<Text>().enabled);
        var menu = Play.Find<MenuManager>("MenuManager");
        Assert.Equal(Vector2.zero, menu.MainMenu.anchoredPosition);
        Assert.NotEqual(Vector2.zero, menu.LevelMenu.anchoredPosition);

        // param_level 1 opens the menu on the level list instead of the main menu, and loading
        // resets it to 0.
        PlayerPrefs.SetInt("param_level", 1);
        Play.Load("menu");
        menu = Play.Find<MenuManager>("MenuManager");
        Assert.Equal(Vector2.zero, menu.LevelMenu.anchoredPosition);
        Assert.NotEqual(Vector2.zero, menu.MainMenu.anchoredPosition);
        Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
    }

    [Fact]
    public void PanelsComeIntoViewAndGoOutOfIt()
    {
        MenuManager menu = Menu(0);
        menu.ShowPanel(menu.LevelMenu);
        Assert.Equal(Vector2.zero, menu.LevelMenu.anchoredPosition);
        // Panels come into view at anchoredPosition zero and move away from it when hidden.
        menu.HidePanel(menu.LevelMenu);
        Assert.NotEqual(Vector2.zero, menu.LevelMenu.anchoredPosition);
    }

    [Fact]
    public void ChoosingALevelLoadsTheGameOnlyWhenItIsUnlocked()
    {
        MenuManager menu = Menu(1);
        Text loading = menu.textLoading.GetComponent<Text>();
        // With LevelEnded 1 only levels up to 2 are open, so level 3 is refused with no save, no
        // scene change and no loading text.
        menu.LoadLevel(3);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("LevelCurrent"));
        Assert.False(loading.enabled);
        menu.LoadLevel(2);
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.True(loading.enabled);
    }

    [Fact]
    public void SurvivalPlaysLevelTenWithTheGameModeSaved()
    {
        MenuManager menu = Menu(0);
        // Survival loads level 10, whose mission is 100 + 150 × 9 = 1450, and saves the chosen
        // mode under GAMEMODE.
        menu.SetGameMode(2);
        menu.LoadSurvival();
        Host.Frames(1);
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(2, PlayerPrefs.GetInt("GAMEMODE"));
        Assert.Equal("Collect 1450 xp", Play.Find<Text>("Mission").text);
    }

    [Fact]
    public void MenuUpgradesSpendXpOnlyWhenAffordableAndBelowTheCap()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("XP", 4000);
        PlayerPrefs.SetFloat("timeAmount", 1f);
        Play.Load("menu");
        Host.Frames(1);
        var evolve = Play.Find<menuEvolve>("Evolve");
        // timeAmount 1 is at the cap: the bar is full, the price reads 3600, and BuyTime spends
        // nothing.
        Assert.Equal(new[] { "4000", "500", "400", "3600" }, new[] { evolve.XPText.text, evolve.damageText.text, evolve.speedText.text, evolve.timeText.text });
        Assert.Equal(1f, evolve.timeIm.fillAmount);
        evolve.BuyTime();
        Assert.Equal(4000, evolve.XP);
        // Damage costs 500, leaving 3500; the next price of 750 shows after two frames and is
        // refused once XP is set to 700.
        evolve.BuyDamage();
        Assert.Equal(3500, PlayerPrefs.GetInt("XP"));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("damageAmount"));
        Host.Frames(2);
        Assert.Equal("750", evolve.damageText.text);
        evolve.XP = 700;
        evolve.BuyDamage();
        Assert.Equal(700, evolve.XP);

        // Pressing Q wipes the saved XP and upgrade amounts.
        Host.Press(KeyCode.Q);
        Host.Frames(1);
        Assert.False(PlayerPrefs.HasKey("XP"));
        Assert.False(PlayerPrefs.HasKey("damageAmount"));
    }

    [Fact]
    public void GameUrlOpensFromTheMenuAndTheGame()
    {
        MenuManager menu = Menu(0);
        Assert.Contains("OpenURL https://example.com/a", Play.Output(() => menu.OpenGameURL("https://example.com/a")));
        GameManager gm = Play.Level(1);
        Assert.Contains("OpenURL https://example.com/b", Play.Output(() => gm.OpenGameURL("https://example.com/b")));
    }
}
