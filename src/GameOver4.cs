/*
 * Checks every frame for Escape, which loads Levels, and for PlayerHealth at or below zero, which
 * calls ShowInterstitialAd and loads GameOver4.
 */
using UnityEngine;

public class GameOver4 : MonoBehaviour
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
       Application.LoadLevel("GameOver4");
	  }
    }
}
