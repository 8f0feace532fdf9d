/*
 * Polls each frame: holding Escape loads Levels, and a PlayerHealth value at or below zero
 * triggers ShowInterstitialAd and then the GameOver3 scene.
 */
using UnityEngine;

public class GameOver3 : MonoBehaviour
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
       Application.LoadLevel("GameOver3");
	  }
    }
}
