/*
 * Runs one timed level of the third game mode. Start reads the saved level number from
 * PlayerPrefs, picks the matching row of a fixed 20-row table, moves the spawner and player to
 * that row's positions and copies its timer, target and enemy settings into fields and statics.
 * FixedUpdate lowers the timer each physics step and compares the static hunted count with the
 * target; whichever condition ends the level sets a flag. One second later the level is either
 * saved as won, with the score added to the stored high score, or sent to the game-over scene,
 * both after calling ShowInterstitialAd on the AdmobManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager3 : MonoBehaviour {
	public GameObject Spawner;
	public GameObject Player;
	public int currentScore3;
	public int highScore;
	/// <summary>
	/// Static, so its value outlives the scene load; GameOverManager3 reads it together with
	/// TargetHuntingCount3 to print the final tally. Start resets it to 0, and FixedUpdate treats
	/// reaching TargetHuntingCount3 as a win.
	/// </summary>
	public static int HuntedCount3 = 0;
	public static int TargetHuntingCount3 =0;
	/// <summary>
	/// Starting defaults that Start overwrites from the chosen level row; being static, they can be
	/// read through the class without a reference to this component.
	/// </summary>
	public static int EnemyIdleTime = 10;
	public static float EnemySpeed = 4;
	/// <summary>
	/// One row per level in ascending order. Start selects a row by list position (saved level
	/// minus one), not by LevelNumber, so inserting or reordering rows changes which settings every
	/// saved level gets; saved levels of 20 or more all use the last row.
	/// </summary>
	private static List<LevelProperty3> levelProperties =  new List<LevelProperty3>()
	{
		new LevelProperty3()
		{
			LevelNumber=1,
			LevelTime=60,
			TargetHuntingCount3=1,
			EnemyIdleTime=10,
			EnemySpeed=3.6f,
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=2,
			LevelTime=60,
			TargetHuntingCount3=2,
			EnemyIdleTime=9,
			EnemySpeed=3.65f,	
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=3,
			LevelTime=60,
			TargetHuntingCount3=3,
			EnemyIdleTime=8,
			EnemySpeed=3.7f,	
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=4,
			LevelTime=75,
			TargetHuntingCount3=4,
			EnemyIdleTime=7,
			EnemySpeed=3.75f,	
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=5,
			LevelTime=95,
			TargetHuntingCount3=5,
			EnemyIdleTime=6,
			EnemySpeed=3.8f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=6,
			LevelTime=115,
			TargetHuntingCount3=6,
			EnemyIdleTime=5,
			EnemySpeed=3.85f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=7,
			LevelTime=130,
			TargetHuntingCount3=7,
			EnemyIdleTime=5,
			EnemySpeed=3.9f,
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=8,
			LevelTime=150,
			TargetHuntingCount3=8,
			EnemyIdleTime=5,
			EnemySpeed=3.95f,
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=9,
			LevelTime=160,
			TargetHuntingCount3=9,
			EnemyIdleTime=5,
			EnemySpeed=4f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=10,
			LevelTime=180,
			TargetHuntingCount3=10,
			EnemyIdleTime=4,
			EnemySpeed=4.05f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=11,
			LevelTime=200,
			TargetHuntingCount3=10,
			EnemyIdleTime=4,
			EnemySpeed=4.1f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=12,
			LevelTime=220,
			TargetHuntingCount3=10,
			EnemyIdleTime=4,
			EnemySpeed=4.15f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=13,
			LevelTime=240,
			TargetHuntingCount3=10,
			EnemyIdleTime=4,
			EnemySpeed=4.2f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=14,
			LevelTime=250,
			TargetHuntingCount3=10,
			EnemyIdleTime=10,
			EnemySpeed=4.25f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=15,
			LevelTime=250,
			TargetHuntingCount3=10,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=16,
			LevelTime=270,
			TargetHuntingCount3=11,
			EnemyIdleTime=4,
			EnemySpeed=2.3f,
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=17,
			LevelTime=270,
			TargetHuntingCount3=12,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		new LevelProperty3()
		{
			LevelNumber=18,
			LevelTime=270,
			TargetHuntingCount3=13,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(300,2f,370),
		},
		new LevelProperty3()
		{
			LevelNumber=19,
			LevelTime=280,
			TargetHuntingCount3=14,
			EnemyIdleTime=4,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		},
		
			new LevelProperty3()
		{
			LevelNumber=20,
			LevelTime=280,
			TargetHuntingCount3=15,
			EnemyIdleTime=3,
			EnemySpeed=4.3f,			
			PlayerPosition=new Vector3(369,1.5f,100),
			SpawnerPosition=new Vector3(400,2f,100),
		}
	};
	public Text LevelTime;
	public Text Debug;
	public Text LevelText;
	public Text TargetcountText;
	AdmobManager AdMob;
	/// <summary>
	/// Seconds left, seeded from LevelTime in Start and reduced in FixedUpdate; it stops falling
	/// once levelComplate is set, so OnGUI keeps showing the value at that moment.
	/// </summary>
	float time = 0f;
	/// <summary>
	/// Delay in seconds between the level ending and the scene change; it is counted down only
	/// after levelComplate is set.
	/// </summary>
	float waitTime = 1f;
	LevelProperty3 currentLevelProperty;
	/// <summary>
	/// Set once, when either the timer runs out or the target is reached, and never cleared here;
	/// it stops the countdown and starts the waitTime delay. The two flags below record which
	/// outcome applies and are cleared when their handler runs, so each handler runs at most once.
	/// </summary>
	bool levelComplate = false;
	bool isStartWinLevel = false;
	bool isStarFailLevel = false;
	
	public GUISkin skin;
	/// <summary>
	/// Holds the raw saved number shown by OnGUI, so after level 20 it can read 21 or more while
	/// the settings stay those of the last row.
	/// </summary>
	public static int currentLevel3 = 0;
	
	
	
	void Start ()
	{
		// AdMob is looked up only on this GameObject, and CompleteLevel and FailedLevel call it
		// directly, so an AdmobManager component is expected alongside this one.
		if(AdMob == null)
		{
			AdMob=gameObject.GetComponent<AdmobManager>();
		}
		
		currentLevel3=GetCurrentLevelFromPrefs();
		// Example: a saved value of 5 selects levelProperties[4], the level 5 row with 95 seconds
		// and a target of 5; a saved 23 is clamped to index 19, the level 20 row.
		if (currentLevel3 >= 20)
		{
		 currentLevelProperty = levelProperties[19];
		}
		else
		{
			currentLevelProperty = levelProperties[currentLevel3-1];
		}	
				
		if(currentLevelProperty != null)
		{
			PrepareLevel(currentLevelProperty);
		}
		
		time = currentLevelProperty.LevelTime;
		// The target, idle time and speed go into statics so that other classes and OnGUI can read
		// them. HuntedCount3 is zeroed because a static would otherwise carry over the count from
		// the previous level.
		TargetHuntingCount3=currentLevelProperty.TargetHuntingCount3;
		EnemyIdleTime=currentLevelProperty.EnemyIdleTime;
		EnemySpeed=currentLevelProperty.EnemySpeed;
		HuntedCount3=0;
		isStartWinLevel = false;
		isStarFailLevel = false;
	}
	public void CompleteLevel()
	{
		// Re-reading the prefs also reloads highScore from storage, so the sum below builds on the
		// saved total. Example: a saved level 7 is written back as 8, and the next Start loads the
		// level 8 row.
		int i=GetCurrentLevelFromPrefs();
		i++;
		PlayerPrefs.SetInt("rbtlvlcomplate3",i);
		highScore = highScore + currentScore3;
		// GameManager4 also writes this key, so scores from both modes accumulate into one total.
		PlayerPrefs.SetInt("High Score", highScore);
		AdMob.ShowInterstitialAd();
		// Loading a scene replaces this one and ends this component; the static counters stay
		// available to the next scene.
		Application.LoadLevel("WinLevel3");
	
	}
	public void FailedLevel()
	{
		AdMob.ShowInterstitialAd();
		Application.LoadLevel("GameOver3");
	}
	/// <summary>
	/// Places both objects at the row's fixed positions; Spawner and Player must be assigned in the
	/// Inspector.
	/// </summary>
	void PrepareLevel(LevelProperty3 levelProp)
	{
		this.Spawner.transform.position = levelProp.SpawnerPosition;
		this.Player.transform.position = levelProp.PlayerPosition;
		
	}
	
	public int GetCurrentLevelFromPrefs()
	{

		
		// Read the number saved in prefs

		int levelNumber = PlayerPrefs.GetInt ("rbtlvlcomplate3", 1);
		// Side effect: refreshes highScore from storage, and keeps the current field value when
		// the key is absent.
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
	/// In FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown advances once
	/// per physics tick. The timeout is tested before the target, so if both hold on the same step
	/// the level counts as failed.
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
			else if(currentLevelProperty!=null && currentLevelProperty.TargetHuntingCount3 <= HuntedCount3)
			{
				levelComplate = true;
				isStartWinLevel = true;
			}
		}
		
		if(levelComplate)
		{
			// With the default of one second, the handler fires on the first step at which a full
			// second has passed since the level ended. Each flag is cleared before its handler
			// runs, so later steps before the new scene loads do not call it again.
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
		// The assigned skin, if any, replaces GUI.skin; the label style is then changed on
		// whichever skin is active, on every GUI pass.
		if ( skin )
		GUI.skin = skin;
		
		GUI.skin.label.normal.textColor = Color.blue;
		
		// Set the text alingment
		
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = 30;

	    GUI.Label(new Rect(20, 10, 300, 40), "LEVEL "+currentLevel3.ToString());
		// Show the remained time also
		GUI.skin.label.fontSize = 30;
       // Example: 59.6 seconds left shows as REMAINED 60.
       GUI.Label(new Rect(20, 50, 300, 40), "REMAINED " + Mathf.Round(time).ToString());
		GUI.skin.label.fontSize = 30;
        GUI.Label(new Rect(20, 90, 300, 40),string.Format("TARGET ({0}/{1})",HuntedCount3,TargetHuntingCount3) );
    }
	
	
}


/// <summary>
/// Plain data for one level. LevelTime is in seconds, TargetHuntingCount3 is the hunted count that
/// wins, and PrepareLevel applies the two positions. Rows are found by list position, never by
/// LevelNumber.
/// </summary>
public class LevelProperty3
{
	public Vector3 SpawnerPosition;
	public Vector3 PlayerPosition;
	public Vector3 EnemyPosition;
	public int LevelNumber;
	public int LevelTime;
	public string Mission;
	
	public int TargetHuntingCount3;
	public int EnemyIdleTime;
	public float EnemySpeed;
}
