/*
 * Drives a side-scrolling jetpack character and its underwater ice-breaking sequence. In normal
 * play, LateUpdate accelerates the body forward each frame, adds upward thrust while input is
 * held, and caps speed with a limit that grows the longer the run lasts. Any collision outside
 * water starts Die. Respawn then returns the player to the last checkpoint or the start position
 * and resets level movers and spawned objects. Under water, three ice hits trigger EnterAscension
 * and the delayed launch. Clones send checkpoints to realPlayer and die when it dies, and cloud
 * counts and the highest level reached are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	public ParticleSystem jetpackParticleSystem ;
	/// <summary>
	/// Recomputed every non-underwater LateUpdate as 2 + elapsed^0.65, so this starting value only
	/// holds until the first frame.
	/// </summary>
	float maxVel = 0.25f;
	public bool alive = true;
	public Vector3 startPos;
	public float timeStarted;
	public float timeDied;
	public GameObject poofPrefab;
	public AudioClip poofClip;
	float nextCanDie;

	public SpriteRenderer spriteRenderer;
	public SpriteRenderer drowningSpriteRenderer;

	public float vel;
	public bool invincible = false;
	MoveStuff[] moveableLevelItems;
	public bool underwater = false;

	public bool ascension = false;
	public AudioClip iceThumpSound;
	public AudioClip ascensionMusic;
	public AudioSource iceCrackleAudioSource;
	public GameObject ascensionGlow;
	bool earned100Secs = false;

	/// <summary>
	/// A clone with a real player passes the checkpoint on, so the respawn point lives on the real
	/// player.
	/// </summary>
	public void SetCheckpoint (CheckpointTrigger cpTrigger) {
		if(this.isClone && realPlayer != null) {
			realPlayer.SetCheckpoint (cpTrigger);
		} else {
			checkpointTrigger = cpTrigger;
		}
	}

	public bool isClone = false;
	public Player realPlayer = null; // for clone players only

	CheckpointTrigger checkpointTrigger;

	/// <summary>
	/// Resetting timeStarted restarts the growing speed cap at 2. nextCanDie gives a 0.5 s window
	/// in which Die shows the poof but does not kill.
	/// </summary>
	public void Respawn () {
		timeStarted = Time.time;
		rigidbody2D.fixedAngle = true;
		transform.localRotation =  Quaternion.Euler (Vector3.zero);
		rigidbody2D.velocity = new Vector2 (0, 0);

		//if checkpoint active, spawn at that point, otherwise go to level start
		if (checkpointTrigger == null) {
			transform.position = startPos;	
		} else {
			transform.position = checkpointTrigger.transform.position;
		}

		rigidbody2D.velocity = new Vector2 (0, 0);

		spriteRenderer.enabled = true;
		alive = true;
		nextCanDie = Time.time + 0.5f;
		rigidbody2D.gravityScale = 1.5f;

		jetpackParticleSystem.enableEmission = true;

		// Needs moveableLevelItems, which is filled in Start before Start calls Respawn.
		ResetLevel ();
	}

	private void ResetLevel() {
		foreach (MoveStuff mover in moveableLevelItems) {
			mover.Reset();
		}

		SpawnedObject[] spawned = FindObjectsOfType(typeof(SpawnedObject)) as SpawnedObject[];
		foreach(SpawnedObject so in spawned) {
			so.Reset ();
		}
	}

	void Start () {		
		startPos = transform.position;
		jetpackParticleSystem.renderer.sortingLayerName = "Particles";
		Application.targetFrameRate = 60;

		// Must run before Respawn below, because ResetLevel iterates this array.
		moveableLevelItems = FindObjectsOfType(typeof(MoveStuff)) as MoveStuff[];

		Respawn ();

		if(Application.loadedLevelName == "Level1") {
			PlayerPrefs.SetFloat ("LastTimeStartedStory", TimeHelper.EpochTime());
		}
	}

	bool canControl() {
		
		return Time.time > nextCanControl;
	}

	bool isPressing() {
		bool isOuyaButtonDown = OuyaExampleCommon.GetButton( OuyaSDK.KeyEnum.BUTTON_O, OuyaExampleCommon.Player );
		// Any one of Fire1, Jump, a screen touch or the Ouya O button counts as pressing.
		return Input.GetButton ("Fire1") || Input.GetButton("Jump") || Input.touchCount > 0 || isOuyaButtonDown;
	}
	bool hasCloudKey = false; // caching
	float nextCanControl = 0f;
	bool useSlowMo = false;
	float timeEnteredAscension = 0f;
	/// <summary>
	/// Control is released at once and gravity drops to 0.5. In slow-mo the entry time is taken
	/// from real time, because Time.time is scaled.
	/// </summary>
	void EnterAscension () {
		rigidbody2D.gravityScale = 0.5f;
		rigidbody2D.velocity = new Vector2 (0f, 0f);
		
		heartBeatSound.Stop ();
		heartBeatSound.loop = true;

		rigidbody2D.fixedAngle = true;
		rigidbody2D.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
		DelayControlBy (0f);
		ascension = true;
		
		if(useSlowMo) {
			Time.timeScale = 0.25f;
		}

		timeEnteredAscension = Time.realtimeSinceStartup;

		iceCrackleAudioSource.Play ();

		Camera2D cam = Camera.main.GetComponent<Camera2D> ();
		if (cam != null) {
			cam.Shake (2.2f);
		}

		StartCoroutine ("ResetTimeAfterAscension");
	}

	/// <summary>
	/// Waits 2.5 real seconds only in slow-mo, then fires ice shards, tints the sprites yellow and
	/// launches the body at (1, 50) with the ascension music played once.
	/// </summary>
	IEnumerator ResetTimeAfterAscension() {
		if(useSlowMo) {
			while(Time.realtimeSinceStartup < timeEnteredAscension + 2.5f) {
				yield return null;
			}
		}
		
		if(useSlowMo) {
			Time.timeScale = 1;
		}
		
		IceShardTosser ist = GetComponentInChildren<IceShardTosser>();
		ist.FireFromPlayer(this);
		
		ascensionGlow.renderer.enabled = true;
		spriteRenderer.renderer.material.color = Color.yellow;
		drowningSpriteRenderer.renderer.material.color = Color.yellow;
		jetpackParticleSystem.enableEmission = true;
		
		spriteRenderer.enabled = true;
		drowningSpriteRenderer.enabled = false;

		// The dude bursts through the ice and starts flying!
		rigidbody2D.velocity = new Vector2 (1f, 50f);
		heartBeatSound.audio.clip = this.ascensionMusic;
		heartBeatSound.Play ();
		heartBeatSound.loop = false;
	}

	int timesHitIce = 0;
	float nextCanHitIce = 0f;
	public AudioSource heartBeatSound;

	void OnCollisionEnter2D(Collision2D other) {
		if(underwater) {
			// The 0.25 s nextCanHitIce gap lets one bounce count as only one hit.
			if(other.collider.CompareTag("Ice") && Time.time > nextCanHitIce) {
				DelayControlBy(0.5f);
				audio.PlayOneShot(iceThumpSound);
				rigidbody2D.velocity = new Vector2(0, -4.5f);
				rigidbody2D.transform.localEulerAngles = new Vector3 (0, 0, 90);
				rigidbody2D.angularVelocity = 0f;
				rigidbody2D.AddTorque (-0.25f);

				timesHitIce++;

				nextCanHitIce = Time.time + 0.25f;
				// timesHitIce goes 1, 2, 3 and picks the message at that index. At 3, which is
				// Length - 1, the ice collider is switched off and ascension begins.
				underwaterTextMesh.text = underwaterMessages[timesHitIce];

				if(timesHitIce >= underwaterMessages.Length - 1) {
					other.collider.enabled = false;

					EnterAscension ();
				}
			}
		} else {
			if(ascension) {
				audio.Play ();
			}
			
			// Outside water every collision kills unless the player is already dead or invincible.
			if (alive && !invincible) {
				StartCoroutine("Die");
			}	
		}
	}

	string[] underwaterMessages = new string[]{"", "I have to break through the ice.", "One last try...", ""};
	
	bool underWaterInit = false;
	TextMesh underwaterTextMesh;

	Vector3 drowningSpriteStartLocalPos;
	void UnderwaterUpdate() {
		// While time is slowed, the body is held still and no other underwater logic runs.
		if(Time.timeScale != 1) {
			rigidbody2D.velocity = new Vector2 (0, 0);
			return;
		}

		// Runs once, on the first underwater frame: it shows the drowning sprite, sets near-zero
		// gravity and frees rotation.
		if(!underWaterInit) {
			GameObject textMesh = GameObject.Find ("underwaterTextMesh");
			if(textMesh != null) {
			underwaterTextMesh = textMesh.GetComponent<TextMesh>();
			}
			timesHitIce = 0;
			rigidbody2D.gravityScale = 0.01f;
			spriteRenderer.enabled = false;
			drowningSpriteRenderer.enabled = true;
			jetpackParticleSystem.enableEmission = false;
			rigidbody2D.fixedAngle = false;
			rigidbody2D.angularVelocity = 0f;
			rigidbody2D.AddTorque (-0.25f);
			underWaterInit = true;
			this.drowningSpriteStartLocalPos = drowningSpriteRenderer.transform.localPosition;
		}
		// Parsed as (pressing and allowed) or ascension, so ascension thrusts without input.
		// Upward gain per second is 1*(1+hits); after two hits that is 3. In ascension it is
		// 15*(1+hits). Both are capped at 6.
		if(isPressing() && canControl() || this.ascension) {

			float maxVel = 6.0f;
			
			if(ascension) {
				rigidbody2D.velocity += new Vector2 (0, 
				                                     Time.deltaTime * 15f * (1 + timesHitIce));
			} else {
				rigidbody2D.velocity += new Vector2 (0, 
				                                     Time.deltaTime * 1f * (1 + timesHitIce));
			}
			
			
			if(rigidbody2D.velocity.magnitude > maxVel) {
				rigidbody2D.velocity = maxVel * rigidbody2D.velocity.normalized;
			}

			if(rigidbody2D.velocity.y > 0 && !this.ascension) {
				rigidbody2D.transform.localEulerAngles = new Vector3 (0, 0, 90);
				this.drowningSpriteRenderer.enabled = false;
				this.spriteRenderer.enabled = true;
			}
		} else {
			if(!this.ascension) {
				this.drowningSpriteRenderer.enabled = true;
				this.spriteRenderer.enabled = false;
				
				Vector3 wiggle = new Vector3(0f, 0f, 0f);
				// Each axis is offset by 0.02*r*0.01 - 0.01 with r in 0..100, which gives a jitter
				// between -0.01 and 0.01.
				wiggle.x += 0.02f * UnityEngine.Random.Range(0f, 100f)*0.01f - 0.01f;
				wiggle.y += 0.02f * UnityEngine.Random.Range(0f, 100f)*0.01f - 0.01f;
				
				this.drowningSpriteRenderer.transform.localPosition = this.drowningSpriteStartLocalPos + wiggle;
			}
		}

		//stay in middle
	  if(ascension) {
			// Horizontal speed follows sin(Time.time), so the player sways within ±1 around the
			// middle.
			rigidbody2D.velocity = new Vector2(Mathf.Sin (Time.time), rigidbody2D.velocity.y);
		}
	}


	void OnTriggerEnter2D(Collider2D other) {
		CameraTrigger cameraTrigger = other.gameObject.GetComponent<CameraTrigger> ();
		// Camera triggers take precedence. A level-end trigger switches this collider off, and
		// EnableCollider turns it back on 4 s later.
		if (cameraTrigger != null) {
			cameraTrigger.Fire ();
		} else {
			LevelEndTrigger levelEndTrigger = other.gameObject.GetComponent<LevelEndTrigger>();
			if(levelEndTrigger != null) {
				collider2D.enabled = false;
				StartCoroutine(EnableCollider(4f));
				levelEndTrigger.FireWithPlayer(this);
			}
		}
	}
	
	IEnumerator EnableCollider(float delay) {
		yield return new WaitForSeconds (delay);
		collider2D.enabled = true;
		yield return null;
	}

	/// <summary>
	/// The poof is spawned and the jetpack stopped even inside the grace window. Only past
	/// nextCanDie is alive cleared, and that halts LateUpdate.
	/// </summary>
	IEnumerator Die() {

		Instantiate (poofPrefab, transform.position, Quaternion.Euler (Vector3.zero));
		jetpackParticleSystem.enableEmission = false;
		
		if (Time.time > nextCanDie) {
			audio.Play ();
			rigidbody2D.gravityScale = 0f;
			rigidbody2D.velocity = new Vector2 (0, 0);
			
			alive = false;
			spriteRenderer.enabled = false;
			timeDied = Time.time;



		} else {
			Debug.Log ("Was about to die, but we prevented that");
		}

		yield return null;
	}

	void LateUpdate () {
		if (!alive) {
			return;
		}
		// A clone dies as soon as its real player is dead.
		if (realPlayer != null && !realPlayer.alive) {
			StartCoroutine (Die ());
		}

		if (underwater) {
			UnderwaterUpdate ();
		} else {
			// 100 secs achiev
			if (!earned100Secs && (Time.time - timeStarted) >= 100) {
				AchievementManager.EarnAchievement ("Fly100");
				earned100Secs = true;		
			}
			bool isPress = isPressing ();
			// Pressing cancels a half-speed time scale.
			if (isPress && Time.timeScale == 0.5f) {
				Time.timeScale = 1f;
			}
			// At 60 fps, 60*(1/60) adds 1 unit of forward speed per frame before the cap is
			// applied.
			rigidbody2D.velocity += (Application.targetFrameRate * Time.deltaTime * new Vector2 (1, 0));

			if (rigidbody2D.velocity.magnitude > maxVel) {
				rigidbody2D.velocity = maxVel * rigidbody2D.velocity.normalized;
			}

			if (isPress) {
				rigidbody2D.velocity += (Application.targetFrameRate * Time.deltaTime * new Vector2 (0, 1));
				// Horizontal speed is damped by 3*vx per second while thrusting.
				rigidbody2D.velocity -= rigidbody2D.velocity.x * Time.deltaTime * new Vector2(3f, 0);

				jetpackParticleSystem.enableEmission = true;
			}

			// Tilt is 4*atan(vy/vx). When vy equals vx that is 4*0.785, about 3.1 degrees. When
			// both are zero, 0/0 is NaN, so the tilt is forced to 0.
			float rotation = 4 * Mathf.Atan (rigidbody2D.velocity.y / rigidbody2D.velocity.x);
			if (float.IsNaN(rotation)) {
				rotation = 0;
			}
			transform.localRotation = Quaternion.Euler (0f, 0f, rotation);

			maxVel = 2 + Mathf.Pow ((Time.time - timeStarted), 0.65f);
			vel = rigidbody2D.velocity.magnitude;
		}
	}

	public void CollectCloud() {
		int clouds = 0;
		// The first collection, with no stored key, writes 1 and reports no achievement.
		if (!hasCloudKey && !PlayerPrefs.HasKey ("clouds")) {
			PlayerPrefs.SetInt ("clouds", 1);
			this.hasCloudKey = true;
		} else {
			clouds = PlayerPrefs.GetInt ("clouds");
			clouds++;
			PlayerPrefs.SetInt ("clouds", clouds);

			// Progress goes to the lowest tier not yet passed: 1500 clouds reports 1500/3000 for
			// Cloud3000. Above 5000 nothing is reported.
			if(clouds <= 1000) {
				AchievementManager.EarnPartialAchievement ("Cloud1000", clouds, 1000);
			} else if(clouds <= 3000) {
				AchievementManager.EarnPartialAchievement ("Cloud3000", clouds, 3000);
			} else if(clouds <= 5000) {
				AchievementManager.EarnPartialAchievement ("Cloud5000", clouds, 5000);
			}
			this.hasCloudKey = true;
		}
	}

	void DelayControlBy(float time) {
		Debug.Log ("set DelayControlBy with " + time);
		// canControl stays false until Time.time passes this moment.
		this.nextCanControl = Time.time + time;
	}

	void OnLevelWasLoaded (int level) {
		System.DateTime now = System.DateTime.UtcNow;
		System.DateTime origin = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		long timestamp = System.Convert.ToInt64((now - origin).TotalSeconds);

		Debug.Log (timestamp);

		string s = Application.loadedLevelName;
		string levelNum = string.Empty;

		if(s == "Level1") {
			AchievementManager.StartNewGame();
		}

		// Names starting with "Lev" give their level number: six characters like "Level7" give
		// "7", and longer ones like "Level12" give their last two characters, "12".
		if(s[0] == 'L'
		   && s[1] == 'e'
		   && s[2] == 'v') {
			if(s.Length == 6) {
				levelNum = new string(s[s.Length - 1], 1);
			} else {
				levelNum = new string(s[s.Length - 2], 1) + new string(s[s.Length - 1], 1);
			}
			
			int highestLevel = int.Parse(levelNum);
			if(PlayerPrefs.HasKey("HighestLevelPlayed")) {
				int previousHighest = PlayerPrefs.GetInt("HighestLevelPlayed");
				// HighestLevelPlayed only ever keeps the larger value.
				if(highestLevel <= previousHighest) {
					highestLevel = previousHighest;
				}
			}
			Debug.Log ("highest level played is now " + highestLevel);
			PlayerPrefs.SetInt("HighestLevelPlayed", highestLevel);
		}

	}
}
