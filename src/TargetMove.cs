/*
 * Drives one spawned target through a timed life. While patience counts down it runs an entry
 * motion chosen by its type, and after that an exit motion that ends in removal. Start sets
 * per-type speed, patience and orientation. Update reads SpawnTargets for game speed, the sound
 * arrays and the shared occupied slots, and uses startSplash and endSplash so each phase's splash
 * fires once. Remove marks the slot free in SpawnTargets.occupied, then destroys the object, or
 * only the collider and this component for apples.
 */
using UnityEngine;

public class TargetMove : MonoBehaviour
{
	/// <summary>
	/// Values start at 1, so a field left at 0 matches no switch case and gets no motion.
	/// </summary>
	public enum TargetType
	{
		still = 1,
		fish = 2,
		balloon = 3,
		apple = 4,
		frog = 5,
		sack = 6,
		inflate = 7,
		floating = 8
 	};
	public TargetType type;
	/// <summary>
	/// Index into SpawnTargets.occupied that this target holds; Remove and a floating target with
	/// no life left clear it.
	/// </summary>
	[HideInInspector] public int thisPoint;
	/// <summary>
	/// Seconds left in the entry phase; Start sets 5 unless the type overrides it.
	/// </summary>
	[HideInInspector] public float patience;
	[HideInInspector] public bool wasDestroyed;
	/// <summary>
	/// Position used for fish ripples and splashes.
	/// </summary>
	[HideInInspector] public Transform butt;
	/// <summary>
	/// Balloon, apple and inflate targets are removed at zero or below; floating targets only free
	/// their slot.
	/// </summary>
	public int life;
	public GameObject ripplePrefab;
	public AudioClip croakSound;
	/// <summary>
	/// For fish, 0 rotates positively about z; 1 mirrors the model and rotates negatively.
	/// </summary>
	int direction;
	int randomSound;
	float targetSpeed;
	/// <summary>
	/// Inflate targets grow this from 0 toward 1 at one unit per second.
	/// </summary>
	float scale;
	Transform myTransform;
	GameObject model;
	bool startSplash;
	bool endSplash;
	bool croaked;
	Vector3 targetPosition;
	Vector3 startPos;
	SpawnTargets mainScript;

	void Start()
	{
		myTransform = transform;
		mainScript = Camera.main.GetComponent<SpawnTargets>();
		startPos = myTransform.position;
		patience = 5;
		switch(type)
		{
			case TargetType.fish:
				// The int overload excludes the upper bound, giving 0 or 1.
				direction = Random.Range(0, 2);
				targetSpeed = 20 * SpawnTargets.gameSpeed;
				patience = 2;
				if(direction == 0)
				{
					myTransform.Rotate(Vector3.forward * 45);
				}
				else
				{
					myTransform.Rotate(-Vector3.forward * 45);
					myTransform.localScale = new Vector3(-1 ,1 ,1);
				}
				break;
			case TargetType.balloon:
				myTransform.Rotate(Vector3.up * Random.Range(0, 360));
				targetSpeed = Random.Range(0.5f, 0.8f) * SpawnTargets.gameSpeed;
				renderer.material.SetColor("_Color", new Color(Random.Range(0.5f, 1), Random.Range(0.5f, 1), Random.Range(0.5f, 1), 1));
				break;
			case TargetType.frog:
				// startPos equals the current position, so the target y is 2 * startPos.y + 1.5: a
				// frog at y = -1 aims for y = -0.5, 1.5 units toward -z.
				targetPosition = myTransform.position + new Vector3(0, startPos.y + 1.5f, -1.5f);
				model = myTransform.Find("Frog").gameObject;
				model.animation.Play("Jump");
				break;
			case TargetType.apple:
				// Zero patience skips the entry phase, so the apple starts falling on its first
				// Update.
				patience = 0;
				targetSpeed = Random.Range(0.8f, 1) * SpawnTargets.gameSpeed;
				break;
			case TargetType.inflate:
				// Starts at zero size and grows in Update.
				myTransform.localScale = Vector3.zero;
				myTransform.Rotate(Vector3.up * Random.Range(0, 360));
				randomSound = Random.Range(0, mainScript.inflateSounds);
				audio.PlayOneShot(mainScript.inflateSound[randomSound]);
				patience = 1.5f;
				targetSpeed = Random.Range(0.5f, 0.8f) * SpawnTargets.gameSpeed;
				renderer.material.SetColor("_Color", new Color(Random.Range(0.5f, 1), Random.Range(0.5f, 1), Random.Range(0.5f, 1), 1));
				break;
			case TargetType.floating:
				patience = 15;
				break;
		}
	}

