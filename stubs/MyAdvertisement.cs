// Stand-in for the ad service: shows no ad, and says so in one line.
public class MyAdvertisement
{
    public static void ShowFullNormal(){
        UnityEngine.Debug.Log("ad: full-screen ad (stand-in, none shown)");
    }
}
