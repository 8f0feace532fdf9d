/*
 * Every frame, Escape returns to the Levels scene; when the assigned PlayerHealth drops to zero or
 * below, it calls ShowInterstitialAd, then loads GameOver2.
 */
using UnityEngine;

public class GameOver2 : MonoBehaviour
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
       Application.LoadLevel("GameOver2");
	  }
    }
}
