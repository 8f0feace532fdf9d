/*
 * Runs one timed level of a hunting game. Start reads the saved level number from PlayerPrefs,
 * picks the matching entry from a fixed table of twenty levels, moves the player and spawner to
 * that entry's positions, and copies its time limit, target count and enemy settings into fields.
 * FixedUpdate counts the time down each physics step. The level ends when time runs out or when
 * the static HuntedCount reaches the target, and one second later the game-over or win scene is
 * loaded. CompleteLevel saves the next level number and the summed score, and OnGUI draws the
 * level, the remaining seconds and the progress.
 */
using System.Collections.Generic;
using UnityEngine;
using  UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public GameObject Spawner= null;  // The spawner will follow the player around
	public GameObject Player = null;  // The player
	public int currentScore = 0;      // Current Game Score
	public int highScore = 0;         // Game High Score

	/// <summary>
	/// Static, so one count is shared by every instance and reachable as GameManager.HuntedCount.
	/// Start resets it to zero, and FixedUpdate compares it with the target on each step.
	/// </summary>
	public static int HuntedCount = 0;// The total number og colored cubes hunted so far
	public static int TargetHuntingCount = 0;  // The max number of cubes we should hunt in the current level

	/// <summary>
	/// Overwritten in Start from the chosen level entry, so the initial values only hold until a
	/// GameManager has started.
	/// </summary>
	public static int EnemyIdleTime = 10; // The time during which enemy does not follow the player
	public static float EnemySpeed = 4.0f; // Enemy navigation speed

	public Text LevelTime;
	public Text Debug;
	public Text LevelText;
	public Text TargetcountText;

	/// <summary>
	/// Entries are looked up by list position, not by LevelNumber: entry i serves level i+1, and
	/// every stored level of 20 or more reuses the last entry. Every row here has the same player
	/// and spawner positions.
	/// </summary>
	static List<LevelProperty> levelProperties = new List<LevelProperty>()
	{
		new LevelProperty() 
		{LevelNumber = 1, LevelTime = 60, TargetHuntingCount = 1, EnemyIdleTime = 10, EnemySpeed = 3.6f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 2, LevelTime = 60, TargetHuntingCount = 2, EnemyIdleTime = 9, EnemySpeed = 3.65f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 3, LevelTime = 60, TargetHuntingCount = 3, EnemyIdleTime = 8, EnemySpeed = 3.7f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 4, LevelTime = 75, TargetHuntingCount = 4, EnemyIdleTime = 7, EnemySpeed = 3.75f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 5, LevelTime = 95, TargetHuntingCount = 5, EnemyIdleTime = 6, EnemySpeed = 3.8f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 6, LevelTime = 110, TargetHuntingCount = 6, EnemyIdleTime = 5, EnemySpeed = 3.85f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 7, LevelTime = 130, TargetHuntingCount = 7, EnemyIdleTime = 5, EnemySpeed = 3.9f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 8, LevelTime = 150, TargetHuntingCount = 8, EnemyIdleTime = 5, EnemySpeed = 3.95f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 9, LevelTime = 160, TargetHuntingCount = 9, EnemyIdleTime = 5, EnemySpeed = 4.0f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 10, LevelTime = 180, TargetHuntingCount = 10, EnemyIdleTime = 4, EnemySpeed = 4.05f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 11, LevelTime = 200, TargetHuntingCount = 10, EnemyIdleTime = 4, EnemySpeed = 4.1f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 12, LevelTime = 220, TargetHuntingCount = 10, EnemyIdleTime = 4, EnemySpeed = 4.15f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 13, LevelTime = 220, TargetHuntingCount = 10, EnemyIdleTime = 4, EnemySpeed = 4.2f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 14, LevelTime = 220, TargetHuntingCount = 10, EnemyIdleTime = 10, EnemySpeed = 4.25f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 15, LevelTime = 240, TargetHuntingCount = 10, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 16, LevelTime = 240, TargetHuntingCount = 11, EnemyIdleTime = 4, EnemySpeed = 2.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 17, LevelTime = 260, TargetHuntingCount = 12, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 18, LevelTime = 260, TargetHuntingCount = 13, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},		
		new LevelProperty() 
		{LevelNumber = 19, LevelTime = 280, TargetHuntingCount = 14, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},
		new LevelProperty() 
		{LevelNumber = 20, LevelTime = 280, TargetHuntingCount = 15, EnemyIdleTime = 3, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 320 , y = 1.5f, z = 352 },
			SpawnerPosition = new Vector3 {x = 277 , y = 2, z = 483 }
		},		
	};
	
	#region Local Variables
	AdmobManager AdMob;	
	/// <summary>
	/// Seconds left in the level. Start sets it from LevelTime and FixedUpdate lowers it, so it can
	/// end slightly below zero on the step that ends the level.
	/// </summary>
	private float time;
	/// <summary>
	/// Delay in seconds between the end of the level and the scene change. It is only counted down
	/// after levelComplate is set.
	/// </summary>
	private float waitTime = 1;
	LevelProperty currentLevelProperty = null;
	/// <summary>
	/// Set once, when the level ends, and never cleared here. That stops the countdown and the
	/// win/fail checks for the rest of the scene.
	/// </summary>
	private bool levelComplate = false;
	/// <summary>
	/// With isStarFailLevel, this marks which outcome is pending during the wait. Each flag is
	/// cleared as its handler is called, so each handler is called once.
	/// </summary>
	private bool isStartWinLevel = false;
	private bool isStarFailLevel = false;
	public GUISkin skin;  // scoreboard skin
	/// <summary>
	/// Holds the raw stored number, which can be above 20. OnGUI shows this value, not the
	/// LevelNumber of the entry in use.
	/// </summary>
	int currentLevel;	
	#endregion	
	
	void Start ()
	{
		if (AdMob==null)
			AdMob = gameObject.GetComponent<AdmobManager>();		
		
	    // Reading the level also reloads highScore from PlayerPrefs.
	    currentLevel = GetCurrentLevelFromPrefs();
		// Example: a stored 25 selects levelProperties[19], the level 20 settings, while a stored
		// 3 selects index 2.
		if(currentLevel >= 20)
		{
			currentLevelProperty = levelProperties[19];
		}
		else
		{
			currentLevelProperty = levelProperties[currentLevel-1];
		}
		if (currentLevelProperty!=null)
		{
			PrepareLevel(currentLevelProperty);
		}
		// Static fields keep their values across scene loads, so HuntedCount is set back to zero
		// here and progress from an earlier scene does not count.
		time = currentLevelProperty.LevelTime;
		TargetHuntingCount = currentLevelProperty.TargetHuntingCount;
		EnemyIdleTime = currentLevelProperty.EnemyIdleTime;
		EnemySpeed = currentLevelProperty.EnemySpeed;
		HuntedCount = 0;
		isStartWinLevel = false;
		isStarFailLevel = false;
	}	    
	

	/// <summary>
	/// Reads the stored level again instead of using the currentLevel field, then increments it and
	/// saves it. For example, a stored 3 becomes 4, so the next Start picks level 4.
	/// </summary>
	public void CompleteLevel()
	{
		int currentLevel = GetCurrentLevelFromPrefs();
		currentLevel++;
		PlayerPrefs.SetInt("rbtlvlcomplate", currentLevel);
		// highScore was just reloaded from the stored value, so this adds the round's score to it
		// and writes the sum back.
		highScore += currentScore;
		PlayerPrefs.SetInt("High Score", highScore);    
		// The interstitial is requested before the scene load, and both calls run in the same
		// step.
		AdMob.ShowInterstitialAd();		
		Application.LoadLevel("WinLevel");		
	}
	
	public void FailedLevel()
	{
		// Saves nothing, so the stored level stays the same and the next attempt repeats it.
		AdMob.ShowInterstitialAd();
		Application.LoadLevel("GameOver");		
	}

	/// <summary>
	/// Requires Spawner and Player to be assigned, since both are dereferenced.
	/// </summary>
	private void PrepareLevel(LevelProperty levelProp)
	{
		Spawner.transform.position =levelProp.SpawnerPosition;
		Player.transform.position = levelProp.PlayerPosition;
	}
	
	
	/// <summary>
	/// Returns the stored level. It defaults to 1 when the key has never been saved and turns a
	/// stored 0 into 1; any other value is returned as it is. It also refreshes highScore, keeping
	/// the field's current value as the fallback when no score is stored.
	/// </summary>
	public int GetCurrentLevelFromPrefs()
	{
		int level = PlayerPrefs.GetInt("rbtlvlcomplate", 1);
        highScore = PlayerPrefs.GetInt("High Score", highScore);  											// load the high score		
		if (level==0)
		{
			level++;
		}
		return level;
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime gives the fixed step length, so the countdown advances
	/// once per physics step.
	/// </summary>
	void FixedUpdate()
	{
		if(levelComplate == false)
		{
		  time = time - Time.deltaTime;								  // the scene is frame independent, the time is based on seconds
		  // The timeout is checked first. If time runs out on the same step that the target is
		  // reached, the level counts as failed.
		  if(currentLevelProperty != null && time <= 0)
		  {
				levelComplate = true;
				isStarFailLevel = true;
		  }
		  else if(currentLevelProperty != null && currentLevelProperty.TargetHuntingCount <= HuntedCount)
		  {
				levelComplate = true;
				isStartWinLevel = true;
		  }
		}
		if(levelComplate)
		{
			// Example: with the one-second wait and a 0.02 s fixed step, the scene changes about
			// 50 steps after the level ends.
			waitTime = waitTime - Time.deltaTime;
			if(isStarFailLevel && waitTime <=0)
			{
				isStarFailLevel = false;
				FailedLevel();
			}
			if(isStartWinLevel && waitTime <=0)
			{
				isStartWinLevel = false;
				CompleteLevel();
			}
		}
	}
	
	/// <summary>
	/// Rewrites the label style of the shared GUI.skin on every call, so the color, alignment and
	/// font size set here apply to all three labels.
	/// </summary>
	void OnGUI()
	{
		if (skin)
			GUI.skin = skin;
		GUI.skin.label.normal.textColor = Color.blue;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		
		// LEVEL		
		GUI.skin.label.fontSize = 30;
		GUI.Label (new Rect (20, 10, 300, 40), "LEVEL " + currentLevel.ToString());
		
		// the time  
		GUI.skin.label.fontSize = 30;
		// Shows the countdown rounded to whole seconds; for example, 59.7 shows as 60.
		GUI.Label (new Rect (20, 50, 300, 40), "REMAINED " + Mathf.Round(time).ToString());
		
		// TargetCount		
		GUI.skin.label.fontSize = 30;
		// Example: after two hunts on level 5 this shows "TARGET (2/5)".
		GUI.Label (new Rect (20, 90, 300, 40), string.Format("TARGET ({0}/{1})", HuntedCount.ToString(), TargetHuntingCount.ToString()));
	}
	
	
}

/// <summary>
/// Data holder for one row of the level table. GameManager reads its positions, LevelTime,
/// TargetHuntingCount, EnemyIdleTime and EnemySpeed.
/// </summary>
public class LevelProperty
{
	public Vector3 SpawnerPosition;
	public Vector3 PlayerPosition;
	public Vector3 EnemyPosition;
	public int LevelNumber;
	/// <summary>
	/// Time limit in seconds, counted down with Time.deltaTime.
	/// </summary>
	public int LevelTime;
	public string Mission;	
	public int TargetHuntingCount;	
	public int EnemyIdleTime;
	public float EnemySpeed;
}
