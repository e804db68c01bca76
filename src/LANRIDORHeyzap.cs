using UnityEngine;

// Token: 0x02000004 RID: 4
public class LANRIDORHeyzap : MonoBehaviour
{
	// Token: 0x06000009 RID: 9 RVA: 0x000020C0 File Offset: 0x000002C0
	private void Start()
	{
		// Starting the timer at 107 puts it past the 50-second threshold, so the first
		// interstitial shows on the first frame.
		this.t = 107f;
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		if (this.test)
		{
			HeyzapAds.showMediationTestSuite();
		}
		if (this.banner)
		{
			if (this.bannerIsBottom)
			{
				HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
			}
			else
			{
				HZBannerAd.show(HZBannerAd.POSITION_TOP);
			}
		}
	}

	// Token: 0x0600000A RID: 10 RVA: 0x00002124 File Offset: 0x00000324
	private void Update()
	{
		// Time.deltaTime is scaled, so the ad timer stops while the game is paused with timeScale
		// 0.
		this.t += Time.deltaTime;
		// After firing, the timer resets to 0, so interstitials repeat roughly every 50 seconds of
		// unpaused play.
		if (this.t > 50f)
		{
			this.t = 0f;
			HZInterstitialAd.show("default");
		}
	}

	// Token: 0x04000004 RID: 4
	public bool banner;

	// Token: 0x04000005 RID: 5
	public bool bannerIsBottom;

	// Token: 0x04000006 RID: 6
	public bool test;

	// Token: 0x04000007 RID: 7
	private float t;

	// Token: 0x04000008 RID: 8
	public string publisherId = "YOUR_HEYZAP_PUBLISHER_ID";
}
