/*
 * Runs one timed level of a second game mode, with its own twenty-level table and spawn positions,
 * and with its progress saved under the key "rbtlvlcomplate2". Start maps the stored level to a
 * table entry, places the player and spawner, and copies the level's rules into fields.
 * FixedUpdate counts the time down, and one second after a timeout or after HuntedCount2 reaches
 * the target it loads "GameOver2" or "WinLevel2". The score is saved under the same "High Score"
 * key that GameManager uses, so both modes add to one stored total.
 */
using System.Collections.Generic;
using UnityEngine;
using  UnityEngine.UI;

public class GameManager2 : MonoBehaviour
{
	public GameObject Spawner= null;  // The spawner will follow the player around
	public GameObject Player = null;  // The player
	public int currentScore2= 0;      // Current Game Score
	public int highScore = 0;         // Game High Score

	/// <summary>
	/// Static counter shared by all instances. Start sets it to zero, and FixedUpdate and OnGUI
	/// read it.
	/// </summary>
	public static int HuntedCount2 = 0;// The total number og black cubes hunted so far
	public static int TargetHuntingCount2 = 0;  // The max number of cubes we should hunt in the current level

	/// <summary>
	/// Same names as in GameManager but separate fields, set from this class's table in Start.
	/// </summary>
	public static int EnemyIdleTime = 10; // The time during which enemy does not follow the player
	public static float EnemySpeed = 4.0f; // Enemy navigation speed

	public Text LevelTime;
	public Text Debug;
	public Text LevelText;
	public Text TargetcountText;

	/// <summary>
	/// Indexed by position: entry i serves level i+1, and stored levels of 20 or more reuse the
	/// last entry. Every row here shares one player position and one spawner position.
	/// </summary>
	static List<LevelProperty2> levelProperties = new List<LevelProperty2>()
	{
		new LevelProperty2() 
		{LevelNumber = 1, LevelTime = 60, TargetHuntingCount2 = 1, EnemyIdleTime = 10, EnemySpeed = 3.6f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 2, LevelTime = 60, TargetHuntingCount2 = 2, EnemyIdleTime = 9, EnemySpeed = 3.65f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 3, LevelTime = 60, TargetHuntingCount2 = 3, EnemyIdleTime = 8, EnemySpeed = 3.7f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 4, LevelTime = 75, TargetHuntingCount2 = 4, EnemyIdleTime = 7, EnemySpeed = 3.75f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 5, LevelTime = 95, TargetHuntingCount2 = 5, EnemyIdleTime = 6, EnemySpeed = 3.8f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 6, LevelTime = 115, TargetHuntingCount2 = 6, EnemyIdleTime = 5, EnemySpeed = 3.85f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 7, LevelTime = 135, TargetHuntingCount2 = 7, EnemyIdleTime = 5, EnemySpeed = 3.9f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 8, LevelTime = 150, TargetHuntingCount2 = 8, EnemyIdleTime = 5, EnemySpeed = 3.95f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 9, LevelTime = 170, TargetHuntingCount2 = 9, EnemyIdleTime = 5, EnemySpeed = 4.0f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 10, LevelTime = 190, TargetHuntingCount2 = 10, EnemyIdleTime = 4, EnemySpeed = 4.05f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 11, LevelTime = 200, TargetHuntingCount2 = 10, EnemyIdleTime = 4, EnemySpeed = 4.1f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 12, LevelTime = 220, TargetHuntingCount2 = 10, EnemyIdleTime = 4, EnemySpeed = 4.15f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 13, LevelTime = 240, TargetHuntingCount2 = 10, EnemyIdleTime = 4, EnemySpeed = 4.2f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 14, LevelTime = 250, TargetHuntingCount2 = 10, EnemyIdleTime = 10, EnemySpeed = 4.25f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 15, LevelTime = 250, TargetHuntingCount2 = 10, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 16, LevelTime = 250, TargetHuntingCount2 = 11, EnemyIdleTime = 4, EnemySpeed = 2.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 17, LevelTime = 270, TargetHuntingCount2 = 12, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 18, LevelTime = 270, TargetHuntingCount2 = 13, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},		
		new LevelProperty2() 
		{LevelNumber = 19, LevelTime = 280, TargetHuntingCount2 = 14, EnemyIdleTime = 4, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},
		new LevelProperty2() 
		{LevelNumber = 20, LevelTime = 280, TargetHuntingCount2 = 15, EnemyIdleTime = 3, EnemySpeed = 4.3f,
			PlayerPosition = new Vector3 {x = 370 , y = 2, z =  295 },
			SpawnerPosition = new Vector3 {x = 416 , y = 2, z = 387 }
		},		
	};
	
	#region Local Variables
	AdmobManager AdMob;	
	/// <summary>
	/// Seconds left, set from LevelTime in Start and lowered each physics step.
	/// </summary>
	private float time;
	/// <summary>
	/// One-second delay after the level ends, before the scene is loaded.
	/// </summary>
	private float waitTime = 1;
	LevelProperty2 currentLevelProperty = null;
	/// <summary>
	/// Set once when the level ends, which stops the countdown and the checks for the rest of the
	/// scene.
	/// </summary>
	private bool levelComplate = false;
	/// <summary>
	/// Pending-outcome flags. Each is cleared when its handler runs, so the scene load is requested
	/// once.
	/// </summary>
	private bool isStartWinLevel = false;
	private bool isStarFailLevel = false;
	public GUISkin skin;  // scoreboard skin
	/// <summary>
	/// Public and static, unlike the instance field in GameManager. The raw stored level is
	/// readable through the class name and keeps its value across scene loads until the next Start
	/// overwrites it.
	/// </summary>
	public static int currentLevel2;
	#endregion	
	
