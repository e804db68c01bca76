/*
 * Starts the Heyzap ad SDK, optionally opens its mediation test suite and shows a top or bottom
 * banner. It then shows an interstitial every 50 seconds of scaled game time.
 */
using UnityEngine;

public class LANRIDORHeyzap : MonoBehaviour
{
	private void Start()
	{
		// Starting above 50 makes the first Update show an interstitial at once.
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

	private void Update()
	{
		this.t += Time.deltaTime;
		if (this.t > 50f)
		{
			this.t = 0f;
			HZInterstitialAd.show("default");
		}
	}

	public bool banner;

	public bool bannerIsBottom;

	public bool test;

	private float t;

	public string publisherId = "YOUR_HEYZAP_PUBLISHER_ID";
}
