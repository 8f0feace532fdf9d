/*
 * Each frame, loads the Levels scene while Escape is held, and once the referenced PlayerHealth
 * reports zero or less health, calls ShowInterstitialAd and loads GameOver.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public PlayerHealth playerHealth;       // Reference to the player's health.
	AdmobManager AdMob;
	
	void Start ()
	{
		if(AdMob == null)
		{
			AdMob=gameObject.GetComponent<AdmobManager>();
		}
	}
    void Update ()
    {

		if ( Input.GetKey ( KeyCode.Escape ) )
		{
			Application.LoadLevel ( "Levels"); 
		}
	  if(playerHealth.currentHealth <= 0)
	  {
		AdMob.ShowInterstitialAd();
       Application.LoadLevel("GameOver");
	  }
    }
}
