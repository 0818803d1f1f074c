// Stand-in for the ad network's AdsManager: only the members the game calls. No ad is shown;
// it keeps whether the banner is up and how many interstitials were asked for.
public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public bool BannerShown;
	public int InterstitialsAsked;

	public void hideBanner() { BannerShown = false; }
	public void showBanner() { BannerShown = true; }
	public void ShowInterstitail() { InterstitialsAsked++; }
}
