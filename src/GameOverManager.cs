/*
 * On start, initialises Heyzap ads, requests a video ad and shows the final hunted/target tally
 * from GameManager's statics. Replay shows the video if one is available, otherwise an
 * interstitial, then reloads Level01; Menu loads Levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class GameOverManager : MonoBehaviour
{
    public Text ScoreText;


    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZVideoAd.Fetch();
        ScoreText.text = string.Format(" SCORE : {0}/{1}", GameManager.HuntedCount, GameManager.TargetHuntingCount);

    }


    public void Replay_Click()
    {
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }
        else
        {
            HZInterstitialAd.Show();
        }
        Application.LoadLevel("Level01");
    }
    public void Menu_Click()
    {
        Application.LoadLevel("Levels");
    }
}
