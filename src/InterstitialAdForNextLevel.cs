/// <summary>
/// The interstitial after game over and stage clear; the panel's buttons move on, so it loads no scene.
/// </summary>
public class InterstitialAdForNextLevel : InterstitialAdForScene<InterstitialAdForNextLevel>
{
	protected override string NextScene { get { return null; } }
}
