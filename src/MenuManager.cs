/*
 * Drives the main menu and level-select screen. Start hides the level list, reopens it when the
 * game scene set param_level to 1, and clears that flag. It then loads progress from PlayerPrefs
 * and paints each level button. Panels are shown and hidden by moving them rather than
 * deactivating them. LoadLevel and LoadSurvival write LevelCurrent before switching to the game
 * scene, which reads it back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	private void Start()
	{
		this.HidePanel(this.LevelMenu);
		if (PlayerPrefs.HasKey("param_level") && PlayerPrefs.GetInt("param_level") == 1)
		{
			this.ShowPanel(this.LevelMenu);
			this.HidePanel(this.MainMenu);
			// Reset so a later menu visit opens on the main panel unless the flag is set again.
			PlayerPrefs.SetInt("param_level", 0);
		}
		this.LoadPlayerData();
		this.UpdateStars(this.lvlButton.Length);
	}

	private void LoadPlayerData()
	{
		if (PlayerPrefs.HasKey("LevelCurrent"))
		{
			this.playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		}
		if (PlayerPrefs.HasKey("LevelEnded"))
		{
			this.playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
		}
		if (PlayerPrefs.HasKey("Score"))
		{
			this.playerInfo.Score = PlayerPrefs.GetInt("Score");
		}
		if (PlayerPrefs.HasKey("GAMEMODE"))
		{
			this.playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
		}
	}

	public void SetGameMode(int mode)
	{
		this.playerInfo.GAMEMODE = mode;
	}

	private void SavePlayerData()
	{
		PlayerPrefs.SetInt("LevelCurrent", this.playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", this.playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score", this.playerInfo.Score);
		PlayerPrefs.SetInt("GAMEMODE", this.playerInfo.GAMEMODE);
	}

	public void ShowPanel(RectTransform panelRect)
	{
		panelRect.anchoredPosition = Vector2.zero;
	}

	public void HidePanel(RectTransform panelRect)
	{
		// Hidden panels stay active but sit far off screen.
		panelRect.anchoredPosition = new Vector2(10000f, 10000f);
	}

	public void LoadLevel(int levelID)
	{
		// A level opens when it is at most one past the last finished level and within LevelMax;
		// with LevelEnded 2, levels 1 to 3 load.
		if (levelID <= this.playerInfo.LevelEnded + 1 && levelID <= this.playerInfo.LevelMax)
		{
			this.playerInfo.LevelCurrent = levelID;
			this.SavePlayerData();
			this.textLoading.GetComponent<Text>().enabled = true;
			Debug.Log("Level " + levelID + " loaded");
			Application.LoadLevel("game");
		}
	}

	public void LoadSurvival()
	{
		Debug.Log("SURVIVAL MODE ACTIVATED");
		// Survival runs in level 10's slot.
		this.playerInfo.LevelCurrent = 10;
		this.SavePlayerData();
		this.textLoading.GetComponent<Text>().enabled = true;
		Application.LoadLevel("game");
	}

	private void UpdateStars(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Transform button = this.lvlButton[i].transform;
			// Buttons are zero-based, so button i is level i + 1. With LevelEnded 2, buttons 0 and
			// 1 show saved stars, button 2 shows the empty rating and the rest are locked.
			if (i > this.playerInfo.LevelEnded || this.playerInfo.LevelMax <= i)
			{
				button.FindChild("Image").GetComponent<Image>().sprite = this.star[4];
				button.FindChild("Text").GetComponent<Text>().enabled = false;
				this.lvlButton[i].GetComponent<Image>().sprite = this.blocked;
			}
			else if (i == this.playerInfo.LevelEnded)
			{
				button.FindChild("Image").GetComponent<Image>().sprite = this.star[0];
			}
			else
			{
				string key = "lvl" + (i + 1);
				int stars = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
				// Ratings outside 0–3 leave the button's sprite unchanged; index 4 is reserved for
				// locked buttons.
				if (stars >= 0 && stars < 4)
				{
					button.FindChild("Image").GetComponent<Image>().sprite = this.star[stars];
				}
			}
		}
	}

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}

	public RectTransform MainMenu;

	public RectTransform LevelMenu;

	public Sprite blocked;

	public Sprite[] star;

	public GameObject[] lvlButton;

	public GameObject textLoading;

	public MenuManager.PlayerData playerInfo;

	[Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;

		public int LevelEnded;

		public int LevelMax;

		public int Score;

		public int GAMEMODE;
	}
}
