/*
 * Drives one timed level of the fourth mode. Start loads the stored level number, chooses the
 * matching row of a 20-entry table (capped at the last row), places the spawner and player, and
 * copies the row's timer, target and enemy settings into fields and statics. Each physics step,
 * FixedUpdate lowers the timer and compares the static hunted count with the target; the first
 * condition met latches the level as ended. One second later, CompleteLevel saves the next level
 * number and adds to the stored high score, or FailedLevel goes to GameOver4; both call
 * ShowInterstitialAd first. OnGUI draws the level, remaining time and tally in red.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager4 : MonoBehaviour {
	public GameObject Spawner;
	public GameObject Player;
	public int currentScore4;
	public int highScore;
	/// <summary>
	/// Static, so it survives the move to the result scene. Start zeroes it, and FixedUpdate ends
	/// the level as won once it reaches TargetHuntingCount4.
	/// </summary>
	public static int HuntedCount4 = 0;
	public static int TargetHuntingCount4 =0;
	/// <summary>
	/// Starting defaults only; Start replaces both with the selected row's values so that other
	/// classes can read them through the class.
	/// </summary>
	public static int EnemyIdleTime = 10;
	public static float EnemySpeed = 4;
	/// <summary>
	/// Every row uses the same player start (274, 1.7, 171) and spawner point (300, 2, 300); only
	/// time, target, idle time and speed vary. Row order matters because Start indexes the list by
	/// stored level minus one.
	/// </summary>
	private static List<LevelProperty4> levelProperties =  new List<LevelProperty4>()
	{
		new LevelProperty4()
		{
			LevelNumber=1,
			LevelTime=60,
			TargetHuntingCount4=1,
			EnemyIdleTime=10,
			EnemySpeed=3.6f,
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=2,
			LevelTime=60,
			TargetHuntingCount4=2,
			EnemyIdleTime=9,
			EnemySpeed=3.65f,	
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=3,
			LevelTime=60,
			TargetHuntingCount4=3,
			EnemyIdleTime=8,
			EnemySpeed=3.7f,	
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=4,
			LevelTime=75,
			TargetHuntingCount4=4,
			EnemyIdleTime=7,
			EnemySpeed=3.75f,	
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=5,
			LevelTime=95,
			TargetHuntingCount4=5,
			EnemyIdleTime=6,
			EnemySpeed=3.8f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=6,
			LevelTime=110,
			TargetHuntingCount4=6,
			EnemyIdleTime=5,
			EnemySpeed=3.85f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=7,
			LevelTime=130,
			TargetHuntingCount4=7,
			EnemyIdleTime=5,
			EnemySpeed=3.9f,
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=8,
			LevelTime=140,
			TargetHuntingCount4=8,
			EnemyIdleTime=5,
			EnemySpeed=3.95f,
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=9,
			LevelTime=160,
			TargetHuntingCount4=9,
			EnemyIdleTime=5,
			EnemySpeed=4f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=10,
			LevelTime=180,
			TargetHuntingCount4=10,
			EnemyIdleTime=4,
			EnemySpeed=4.05f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=11,
			LevelTime=200,
			TargetHuntingCount4=10,
			EnemyIdleTime=4,
			EnemySpeed=4.1f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=12,
			LevelTime=220,
			TargetHuntingCount4=10,
			EnemyIdleTime=4,
			EnemySpeed=4.15f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=13,
			LevelTime=240,
			TargetHuntingCount4=10,
			EnemyIdleTime=4,
			EnemySpeed=4.2f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=14,
			LevelTime=250,
			TargetHuntingCount4=10,
			EnemyIdleTime=10,
			EnemySpeed=4.25f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=15,
			LevelTime=250,
			TargetHuntingCount4=10,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=16,
			LevelTime=250,
			TargetHuntingCount4=11,
			EnemyIdleTime=4,
			EnemySpeed=2.3f,
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=17,
			LevelTime=270,
			TargetHuntingCount4=12,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=18,
			LevelTime=270,
			TargetHuntingCount4=13,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=19,
			LevelTime=280,
			TargetHuntingCount4=14,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,	
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		},
		new LevelProperty4()
		{
			LevelNumber=20,
			LevelTime=280,
			TargetHuntingCount4=15,
			EnemyIdleTime=3,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(274f,1.7f,171f),
			SpawnerPosition=new Vector3(300,2f,300),
		}
	};
	public Text LevelTime;
	public Text Debug;
	public Text LevelText;
	public Text TargetcountText;
	AdmobManager AdMob;
	/// <summary>
	/// Countdown in seconds, seeded from LevelTime and frozen once the level has ended, so the HUD
	/// keeps its final value.
	/// </summary>
	float time = 0f;
	/// <summary>
	/// Grace period, in seconds, after the outcome is decided and before any scene change.
	/// </summary>
	float waitTime = 1f;
	LevelProperty4 currentLevelProperty;
	/// <summary>
	/// Latched by FixedUpdate on timeout or on reaching the target and never reset in this class.
	/// The win and fail flags below pick which handler runs and are cleared when it does, so it
	/// runs only once.
	/// </summary>
	bool levelComplate = false;
	bool isStartWinLevel = false;
	bool isStarFailLevel = false;
	
	public GUISkin skin;
	/// <summary>
	/// Raw stored number, so it can exceed 20 while the last row's settings are reused.
	/// </summary>
	public static int currentLevel4 = 0;
	
	
	
	void Start ()
	{
		// Only this GameObject is searched; both result handlers call AdMob directly, so an
		// AdmobManager is expected on it.
		if(AdMob == null)
		{
			AdMob=gameObject.GetComponent<AdmobManager>();
		}
		
		currentLevel4=GetCurrentLevelFromPrefs();
		// Example: a stored 12 picks index 11, with 220 seconds and a target of 10; a stored 20 or
		// above picks index 19.
		if (currentLevel4 >= 20)
		{
		 currentLevelProperty = levelProperties[19];
		}
		else
		{
			currentLevelProperty = levelProperties[currentLevel4-1];
		}	
				
		if(currentLevelProperty != null)
		{
			PrepareLevel(currentLevelProperty);
		}
		
		time = currentLevelProperty.LevelTime;
		// HuntedCount4 must be zeroed here because the static keeps the count from the previous
		// play of any level in this mode.
		TargetHuntingCount4=currentLevelProperty.TargetHuntingCount4;
		EnemyIdleTime=currentLevelProperty.EnemyIdleTime;
		EnemySpeed=currentLevelProperty.EnemySpeed;
		HuntedCount4=0;
		isStartWinLevel = false;
		isStarFailLevel = false;
	}
	public void CompleteLevel()
	{
		// GetCurrentLevelFromPrefs also reloads highScore, so highScore + currentScore4 is added
		// to the stored value. Example: a stored level 3 is saved back as 4.
		int i=GetCurrentLevelFromPrefs();
		i++;
		// Progress key for this mode. It differs from the other modes' keys, but "High Score" is
		// shared with them.
		PlayerPrefs.SetInt("rbtlvlcomplate4",i);
		highScore = highScore + currentScore4;
		PlayerPrefs.SetInt("High Score", highScore);
		AdMob.ShowInterstitialAd();
		// The scene load ends this component; the statics remain readable in WinLevel4.
		Application.LoadLevel("WinLevel4");
	
	}
	public void FailedLevel()
	{
		AdMob.ShowInterstitialAd();
		Application.LoadLevel("GameOver4");
	}
	/// <summary>
	/// Applies the row's fixed positions; both Spawner and Player must be assigned in the
	/// Inspector.
	/// </summary>
	void PrepareLevel(LevelProperty4 levelProp)
	{
		this.Spawner.transform.position = levelProp.SpawnerPosition;
		this.Player.transform.position = levelProp.PlayerPosition;
		
	}
	
	public int GetCurrentLevelFromPrefs()
	{

		
		// Read the number saved in prefs

		int levelNumber = PlayerPrefs.GetInt ("rbtlvlcomplate4", 1);
		// Side effect: refreshes highScore from storage, falling back to the field's current value
		// if the key is missing.
		highScore = PlayerPrefs.GetInt("High Score", highScore);
		
		if (levelNumber == 0)
		{
			// If it is 0, this must be the first time the
			// game is played, so set the level to level 01
			
			levelNumber = 1;
		}
		
		// Return it now
		
		return levelNumber;
	}
	
	/// <summary>
	/// Time.deltaTime here is the fixed timestep. The timeout is checked before the target, so
	/// reaching both on one step counts as a failure.
	/// </summary>
	void FixedUpdate()
	{
		if(!levelComplate)
		{
			time -= Time.deltaTime;
			if(currentLevelProperty!=null && time <= 0f)
			{
				levelComplate = true;
				isStarFailLevel = true;
			}
			else if(currentLevelProperty!=null && currentLevelProperty.TargetHuntingCount4 <= HuntedCount4)
			{
				levelComplate = true;
				isStartWinLevel = true;
			}
		}
		
		if(levelComplate)
		{
			// The delay runs only after the outcome is latched; each flag is cleared before its
			// handler runs, so the scene load is requested once even if more steps run before it
			// happens.
			waitTime -= Time.deltaTime;
			if(isStarFailLevel && waitTime <= 0f)
			{
				isStarFailLevel = false;
				this.FailedLevel();
			}
			
			if(isStartWinLevel && waitTime <= 0f)
			{
				isStartWinLevel = false;
				this.CompleteLevel();
			}
		}
		
	}
	
	
	 void OnGUI ()
    {
		if ( skin )
		GUI.skin = skin;
		
		// Red here, where GameManager3 uses blue; all three labels share the 30-point,
		// left-aligned style set on the active skin.
		GUI.skin.label.normal.textColor = Color.red;
		
		// Set the text alingment
		
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = 30;

	    GUI.Label(new Rect(20, 10, 300, 40), "LEVEL "+currentLevel4.ToString());
		// Show the remained time also
		GUI.skin.label.fontSize = 30;
       // Example: 12.7 seconds left displays as REMAINED 13, and 0.4 as REMAINED 0.
       GUI.Label(new Rect(20, 50, 300, 40), "REMAINED " + Mathf.Round(time).ToString());
		GUI.skin.label.fontSize = 30;
        GUI.Label(new Rect(20, 90, 300, 40),string.Format("TARGET ({0}/{1})",HuntedCount4,TargetHuntingCount4) );
    }
	
	
}


/// <summary>
/// Data for one level. LevelTime is in seconds, TargetHuntingCount4 is the winning hunted count,
/// and PrepareLevel applies the two positions. Lookup is by list position, not LevelNumber.
/// </summary>
public class LevelProperty4
{
	public Vector3 SpawnerPosition;
	public Vector3 PlayerPosition;
	public Vector3 EnemyPosition;
	public int LevelNumber;
	public int LevelTime;
	public string Mission4;
	
	public int TargetHuntingCount4;
	public int EnemyIdleTime;
	public float EnemySpeed;
}
