using UnityEngine;

public class CombatManager : MonoBehaviour
{
	// Regular boss shooting variables
    public Transform FrontLaserOrigin;
    public Transform RightLaserOrigin;

	// Only add this stuff for Phase 3
	public Transform BackLaserOrigin;
    public Transform LeftLaserOrigin;
    public Transform FrontRightLaserOrigin;
    public Transform FrontLeftLaserOrigin;
    public Transform BackRightLaserOrigin;
    public Transform BackLeftLaserOrigin;
    public Rigidbody LaserPrefab;
    public float LaserSpeed = 20.0f;

    private float lastFired;
	public float StageOneFireRate = 12.0f;    
	public float StageTwoFireRate = 12.0f;
    public float StageThreeFireRate = 12.0f;
	public AudioClip SoundToPlay;
	public float Volume;

	// Rotate bubbles in place
	public float SpinSpeed = 5.0f;

	private AudioSource audioSource;

	// Health stuff
	private int FightStage;
	private HealthManager hm; 
	public Transform Player; 

	// Ending song stuff
	private MusicManager mm;
	bool alreadyPlayed;
    public GameObject FinalSound;

    // Use this for initialization
    void Start()
	{
		FightStage = 0;
		hm = GetComponent<HealthManager>();
		audioSource = GetComponent<AudioSource>();
		mm = GameObject.Find("MusicManager").GetComponent<MusicManager>();

		alreadyPlayed = false;
	}

	// Update is called once per frame
	/*
		Fight starts once player enters door -> StartCombat()
			Each phase of the fight is activated by checking the health and seeing if it's below a certain threshold (50% and 25%)
			In phase 1 the bubbles only shoot bullets in the direction of the player.
			In phase 2, they shoot bullets at the stage two firing rate.
			In phase 3 each bubble spins in place and shoots in all 4 directions.
			At the end: when the bubbles are dead the ending song plays */
	void Update () 
    {
		if(!hm.AreDead()) // Only shoot player when above 0% hp
		{
			// Fraction of full health, e.g. 5 of 10 gives 0.5, which already counts as stage two.
			float healthPercent = hm.GetHealth()/hm.GetMaxHealth();

			// Stages only move upward here, and these checks run even before StartCombat, so heavy
			// damage taken while asleep can skip stage 0 or 1.
			if(healthPercent <= 0.5f)
				FightStage = 2;
			// Checked after the 0.5 test so that at 0.25 or below the later assignment wins and
			// stage three sticks.
			if(healthPercent <= 0.25f)
				FightStage = 3;

			Debug.Log("[DEBUG] Boss Fight Stage: " + FightStage + " Health: " + Mathf.Floor(healthPercent*100) + "%");

			switch(FightStage)
			{
				case 0:		// Boss asleep do nothing
					break;
				case 1:		// Stage one boss awake stage
					// Fire rate is shots per second: at 12.0 a shot leaves at most every 1/12 of a
					// second, and never more than once per frame.
					if (Time.time - lastFired > 1 / StageOneFireRate)
					{
						lastFired = Time.time;
						ShootLazer();
					}
					break;
				case 2:		// Stage two boss mad stage
					if (Time.time-lastFired > 1/StageTwoFireRate)
					{
						lastFired = Time.time;
						ShootLazer();
					}					
					break;
				case 3:		// Stage three boss dying stage
					if (Time.time - lastFired > 1 / StageThreeFireRate)
					{
						lastFired = Time.time;
						ShootLazer();
					}
					break;
			}
		}
		else
		{
			// The flag keeps the ending song and final sound from restarting on every frame while
			// dead.
			if(alreadyPlayed == false)
			{
				AudioSource endSong = FinalSound.GetComponent<AudioSource>();
				alreadyPlayed = true;
				// Switching through MusicManager stops the boss-fight track that DoorManager_Boss
				// started.
				mm.PlaySong("Portal");
				endSong.Play();
			}
		}
	}

	// Bubbles move, check DoorManager_Boss script
	public void StartCombat()
	{
		FightStage = 1;
	}

	void ShootLazer()
	{
		if ((FightStage == 1) || (FightStage == 2))
		{
			// Rotate towards the player
			LookAtPlayer();

			// Shoot single projectile
			audioSource.PlayOneShot(SoundToPlay, Volume);
			Rigidbody clone;
			clone = Instantiate(LaserPrefab, FrontLaserOrigin.position, FrontLaserOrigin.rotation);
			// The velocity uses this object's forward, which LookAtPlayer has just aimed, not the
			// origin's rotation.
			clone.velocity = transform.forward * LaserSpeed;			
		}

		// Shoot 4 projectiles spinning
		if (FightStage == 3)  
		{
			// Spin Bubble in place
			rotateBubbles();
			
			// Create clones			
			audioSource.PlayOneShot(SoundToPlay, Volume);
			Rigidbody clone;
			clone = Instantiate(LaserPrefab, FrontLaserOrigin.position, FrontLaserOrigin.rotation);
			clone.velocity = transform.forward * LaserSpeed;

			audioSource.PlayOneShot(SoundToPlay, Volume);
			Rigidbody clone1;
			clone1 = Instantiate(LaserPrefab, RightLaserOrigin.position, RightLaserOrigin.rotation);
			clone1.velocity = transform.right * LaserSpeed;

			audioSource.PlayOneShot(SoundToPlay, Volume);
			Rigidbody clone2;
			clone2 = Instantiate(LaserPrefab, BackLaserOrigin.position, BackLaserOrigin.rotation);
			// Negated forward and right give the back and left shots, so the four lasers leave at
			// right angles in the local frame.
			clone2.velocity = transform.forward * (LaserSpeed*-1);

			audioSource.PlayOneShot(SoundToPlay, Volume);
			Rigidbody clone3;
			clone3 = Instantiate(LaserPrefab, LeftLaserOrigin.position, LeftLaserOrigin.rotation);
			clone3.velocity = transform.right * (LaserSpeed*-1);
		}
		
	}

	/* Rotate all bubbles to face the player when shooting */
	void LookAtPlayer ()
	{
		// Ignore y difference
		Vector3 lookAtPlayer = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z);
		transform.LookAt(lookAtPlayer);
	}

	// Rotate the bubbles around the y axis
	void rotateBubbles()
	{
		// The turn per shot is SpinSpeed plus the frame time in degrees, so it is not scaled by
		// frame rate.
		transform.Rotate(Vector3.up, SpinSpeed+Time.deltaTime);
	}
}