	void Start ()
	{
		if (AdMob==null)
			AdMob = gameObject.GetComponent<AdmobManager>();		
		
	    // Also reloads highScore from PlayerPrefs.
	    currentLevel2 = GetCurrentLevelFromPrefs();
		// Example: a stored 1 selects index 0, and a stored 30 selects index 19 while the display
		// still shows "LEVEL 30".
		if(currentLevel2 >= 20)
		{
			currentLevelProperty = levelProperties[19];
		}
		else
		{
			currentLevelProperty = levelProperties[currentLevel2-1];
		}
		if (currentLevelProperty!=null)
		{
			PrepareLevel(currentLevelProperty);
		}
		time = currentLevelProperty.LevelTime;
		TargetHuntingCount2 = currentLevelProperty.TargetHuntingCount2;
		EnemyIdleTime = currentLevelProperty.EnemyIdleTime;
		EnemySpeed = currentLevelProperty.EnemySpeed;
		// The static count would otherwise carry over from an earlier scene.
		HuntedCount2 = 0;
		isStartWinLevel = false;
		isStarFailLevel = false;
	}	    
	

	/// <summary>
	/// Uses a local variable that reads the saved value again; for example, a stored 7 is saved
	/// back as 8 under "rbtlvlcomplate2".
	/// </summary>
	public void CompleteLevel()
	{
		int currentLevel = GetCurrentLevelFromPrefs();
		currentLevel++;
		PlayerPrefs.SetInt("rbtlvlcomplate2", currentLevel);
		// highScore was just reloaded from the stored value, so this adds the round's score to it
		// and writes the sum back.
		highScore += currentScore2;
		PlayerPrefs.SetInt("High Score", highScore);    
		// The ad is requested before the load of "WinLevel2".
		AdMob.ShowInterstitialAd();		
		Application.LoadLevel("WinLevel2");		
	}
	
	/// <summary>
	/// Saves nothing, so the next attempt replays the same level.
	/// </summary>
	public void FailedLevel()
	{
		AdMob.ShowInterstitialAd();
		Application.LoadLevel("GameOver2");		
	}

	/// <summary>
	/// Spawner and Player must be assigned, because both are dereferenced.
	/// </summary>
	private void PrepareLevel(LevelProperty2 levelProp)
	{
		Spawner.transform.position =levelProp.SpawnerPosition;
		Player.transform.position = levelProp.PlayerPosition;
	}
	
	
	/// <summary>
	/// Returns 1 when nothing is stored and turns a stored 0 into 1. Values above 20 pass through
	/// unchanged, and Start clamps them.
	/// </summary>
	public int GetCurrentLevelFromPrefs()
	{
		int level = PlayerPrefs.GetInt("rbtlvlcomplate2", 1);
        // Reads the shared "High Score" key, so a total saved by the other mode is picked up here.
        highScore = PlayerPrefs.GetInt("High Score", highScore);  											// load the high score		
		if (level==0)
		{
			level++;
		}
		return level;
	}

	void FixedUpdate()
	{
		// Time.deltaTime here is the fixed step length.
		if(levelComplate == false)
		{
		  time -= Time.deltaTime;								  // the scene is frame independent, the time is based on seconds
		  // Timeout wins over a target reached on the same step.
		  if(currentLevelProperty != null && time <= 0)
		  {
				levelComplate = true;
				isStarFailLevel = true;
		  }
		  else if(currentLevelProperty != null && currentLevelProperty.TargetHuntingCount2 <= HuntedCount2)
		  {
				levelComplate = true;
				isStartWinLevel = true;
		  }
		}
		if(levelComplate)
		{
			// Example: with a 0.02 s step, the handler runs about 50 steps after the level ends.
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
	
	void OnGUI()
	{
		if (skin)
			GUI.skin = skin;
		// Red labels here, against blue in GameManager, drawn through the same shared GUI.skin.
		GUI.skin.label.normal.textColor = Color.red;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		
		// LEVEL		
		GUI.skin.label.fontSize = 30;
		GUI.Label (new Rect (20, 10, 300, 40), "LEVEL " + currentLevel2.ToString());
		
		// the time  
		GUI.skin.label.fontSize = 30;
		// Rounded to whole seconds; for example, 12.3 shows as 12.
		GUI.Label (new Rect (20, 50, 300, 40), "REMAINED " + Mathf.Round(time).ToString());
		
		// TargetCount		
		GUI.skin.label.fontSize = 30;
		// Example: "TARGET (3/5)" on level 5 after three hunts.
		GUI.Label (new Rect (20, 90, 300, 40), string.Format("TARGET ({0}/{1})", HuntedCount2.ToString(), TargetHuntingCount2.ToString()));
	}
	
	
}

/// <summary>
/// Row type for this mode's table. Start reads its positions, LevelTime, TargetHuntingCount2,
/// EnemyIdleTime and EnemySpeed.
/// </summary>
public class LevelProperty2
{
	public Vector3 SpawnerPosition;
	public Vector3 PlayerPosition;
	public Vector3 EnemyPosition;
	public int LevelNumber;
	/// <summary>
	/// Time limit in seconds.
	/// </summary>
	public int LevelTime;
	public string Mission2;	
	public int TargetHuntingCount2;	
	public int EnemyIdleTime;
	public float EnemySpeed;
}
