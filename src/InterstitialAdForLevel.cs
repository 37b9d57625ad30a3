/// <summary>
/// The interstitial between the level select and the loading screen, which then loads the chosen level.
/// </summary>
public class InterstitialAdForLevel : InterstitialAdForScene<InterstitialAdForLevel>
{
	protected override string NextScene { get { return "LoadingScene"; } }
}
