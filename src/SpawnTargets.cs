using UnityEngine;

public class SpawnTargets : MonoBehaviour
{	
	[HideInInspector]
	public int impactSounds;
	[HideInInspector]
	public int popSounds;
	[HideInInspector]
	public int stickSounds;
	[HideInInspector]
	public int foliageSounds;
	[HideInInspector]
	public int bounceSounds;
	[HideInInspector]
	public int splashSounds;
	[HideInInspector]
	public int inflateSounds;

	public static bool[] occupied;
	
	public static bool lostLife;
	public static bool gameOver;
	
	//banner + stats
	public static float hits;
	public static float chain;
	public static float shots;
	public static float timePlayed;
	public static float gameSpeed;
	public static float shootDelay;
	public static int bull;
	public static int kills;
	public static int score;
	public static int lives;
	public GUIStyle midGUI;
	public GUIStyle leftGUI;
	public GUIStyle rightGUI;
	
	public GameObject[] ambientLoops;
	public GameObject[] musicLoops;
	public GameObject[] targets;
	public GameObject targetButt;
	public GameObject opener;
	public GameObject targetBase;
	public GameObject hearts;
	
	//sound
	public AudioClip[] impactSound;
	public AudioClip[] popSound;
	public AudioClip[] stickSound;
	public AudioClip[] foliageSound;
	public AudioClip[] bounceSound;
	public AudioClip[] splashSound;
	public AudioClip[] inflateSound;
	public AudioClip gameOverSound;
	public AudioClip cheerSound;
	public AudioClip GUISound;
	public AudioClip menuSound;
	
	//logic
	GameObject[] spawnPoints;
	GameObject newTarget;
	GameObject newButt;
	GameObject newOpener;
	int ambientLoop;
	int spawnCount;
	int nextPoint;
	int GUICount;

	float longestChain;
	float countDown;
	float accuracy;
	float GUITimer;
	float startDelay;
	
	bool newHigh;
	bool newPlayed;
	bool ended;

	string showScore;
	
	TargetMove newScript;

	
	// Use this for initialization
	void Start ()
	{
		//determine the ambience based on stage
		switch (_PlayerStats.levelPlaying)
		{
		case 1:
		case 3:
		case 4:
		case 9:
			// Ambience loop 1 for stages 1, 3, 4 and 9; every other stage keeps loop 0.
			ambientLoop = 1;
			break;
		}
		
		//initialise
		lostLife = false;
		gameOver = false;
		
		hits = 0;
		bull = 0;
		shots = 0;
		chain = 0;
		score = 0;
		kills = 0;
		lives = 3;
		gameSpeed = 1f;
		timePlayed = 0;
		GUICount = 1;
		startDelay = 2;
		
		shootDelay = 0;
		
		//find spawn points
		spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
		spawnCount = spawnPoints.Length;
		occupied = new bool [spawnCount];
		
		//audio
		impactSounds = impactSound.Length;
		popSounds = popSound.Length;
		stickSounds = stickSound.Length;
		foliageSounds = foliageSound.Length;
		bounceSounds = bounceSound.Length;
		splashSounds = splashSound.Length;
		inflateSounds = inflateSound.Length;
		
		//start ambience and music
		ambientLoops[ambientLoop].SetActive(true);
		musicLoops[Random.Range(0, musicLoops.Length)].SetActive(true);
		
		//remove any previous music still going
		newTarget = GameObject.FindGameObjectWithTag("Music");
		if (newTarget)
		{
			DestroyImmediate(newTarget);
		}
		
		//save
		_PlayerStats.Load ();
		// Counts a game as played on stage start, so stages quit early still count.
		_PlayerStats.gamesPlayed ++;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		//wait until level has transitioned
		if (startDelay > 0)
		{
			startDelay -= Time.deltaTime;
			return;
		}
		
		//don't update once level is over
		if (ended)
		{
			return;
		}
		
		//immediatley stop the level time when over or give stats time to animate
		if (gameOver)
		{
			// Level time stops counting here because this returns before timePlayed is advanced.
			GUITimer += (Time.deltaTime * 1.2f);
			
			//play sound at each stage of the GUI animation
			if ((int)GUITimer > 1 && (int)GUITimer > GUICount && GUICount < 6)
			{
				GUICount ++;
				audio.PlayOneShot(GUISound);
			}
			
			//piece of evidence that people might actually play the game
			if (GUITimer >= 7 && newHigh && !newPlayed)
			{
				newPlayed = true;
				audio.PlayOneShot(cheerSound);
			}
			
			// Past 8 the panel stops animating; OnGUI keeps drawing it and shows the OK and RETRY
			// buttons from 8.
			if (GUITimer > 8)
			{
				ended = true;
			}
			
			return;
		}
		
		//replenish bar
		timePlayed += Time.deltaTime;
		shootDelay -= (Time.deltaTime * _PlayerStats.bowSpeed);
		
		//remove life
		if (lostLife)
		{
			chain = 0;
			lives --;
			lostLife = false;
		}
		
		//check for chain
		if (chain > longestChain)
		{
			longestChain = chain;
		}
		
		//gam over
		if (lives <= 0)
		{
			audio.PlayOneShot(gameOverSound);
			gameOver = true;
			LoadNextScene.showingStats = true;
			hearts.SetActive(false);
			
			UpdateStats();
		}
		
		//countdown for spawning
		if (countDown > 0)
		{
			countDown -= Time.deltaTime * gameSpeed;
			return;
		}
		
		//pick point
		nextPoint = Random.Range(0, spawnCount);
		
		//check point is unoccupied
		if (occupied[nextPoint])
		{
			// Gives up for this frame and retries next frame, so with every point taken no target
			// spawns until one frees.
			return;
		}

		CreateTarget();
	}
	
