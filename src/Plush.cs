/*
 * Drives one plush: a tap sorts it to the left or right side, and a correct choice scores and
 * sends it flying to its matching home. A wrong choice penalises the player and locks play
 * briefly. Start pairs the plush with a HomePlushCollider whose targetPlush matches, and Do
 * compares the tapped side with that pairing. An optional power-up child moves with the plush and
 * is applied on a correct choice or lost on a wrong one. Score, streak and light objects are found
 * at runtime and updated from here.
 */
using UnityEngine;
using System.Collections;

public class Plush : MonoBehaviour
{
   public PLUSHTYPE plush;
   public Transform targetPosition;
   public AudioClip clipWin,clipWrong,clipReset;
   public float volume = 1;
   public Sprite spriteWrong;
	 private Sprite originSprite;
   private SpriteRenderer iRen;
   private bool colorChange;
   public float speed = 2;
   public float posX = 0.4f;
   public float shiftXXX = -1;
   private Score score;
   private bool wrongChosen = false;
   public float scale = 0.2f;
   public float scaleTime = 0.2f;
   public float rotate = 270;
   public float rotateTime = 1;
   public GameObject particleStars;
   [HideInInspector]
   public bool LeftSideWin = true;
   //POWERUP

   private bool hasPowerup = false;
   public GameObject[] powerupTypes;
   public GameObject powerup;
   public bool DebugAddPowerUP;
   public bool tutorial = false;

    void Start()
    {
		score = (Score)FindObjectOfType(typeof(Score));
		iRen = GetComponent<SpriteRenderer>();
		originSprite = iRen.sprite;
        if (DebugAddPowerUP == true)
        {
            hasPowerup = true;

            // The plush is shifted left by the same 0.25 that the power-up move in Update returns
            // it to.
            transform.position += new Vector3(-0.25f, 0, 0);

            powerup = (GameObject)Instantiate(powerupTypes[Random.Range(0, powerupTypes.Length)], transform.position, Quaternion.identity);
            powerup.transform.parent = transform;
            powerup.transform.localPosition = Vector3.zero;

            // Unlike AddPowerUP, this ping-pong targets posX as an absolute x rather than an
            // offset from the current position.
            iTween.MoveTo(gameObject, iTween.Hash("x", posX, "speed", 1.25f, "easetype", "linear", "looptype", "pingpong"));
        }

		// The first matching collider under a parent named "__LEFT__" or "__RIGHT__" sets the side
		// and ends the search; if none matches, targetPosition keeps its Inspector value and
		// FlyAway depends on it being set.
		HomePlushCollider[] homeColliders = FindObjectsOfType(typeof(HomePlushCollider)) as HomePlushCollider[];
		foreach(HomePlushCollider collider in homeColliders){
			if ( collider.targetPlush == plush )
            {

                if (collider.transform.parent.gameObject.name == "__LEFT__")
                {
                    LeftSideWin = true;
                    targetPosition = collider.transform;
                    return;
                }
                else if (collider.transform.parent.gameObject.name == "__RIGHT__")
                {
                    LeftSideWin = false;
                    targetPosition = collider.transform;
                    return;
                }
			}
		}
    }

