/// <summary>
/// The interstitial between the splash and the main menu.
/// </summary>
public class InterstitialAdForLoding : InterstitialAdForScene<InterstitialAdForLoding>
{
	protected override string NextScene { get { return "MainMenu"; } }
}