	void CreateTarget()
	{
		//create new target
		newTarget = Instantiate(targets[_PlayerStats.levelPlaying], spawnPoints[nextPoint].transform.position, Quaternion.identity) as GameObject;
		newScript = newTarget.GetComponent<TargetMove>();
		
		//determine if a base is required
		switch (_PlayerStats.levelPlaying)
		{
		case 0:
		case 1:
		case 3:
		case 5:
		case 6:
		case 9:
			CreateButt();
			break;
		}
		
		//start moving target
		switch (_PlayerStats.levelPlaying)
		{			
		case 1: //dunk
			// The dunk target is handed the button created just above, since stage 1 always builds
			// one.
			newScript.butt = newButt.transform; //picks target
			break;
		case 0: //goals
		case 6: //darts
			CreateBase();
			OpenTrapDoor();
			break;
		case 7: //tower
			break;
		case 8: //balloons
			// Balloons are parented to the spawn point so they follow it.
			newTarget.transform.parent = spawnPoints[nextPoint].transform;
			break;

		}
		
		//store the target's point data for when popped
		newScript.thisPoint = nextPoint;
		
		//signal all is well and spawning can carry on
		countDown = 5;
		// Marks the point taken until the target frees it through thisPoint; Update skips any
		// frame whose random pick lands on a taken point.
		occupied[nextPoint] = true;
	}
	
	void CreateButt()
	{
		//create a button to indicate where the target should go
		newButt = Instantiate(targetButt, spawnPoints[nextPoint].transform.position - Vector3.forward * 0.5f, Quaternion.identity) as GameObject;
		
		//move it into position relative to the level
		switch (_PlayerStats.levelPlaying)
		{
		case 0: //goals
		case 6: //darts
			newButt.transform.Translate(new Vector3(0,0.5f,0.45f));
			newButt.transform.Rotate(-Vector3.left * 15);
			break;
		case 1: //dunk
			newButt.transform.Translate(new Vector3(0,-1.5f,0.45f));
			break;
		case 5: //scale
			newButt.transform.Translate(new Vector3(0,-2,0.35f)); 
			break;
		case 9: //flick
			newButt.transform.Translate(new Vector3(0,1,0.45f));	
			newButt.transform.Rotate(-Vector3.left * 15);
			break;
		}
		
		//attach it to the spawned target model
		if (_PlayerStats.levelPlaying != 3)
		{
			newButt.transform.parent = newTarget.transform;
		}
		else //frog special case fits better under his sheild
		{
			// The frog target must contain a child "Frog" with a child "FrogBody", or this lookup
			// fails.
			newButt.transform.parent = newTarget.transform.Find("Frog").transform.Find("FrogBody").transform;
		}
	}
	
	void CreateBase()
	{
		//for each stage move the base vertically
		//and then attach it to target
		newButt = Instantiate(targetBase, spawnPoints[nextPoint].transform.position - Vector3.forward * 0.5f, Quaternion.identity) as GameObject;
		newButt.transform.Translate(new Vector3(0, 0,0.5f));
		newButt.transform.parent = newTarget.transform;
	}
	
	
	void OpenTrapDoor()
	{
		newOpener = Instantiate(opener, spawnPoints[nextPoint].transform.position, Quaternion.identity) as GameObject;
		newOpener.rigidbody.AddForce(new Vector3(Random.Range(-20,20), Random.Range(700,1100), Random.Range(-20,20)));
		// The trap-door piece is launched upward and removed after two seconds.
		Destroy(newOpener, 2);
	}
	
	void UpdateStats()
	{
		// With no shots this is 0/0 and gives NaN, which the panel never shows because hits equals
		// shots in that case.
		accuracy = (hits / shots) * 100;
		
		// The stage's score must beat the stored best strictly; a tie is not a new high score.
		if (score > _PlayerStats.highScore[_PlayerStats.levelPlaying])
		{
			newHigh = true;
			_PlayerStats.highScore[_PlayerStats.levelPlaying] = score;
		}
		
		_PlayerStats.shotsFired += shots;
		_PlayerStats.shotsHit += hits;
		_PlayerStats.targetsDestroyed += kills;
		_PlayerStats.bullsHit += bull;
		_PlayerStats.timePlayed += timePlayed;
		// Lifetime accuracy is recomputed from lifetime totals rather than averaging per-stage
		// accuracy.
		_PlayerStats.accuracy = (_PlayerStats.shotsHit / _PlayerStats.shotsFired) * 100;
		_PlayerStats.hasPlayed[_PlayerStats.levelPlaying] = 1;
		
		if (longestChain > _PlayerStats.longestChain)
		{
			_PlayerStats.longestChain = longestChain;
		}
		
		_PlayerStats.Save();
	}
	
