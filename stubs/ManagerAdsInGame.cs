// Stand-in for the ad service, which is not here: it only notes that an ad was asked for.
public class ManagerAdsInGame
{
    public static ManagerAdsInGame controls = new ManagerAdsInGame();
    public int interstitialsAsked;

    public void ShowAdmobInterstitial() => interstitialsAsked++;
}
