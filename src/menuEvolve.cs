/*
 * Upgrade menu for damage, time and speed. LoadPlayerData reads each level (a fraction from 0 to
 * 1, raised 0.1 per purchase) and XP from PlayerPrefs. Update shows the levels as fill bars and
 * the prices as text, and the Buy methods spend XP and save right away. Prices rise with level,
 * and Q erases every PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuEvolve : MonoBehaviour
{
    public Text XPText;
    public int XP;

    float timeAmount;
    float speedAmount;
    float damageAmount;

    public Image damageIm;
    public Image timeIm;
    public Image speedIm;

    int speedCount;
    int timeCount;
    int damageCount;

    public Text timeText;
    public Text speedText;
    public Text damageText;

    void Start()
    {
        LoadPlayerData();
    }

    // Update is called once per frame
    void Update()
    {
        // The texts are written before the counts below are recomputed, so they show the previous
        // frame's prices; on the first frame all three read 0.
        damageText.text = damageCount.ToString();
        timeText.text = timeCount.ToString();
        speedText.text = speedCount.ToString();

        damageIm.fillAmount = damageAmount;
        speedIm.fillAmount = speedAmount;
        timeIm.fillAmount = timeAmount;

        XPText.text = XP.ToString();

        // Price is a base plus a fixed amount per full level: damage adds 2500, so 0.3 gives 500 +
        // 750 = 1250; time adds 3000 and speed adds 2000.
        damageCount = Mathf.RoundToInt(500 + ((250 * damageAmount) * 10));
        timeCount = Mathf.RoundToInt(600 + ((300 * timeAmount) * 10));
        speedCount = Mathf.RoundToInt(400 + ((200 * speedAmount) * 10));

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Only the stored keys are erased; the fields keep their values, and the next purchase
            // writes them all back through SavePlayerData.
            PlayerPrefs.DeleteAll();
        }
    }

    public void LoadPlayerData()
    {
        // A missing key loads as 0 for that level or for XP.
        if (PlayerPrefs.HasKey("damageAmount"))
        {
            damageAmount = PlayerPrefs.GetFloat("damageAmount");
        }
        else
        {
            damageAmount = 0;
        }

        if (PlayerPrefs.HasKey("timeAmount"))
        {
            timeAmount = PlayerPrefs.GetFloat("timeAmount");
        }
        else
        {
            timeAmount = 0;
        }

        if (PlayerPrefs.HasKey("speedAmount"))
        {
            speedAmount = PlayerPrefs.GetFloat("speedAmount");
        }
        else
        {
            speedAmount = 0;
        }

        if (PlayerPrefs.HasKey("XP"))
        {
            XP = PlayerPrefs.GetInt("XP");
        }
        else
        {
            XP = 0;
        }

    }

    /// <summary>
    /// Writes all four values together, so a single purchase also saves the other levels and XP.
    /// </summary>
    void SavePlayerData()
    {
        PlayerPrefs.SetFloat("speedAmount", speedAmount);
        PlayerPrefs.SetFloat("timeAmount", timeAmount);
        PlayerPrefs.SetFloat("damageAmount", damageAmount);
        PlayerPrefs.SetInt("XP", XP);
    }

    public void BuyDamage()
    {
        // Needs at least the price computed in the last Update and a level below 1; if either
        // check fails, nothing changes and nothing is saved.
        if (XP >= damageCount)
        {
            if (damageAmount < 1)
            {
                XP -= damageCount;
                damageAmount += 0.1f;

                SavePlayerData();
            }
        }
    }
    public void BuySpeed()
    {
        if (XP >= speedCount)
        {
            if (speedAmount < 1)
            {
                XP -= speedCount;
                speedAmount += 0.1f;

                SavePlayerData();
            }
        }
    }
    public void BuyTime()
    {
        if (XP >= timeCount)
        {
            if (timeAmount < 1)
            {
                XP -= timeCount;
                timeAmount += 0.1f;

                SavePlayerData();
            }
        }
    }
}