	void OnGUI ()
	{
		//adjust to aspect ratio
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 480f, Screen.height / 320f, 1));
		GUI.color = new Color(1,1,1, LoadNextScene.textAlpha);
		
		//create score of six figures
		showScore = score.ToString();
		while (showScore.Length < 6)
		{
			showScore = "0" + showScore;
		}
		
		//game over
		if (gameOver)
		{
			//little bit dramatic - but theres no music
			if (GUITimer > 1)
			{
				GUI.Label(new Rect(0,10,480,40),"STAGE OVER", midGUI);
			}
			if (GUITimer > 2)
			{
					GUI.Label(new Rect(100,60,200,40),"Targets Hit", leftGUI);
			}
			if (GUITimer > 3)
			{
				GUI.Label(new Rect(100,90,200,40),"Bull's Eyes", leftGUI);
			}
			if (GUITimer > 4)
			{
				GUI.Label(new Rect(100,120,200,40),"Longest Chain", leftGUI);
			}
			if (GUITimer > 5)
			{
				GUI.Label(new Rect(100,150,200,40),"Accuracy", leftGUI);
			}
			if (GUITimer > 6)
			{
				GUI.Label(new Rect(100,180,200,40),"Final Score", leftGUI);
			}
			if (GUITimer > 2)
			{
				GUI.Label(new Rect(180,60,200,40),kills.ToString(), rightGUI);
			}
			if (GUITimer > 3)
			{
				GUI.Label(new Rect(180,90,200,40),bull.ToString(), rightGUI);
			}
			if (GUITimer > 4)
			{
				GUI.Label(new Rect(180,120,200,40),longestChain.ToString(), rightGUI);
			}
			if (GUITimer > 5)
			{
				// Equal hits and shots cover both a perfect run and no shots at all, which are
				// told apart by shots.
				if (hits == shots)
				{
					if (shots > 0)
					{
						GUI.Label(new Rect(180,150,200,40),"100%", rightGUI);
					}
					else
					{
						GUI.Label(new Rect(180,150,200,40),"0%", rightGUI);
					}
				}
				else
				{
					// Shows the whole-number part by cutting the text, e.g. 47.5 becomes "47%" and
					// 8.3 becomes "8%".
					if (accuracy >= 10)
					{
						GUI.Label(new Rect(180,150,200,40),accuracy.ToString().Substring(0,2) + "%", rightGUI);
					}
					else
					{
						GUI.Label(new Rect(180,150,200,40),accuracy.ToString().Substring(0,1) + "%", rightGUI);
					}
				}
			}
			if (GUITimer > 6)
			{
				// Gold above goldScore, silver above silverScore, bronze otherwise; the colour is
				// reset to white right after.
				if (score > _PlayerStats.goldScore)
				{
					GUI.color = new Color(1,1,0, LoadNextScene.textAlpha);
				}
				else if (score > _PlayerStats.silverScore)
				{
					GUI.color = new Color(0.4f,0.4f,0.4f, LoadNextScene.textAlpha);
				}
				else
				{
					GUI.color = new Color(0.6f,0.4f,0.2f, LoadNextScene.textAlpha);
				}
				GUI.Label(new Rect(180,180,200,40),showScore, rightGUI);
			}
			GUI.color = new Color(1,1,1, LoadNextScene.textAlpha);
			
			if (GUITimer > 7)
			{
				if (newHigh)
				{
					GUI.Label(new Rect(0,230,480,40),"New High Score!", midGUI);
				}
				else
				{
					GUI.Label(new Rect(0,230,480,40),"Play again to beat your highscore!", midGUI);
				}
			}
			
			if (GUITimer >= 8)
			{
				//return to level select
				if (GUI.Button(new Rect(150,280, 80,40), "OK", leftGUI ) &&  !LoadNextScene.loading)
				{
					LoadNextScene.Load("LevelSelect");
					audio.PlayOneShot(menuSound);
				}
				//reload this level
				if (GUI.Button(new Rect(270,280,80,40), "RETRY", rightGUI) && !LoadNextScene.loading)
				{
					LoadNextScene.Load(LoadNextScene.nextScene);
					audio.PlayOneShot(menuSound);
				}
			}
		}
		else //normal
		{
			GUI.Label(new Rect(0,10,480,40),showScore, midGUI);
			if (shootDelay > 0)
			{
				GUI.Label(new Rect(0,40,480,40), ": Reloading :", midGUI);
			}
		}
	}
}