	void Update()
	{
		// Checked every frame in either phase.
		if(type == TargetType.balloon || type == TargetType.apple || type == TargetType.inflate)
		{
			if(life <= 0)
			{
				Remove();
			}
		}

		if(patience > 0)
		{
			// Patience can overshoot below zero by one frame's delta; the else branch treats any
			// value at or below zero as the exit phase.
			patience -= Time.deltaTime;
			switch(type)
			{
				case TargetType.still:
					if(myTransform.position.y < 0.98f)
					{
						myTransform.Translate(Vector3.up * Time.deltaTime);
					}
					break;
				case TargetType.fish:
					if(direction == 0)
					{
						myTransform.Rotate(Vector3.forward * Time.deltaTime * targetSpeed);
						if(!startSplash)
						{
							// eulerAngles.z wraps into 0–360; this fish starts at 45 and rising
							// past 80 fires the first splash.
							if(myTransform.eulerAngles.z > 80)
							{
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								startSplash = true;
							}
						} 
				    }
					else
					{
						myTransform.Rotate(-Vector3.forward * Time.deltaTime * targetSpeed);
						if(!startSplash)
						{
							// The mirrored fish starts at 315 (-45) and falling below 280 fires
							// its first splash.
							if(myTransform.eulerAngles.z < 280)
							{
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								startSplash = true;
							}
						} 	
					}
					break;
				case TargetType.balloon:
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					break;
				case TargetType.frog:
					if(!startSplash)
					{
						if(myTransform.position.y > 0)
						{
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
							startSplash = true;
						}
					}
					// Each frame closes about 2 * deltaTime of the remaining gap, so the jump
					// eases in.
					myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, 2 * Time.deltaTime);
					break;
				case TargetType.sack:
					if(myTransform.position.y > 4.5f)
					{
						myTransform.Translate(-Vector3.up * Time.deltaTime * 2 * SpawnTargets.gameSpeed);
					}
					break;
				case TargetType.inflate:
					if(scale < 1)
					{
						scale += Time.deltaTime;
						myTransform.localScale = new Vector3(scale, scale, scale);
						myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
					}
					break;
				case TargetType.floating:
					// -Vector3.left is +x in local space.
					myTransform.Translate(-Vector3.left * Time.deltaTime * SpawnTargets.gameSpeed * 0.5f);
					break;
			}
		}
		else
		{
			switch(type)
			{
				case TargetType.still:
					if(myTransform.position.y > -2)
					{
						myTransform.Translate(-Vector3.up * Time.deltaTime);
					}
					break;
				case TargetType.fish:
					if(direction == 0)
					{
						myTransform.Rotate(Vector3.forward * Time.deltaTime * targetSpeed);
						if(!endSplash)
						{
							// Rotation continues past 240 for the second splash and past 350 for
							// removal.
							if(myTransform.eulerAngles.z > 240)
							{
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								endSplash = true;
							}
						} 
				    	if(myTransform.eulerAngles.z > 350)
						{
							Remove();
						}
				    }
					else
					{
						myTransform.Rotate(-Vector3.forward * Time.deltaTime * targetSpeed);
						if(!endSplash)
						{
							if(myTransform.eulerAngles.z < 120)
							{
								randomSound = Random.Range(0, mainScript.splashSounds);
								audio.PlayOneShot(mainScript.splashSound[randomSound]);
								Instantiate(ripplePrefab, new Vector3(butt.position.x, 0.1f, butt.position.z), Quaternion.identity);
								endSplash = true;
							}
						} 
						// The mirrored path splashes below 120 and is removed below 10.
						if(myTransform.eulerAngles.z < 10)
						{	
							Remove();
						}	
					}
					break;
				case TargetType.balloon:
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					break;
				case TargetType.frog:
					// Set up once: replays the jump from its start and aims 4 units down and 4
					// toward -z.
					if(!croaked)
					{
						audio.PlayOneShot(croakSound);
						model.animation["Jump"].time = 0;
						model.animation.Play("Jump");
						targetPosition = myTransform.position + new Vector3(0, -4, -4);
						croaked = true;
					}
					// targetSpeed is never set for frogs in Start, so it counts up from 0 as a
					// delay; the frog moves only after about 0.2 seconds.
					if(targetSpeed < 0.2f)
					{
						targetSpeed += Time.deltaTime;
					}
					else
					{
						myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, 0.8f * Time.deltaTime);
					}
		
					if(!endSplash)
					{
						if(myTransform.position.y < -0.3f)
						{
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z-1.1f), Quaternion.identity);
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							endSplash = true;
						}
					}
					break;
				case TargetType.apple:
					if(!endSplash)
					{
						if(myTransform.position.y < -0.1f)
						{
							// Happens once as the apple passes below -0.1.
							if(collider)
							{
								Destroy(collider);
							}
							Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
							randomSound = Random.Range(0, mainScript.splashSounds);
							audio.PlayOneShot(mainScript.splashSound[randomSound]);
							endSplash = true;
						}
					}
					// Sinks to -0.2, then drifts along +x until x passes 15.
					if(myTransform.position.y > -0.2f)
					{
						myTransform.Translate(-Vector3.up * Time.deltaTime * targetSpeed);
					}
					else
					{
						myTransform.Translate(-Vector3.left * Time.deltaTime * 0.5f);
						if(myTransform.position.x > 15)
						{
							Remove();
						}
					}
					break;
				case TargetType.sack:
					myTransform.Translate(Vector3.up * Time.deltaTime * SpawnTargets.gameSpeed);
					if(myTransform.position.y > 10)
					{
						Remove();
					}
					break;
				case TargetType.inflate:
					// After detaching, the rise and spin happen in world terms rather than
					// relative to the former parent.
					myTransform.parent = null;
					myTransform.Translate(Vector3.up * Time.deltaTime * targetSpeed);
					myTransform.Rotate(Vector3.up * Time.deltaTime * 10);
					break;
				case TargetType.floating:
					myTransform.Translate(-Vector3.left * Time.deltaTime * SpawnTargets.gameSpeed * 0.5f);
					// Frees the slot but keeps drifting; the bounds check below removes it past x
					// = 15.
					if(life <= 0)
					{
						SpawnTargets.occupied[thisPoint] = false;
					}
					break;
			}
			// Applies to every type during the exit phase.
			if(myTransform.position.y <= -2 || myTransform.position.y > 20 || myTransform.position.x > 15)
			{
				Remove();
			}
		}
	}

	void Remove()
	{
		SpawnTargets.occupied[thisPoint] = false;
		// Apples keep their GameObject in the scene; only the collider and this script go.
		if(type != TargetType.apple)
		{
			Destroy(gameObject);
		}
		else
		{
			if(collider)
			{
				Destroy(collider);
			}
			Destroy(this);
		}
	}
}
