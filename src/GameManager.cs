/*
 * Runs one level of play. Awake loads upgrade amounts, level progress and XP from PlayerPrefs.
 * Start derives damage, health and cooldown from the upgrades, places the player at the level's
 * spawn point and starts a 60-second countdown. Update refreshes the HUD, upgrade prices and bars
 * each frame, and triggers Lose when health runs out during play. State changes set Time.timeScale
 * to 1 for play and 0 otherwise. SavePlayerData writes the keys LoadPlayerData reads, and the menu
 * scene reads LevelCurrent, LevelEnded, param_level and the per-level star keys.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	private IEnumerator IETime()
	{
		// WaitForSeconds uses scaled time, so the countdown halts while timeScale is zero; the
		// loop runs for the life of this component.
		while (true)
		{
			yield return new WaitForSeconds(1f);
			this.seconds -= 1f;
		}
	}

	private void Awake()
	{
		this.LoadPlayerData();
	}

	private void Start()
	{
		// Upgrades move in 0.1 steps from 0, so damageAmount 0.2 gives 5 + 5 × 2 = 15 damage, and
		// timeAmount 0.2 gives maxHp 25 + 10 = 35.
		this.playerInfo.PDAMAGE = 5f + 5f * this.damageAmount * 10f;
		this.playerInfo.maxHp = Mathf.RoundToInt(25f + 1f * this.timeAmount * 50f);
		// Speed upgrades shorten the cooldown: speedAmount 0.4 gives 10 − 2 = 8.
		this.playerInfo.speedCd = 10f - 5f * this.speedAmount;
		this.playerInfo.currentHp = this.playerInfo.maxHp;
		// Levels are numbered from 1, so level 1 uses spawn index 0; LevelCurrent must be within
		// the array length.
		Transform spawn = this.levelInfo.levelSpawnPos[this.playerInfo.LevelCurrent - 1];
		this.PL.transform.position = spawn.position;
		this.PL.transform.rotation = spawn.rotation;
		this.levelInfo.levelBox.SetActive(true);
		this.playerInfo.Star = 0;
		this.seconds = 60f;
		base.StartCoroutine(this.IETime());
		this.ChangeState("Play");
		// Above level 10, the timer and XP displays are hidden.
		if (this.playerInfo.LevelCurrent > 10)
		{
			this.timerVis.SetActive(false);
			this.xpVis.SetActive(false);
		}
	}

	public void SetJoy(Vector2 v)
	{
		this.JoyPos = v;
	}

	private void Update()
	{
		// currentHp is a float, so the division keeps its fraction: 20 of 35 fills 0.57 of the
		// bar.
		this.hpBar.fillAmount = this.playerInfo.currentHp / this.playerInfo.maxHp;
		this.xptext.text = this.playerInfo.XP.ToString();
		// Prices rise with what is already bought: damageAmount 0.3 makes the next damage upgrade
		// cost 500 + 750 = 1250 XP.
		this.damageCount = Mathf.RoundToInt(500f + 250f * this.damageAmount * 10f);
		this.timeCount = Mathf.RoundToInt(600f + 300f * this.timeAmount * 10f);
		this.speedCount = Mathf.RoundToInt(400f + 200f * this.speedAmount * 10f);
		this.damageText.text = this.damageCount.ToString();
		this.speedText.text = this.speedCount.ToString();
		this.timeText.text = this.timeCount.ToString();
		this.levelInfo.timerInfo.text = this.seconds.ToString();
		// The state check makes Lose run once, since Lose moves the state away from Play.
		if (this.playerInfo.currentHp <= 0f && this.gameState == GameManager.GameState.Play)
		{
			this.Lose();
		}
		this.damageIm.fillAmount = this.damageAmount;
		this.speedIm.fillAmount = this.speedAmount;
		this.timeIm.fillAmount = this.timeAmount;
	}

	public void SetPlaySpeed(float scale)
	{
		Time.timeScale = scale;
	}

	public void ChangeState(string state)
	{
		// Unknown state names leave both the state and timeScale unchanged.
		switch (state)
		{
		case "Play":
			this.gameState = GameManager.GameState.Play;
			Time.timeScale = 1f;
			this.shadow.SetActive(false);
			break;
		case "Pause":
			this.gameState = GameManager.GameState.Pause;
			Time.timeScale = 0f;
			this.shadow.SetActive(true);
			break;
		case "Win":
			this.gameState = GameManager.GameState.Win;
			Time.timeScale = 0f;
			this.shadow.SetActive(true);
			break;
		case "Lose":
			this.gameState = GameManager.GameState.Lose;
			Time.timeScale = 0f;
			this.shadow.SetActive(true);
			break;
		}
	}

	public void LevelRestart()
	{
		this.SavePlayerData();
		Time.timeScale = 1f;
		Application.LoadLevel("game");
	}

	public void LevelNext()
	{
		// Level 10 is never advanced past, so at level 10 the next load repeats it.
		if (this.playerInfo.LevelCurrent != 10)
		{
			this.SavePlayerData();
			this.playerInfo.LevelCurrent++;
		}
		this.SavePlayerData();
		Time.timeScale = 1f;
		Application.LoadLevel("game");
	}

	public void LoadMenu()
	{
		// param_level 0 leaves the menu scene on its main panel.
		PlayerPrefs.SetInt("param_level", 0);
		this.SavePlayerData();
		Time.timeScale = 1f;
		Application.LoadLevel("menu");
	}

	public void LoadMenulLevel()
	{
		// param_level 1 makes the menu scene open its level list on start.
		PlayerPrefs.SetInt("param_level", 1);
		this.SavePlayerData();
		Time.timeScale = 1f;
		Application.LoadLevel("menu");
	}

	public void Lose()
	{
		this.gameState = GameManager.GameState.Lose;
		Time.timeScale = 0f;
		Debug.Log("Lose");
		this.screenGame.SetActive(false);
		this.screenLose.SetActive(true);
		// Needs an object named soundWin with an AudioSource in the scene.
		GameObject.Find("soundWin").GetComponent<AudioSource>().mute = true;
		Time.timeScale = 0f;
	}

	public void Win()
	{
		// This save runs before LevelEnded is raised below; the raised value is written by the
		// next SavePlayerData call, for example from LevelNext or LoadMenu.
		this.SavePlayerData();
		this.gameState = GameManager.GameState.Win;
		Time.timeScale = 0f;
		Debug.Log("Win " + this.playerInfo.Star + " stars");
		this.screenGame.SetActive(false);
		this.screenWin.SetActive(true);
		// The clamp keeps Star a valid index into star and within the 0–3 range the menu accepts
		// for stored ratings.
		this.playerInfo.Star = Mathf.Clamp(this.playerInfo.Star, 0, 3);
		this.SetLevelStar(this.playerInfo.Star);
		if (this.playerInfo.LevelCurrent > this.playerInfo.LevelEnded)
		{
			this.playerInfo.LevelEnded = this.playerInfo.LevelCurrent;
		}
		this.screenWin.transform.Find("Star").GetComponent<Image>().sprite = this.star[this.playerInfo.Star];
	}

	public void LoadPlayerData()
	{
		// Missing upgrade and XP keys fall back to 0, while missing level keys keep the values set
		// in the Inspector.
		this.damageAmount = (PlayerPrefs.HasKey("damageAmount") ? PlayerPrefs.GetFloat("damageAmount") : 0f);
		this.timeAmount = (PlayerPrefs.HasKey("timeAmount") ? PlayerPrefs.GetFloat("timeAmount") : 0f);
		this.speedAmount = (PlayerPrefs.HasKey("speedAmount") ? PlayerPrefs.GetFloat("speedAmount") : 0f);
		if (PlayerPrefs.HasKey("LevelCurrent"))
		{
			this.playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		}
		if (PlayerPrefs.HasKey("LevelEnded"))
		{
			this.playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
		}
		this.playerInfo.XP = PlayerPrefs.GetInt("XP", 0);
	}

	private void SavePlayerData()
	{
		PlayerPrefs.SetFloat("speedAmount", this.speedAmount);
		PlayerPrefs.SetFloat("timeAmount", this.timeAmount);
		PlayerPrefs.SetFloat("damageAmount", this.damageAmount);
		PlayerPrefs.SetInt("LevelCurrent", this.playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", this.playerInfo.LevelEnded);
		PlayerPrefs.SetInt("XP", this.playerInfo.XP);
	}

	private int GetLevelStar()
	{
		string key = "lvl" + this.playerInfo.LevelCurrent;
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
	}

	private void SetLevelStar(int stars)
	{
		string key = "lvl" + this.playerInfo.LevelCurrent;
		// Only a better rating is stored, so replaying level 3 with fewer stars keeps the best
		// value under lvl3.
		if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) < stars)
		{
			PlayerPrefs.SetInt(key, stars);
			Debug.Log("saved stars: ");
			Debug.Log(stars);
		}
	}

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}

	public void BuyDamage()
	{
		// A purchase needs enough XP and an amount below 1. It adds 0.1, saves at once and
		// refreshes the XP text; the shown price updates on the next frame.
		if (this.playerInfo.XP >= this.damageCount && this.damageAmount < 1f)
		{
			this.playerInfo.XP -= this.damageCount;
			this.damageAmount += 0.1f;
			this.SavePlayerData();
			this.xptext.text = this.playerInfo.XP.ToString();
		}
	}

	public void BuySpeed()
	{
		if (this.playerInfo.XP >= this.speedCount && this.speedAmount < 1f)
		{
			this.playerInfo.XP -= this.speedCount;
			this.speedAmount += 0.1f;
			this.SavePlayerData();
			this.xptext.text = this.playerInfo.XP.ToString();
		}
	}

	public void BuyTime()
	{
		if (this.playerInfo.XP >= this.timeCount && this.timeAmount < 1f)
		{
			this.playerInfo.XP -= this.timeCount;
			this.timeAmount += 0.1f;
			this.SavePlayerData();
			this.xptext.text = this.playerInfo.XP.ToString();
		}
	}

	public void xpPlus()
	{
		// The added XP stays in memory until the next SavePlayerData call.
		this.playerInfo.XP += 10000;
	}

	public void timeMinus()
	{
		this.seconds -= 10f;
	}

	public GameObject screenGame;

	public GameObject screenPause;

	public GameObject screenWin;

	public GameObject screenLose;

	public GameManager.GameState gameState;

	public GameObject PL;

	public string gameURL;

	public Vector2 JoyPos;

	public GameObject shadow;

	public GameObject xpInfo;

	public GameManager.PlayerData playerInfo;

	/// <summary>
	/// Remaining level time in seconds, set to 60 in Start and lowered by IETime and timeMinus.
	/// </summary>
	public float seconds;

	private int minutes;

	public Image damageIm;

	public Image timeIm;

	public Image speedIm;

	private int speedCount;

	private int timeCount;

	private int damageCount;

	/// <summary>
	/// Upgrade amounts from 0 toward 1 are used directly as image fill amounts and persisted as
	/// floats.
	/// </summary>
	private float timeAmount;

	private float speedAmount;

	private float damageAmount;

	public Text timeText;

	public Text speedText;

	public Text damageText;

	public Sprite[] star;

	public GameManager.LevelData levelInfo;

	public Image hpBar;

	public Text xptext;

	public GameObject timerVis;

	public GameObject xpVis;

	private DateTime timeNow = default(DateTime);

	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}

	[Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;

		public int LevelEnded;

		public int LevelMax;

		public int Score;

		public int Star;

		public int PLEVEL;

		public float currentHp;

		public int maxHp;

		public int XP;

		public float speedCd;

		public float timeForLevel;

		public float PDAMAGE;

		public int GAMEMODE;
	}

	[Serializable]
	public struct LevelData
	{
		public GameObject levelBox;

		public Transform[] levelSpawnPos;

		public float levelTime;

		public Text timerInfo;
	}
}
