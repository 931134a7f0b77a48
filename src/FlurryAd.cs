/// <summary>
/// Shows the Flurry full-screen ad through the native bridge.
/// </summary>
public class FlurryAd
{
    public void ShowAd()
    {
        internalAMW.ShowFlurryAd();
    }
}