    public void AddPowerUP()
    {
        hasPowerup = true;
        transform.position += new Vector3(-0.25f, 0, 0);

        // The power-up type is chosen at random from powerupTypes, which must not be empty, and is
        // parented at the plush's origin so it travels with it.
        powerup = (GameObject)Instantiate(powerupTypes[Random.Range(0, powerupTypes.Length)], transform.position, Quaternion.identity);
        powerup.transform.parent = transform;
        powerup.transform.localPosition = Vector3.zero;

        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + posX, "speed", 1.25f, "easetype","linear", "looptype", "pingpong"));
	}

	//callback function
	private void PowerPingPongMove()
	{
		// Oncomplete target of the move started in Update, which chains the single move to x =
		// -0.25 into an endless ping-pong.
		iTween.MoveTo(gameObject, iTween.Hash("x", posX, "speed", 1.25f, "easetype","linear", "looptype", "pingpong"));
	}

    void Update()
    {
        if (colorChange)
        {
            // Red is eased toward 1 each frame while green and blue are forced to 0.
            iRen.color = new Color(Mathf.Lerp(iRen.color.r, 1, 1 * Time.deltaTime), 0, 0);
        }

        // iTween adds a component for each running tween, so this restarts movement only when a
        // powered plush has no tween running.
        if (hasPowerup == true && GetComponent<iTween>() == null)
			iTween.MoveTo(gameObject, iTween.Hash ("x", -0.25f, "speed", 1.25f, "easetype", "linear", "oncomplete", "PowerPingPongMove"));
    }

    public void Do( bool Left )
    {        

        iTween.PunchScale(gameObject, iTween.Hash("x", scale, "y", scale, "time", scaleTime));

        // Tapping the side recorded in Start is a win; any other side counts as wrong.
        if (Left == LeftSideWin) FlyAway(true);
        else if(Left != LeftSideWin) Wrong();
    }

    void Wrong()
    {
        if (clipWrong && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipWrong, transform.position, volume);

        iRen.sprite = spriteWrong;

        hasPowerup = false;
        // Losing a power-up shows the lost message on the Timer and removes the child; hasPowerup
        // is cleared first so Update stops restarting its movement.
        if(powerup)
        {
            Timer timer = (Timer)FindObjectOfType(typeof(Timer));
            timer.TimerPowerUPLost ("Powerup Lost");
            Destroy(powerup);
        }

        if (tutorial == false)
            score.ResetMultiplier();

        // The streak is stored before it is zeroed, so a streak ended here is still saved.
        IStatic.SaveStreak();
        IStatic.currentStreak = 0;

        RotateShinyLight shinyLight = (RotateShinyLight)FindObjectOfType(typeof(RotateShinyLight));
        if (shinyLight)
            shinyLight.ChangeColor();
        
        //FadeShinyLight
        ActiveLight activeLight = (ActiveLight)FindObjectOfType(typeof(ActiveLight));
        if (activeLight)
            activeLight.ChangeColor();


        wrongChosen = true;
        // The wrong sprite and the IsWrong flag last 2 seconds, the same time Wrongside blocks
        // play.
        Invoke("Reset", 2f);

        StartCoroutine("Wrongside");

    }
    public bool IsWrong()
    { return wrongChosen; }

    void FlyAway(bool win)
    {
		if (win)
        {

			win = false;
			SaveStats ();

            if (tutorial == false)
            {
                // AddScore applies the multiplier and may raise it, so the check below reads the
                // value after this hit; at multiplier 2 the star burst gets 8 extra particles.
                score.AddScore(5);
                if (score.multiplier > 1)
                {
                    GameObject o = (GameObject)Instantiate(particleStars, transform.position, Quaternion.identity);
                    o.GetComponent<ParticleSystem>().maxParticles += 4 * score.multiplier;
                    o.GetComponent<ParticleSystem>().startSpeed = Random.Range(6, 13);
                    o.GetComponent<ParticleSystem>().startSize = Random.Range(1.5f, 2.5f);
                    o.GetComponent<ParticleSystem>().startRotation = Random.Range(0, 360);
                    o.GetComponent<ParticleSystem>().Play();

                    if (clipWin && !IStatic.isMute)
                        AudioSource.PlayClipAtPoint(clipWin, transform.position, 0.5f);
                }
            }

            // The power-up receives ApplyPowerUP while the plush starts flying home, and a missing
            // receiver is ignored.
            if (hasPowerup == true)
                powerup.SendMessage("ApplyPowerUP", SendMessageOptions.DontRequireReceiver);

		}
		// Runs for wins and non-wins alike: the plush moves in a straight line to its home and
		// spins by rotate degrees.
		iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.position.x,"y",targetPosition.position.y, "speed",speed, "easetype","linear"));
		iTween.RotateAdd (gameObject, iTween.Hash ("z", rotate, "time", rotateTime));
	}

	private void SaveStats()
    {
		IStatic.currentStreak++;
		IStatic.TotalSavedPlushes ();

        // The checks test exact equality, so each achievement is reported when the streak passes
        // that value and not on later increments.
        if (IStatic.currentStreak == 40)
        {
            Social.ReportProgress("ACHIEVEMENT_STREAK_40_ID", 100.0f, (bool success) => { });
        }
        
        if (IStatic.currentStreak == 60)
        {
            Social.ReportProgress("ACHIEVEMENT_STREAK_60_ID", 100.0f, (bool success) => { });
        }

        if (IStatic.currentStreak == 90)
        {
            Social.ReportProgress("ACHIEVEMENT_STREAK_90_ID", 100.0f, (bool success) => { });
        }
	}

	/// <summary>
	/// Scores like a win without the flight, sound or random particle settings, then destroys the
	/// plush straight away.
	/// </summary>
	public void ApplyScoreOnly()
	{
		SaveStats ();

        if (tutorial == false)
        {
            score.AddScore(5);
            if (score.multiplier > 1)
            {
                GameObject o = (GameObject)Instantiate(particleStars, transform.position, Quaternion.identity);
                o.GetComponent<ParticleSystem>().maxParticles += 4 * score.multiplier;
                o.GetComponent<ParticleSystem>().Play();
            }
        }

        Destroy(gameObject);
	}

    IEnumerator Wrongside()
    {
        // Needs an object tagged GameController that has a Critter.
        Critter cr = GameObject.FindWithTag("GameController").GetComponent<Critter>();
        cr.canPlay = false;
        yield return new WaitForSeconds(2);
        cr.canPlay = true;
    }

    void Reset()
    {
        if (clipReset != null && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipReset, transform.position, 1);

        // Restores the sprite cached in Start and clears the flag that IsWrong reports.
        iRen.sprite = this.originSprite;
        wrongChosen = false;
    }
}
