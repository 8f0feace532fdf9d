/*
 * Start initialises Heyzap, fetches a video ad and prints GameManager2's static hunted and target
 * counts. The replay button shows the video when available, falling back to an interstitial, then
 * loads Level02; the menu button loads Levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class GameOverManager2 : MonoBehaviour
{
    public Text ScoreText;


    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZVideoAd.Fetch();
        ScoreText.text = string.Format(" SCORE : {0}/{1}", GameManager2.HuntedCount2, GameManager2.TargetHuntingCount2);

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
        Application.LoadLevel("Level02");
    }
    public void Menu_Click()
    {
        Application.LoadLevel("Levels");
    }
}
