// Stand-in for the ad service: loads the game's scenes and shows no ads.
using UnityEngine;

/// <summary>Ads between scenes.</summary>
public class AdManager
{
    public static AdManager instance = new AdManager();

    public void LoadScene(string name) => UnityEngine.SceneManagement.SceneManager.LoadScene(name);
    public static void ShowAd() => Debug.Log("Ad: show");
    public static void LoadAd() => Debug.Log("Ad: load");
}
