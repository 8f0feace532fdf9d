/*
 * Start initialises Heyzap, fetches a video ad and writes GameManager3's static tally, for example
 * SCORE : 4/6. Replay shows the video if it is ready, otherwise an interstitial, before reloading
 * Level03; Menu opens Levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class GameOverManager3 : MonoBehaviour
{
    public Text ScoreText;


    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZVideoAd.Fetch();
        ScoreText.text = string.Format(" SCORE : {0}/{1}", GameManager3.HuntedCount3, GameManager3.TargetHuntingCount3);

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
        Application.LoadLevel("Level03");
    }
    public void Menu_Click()
    {
        Application.LoadLevel("Levels");
    }
}
