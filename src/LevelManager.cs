/*
 * Runs the game's flow for one scene: level start, level clear with a timer-bonus count-up, plush
 * unlocks at set critter counts, game over, pause, the menu overlays and day or night music.
 * Update polls each handler once per frame, and most of them act only when their flag or screen is
 * active, so the Escape key is read by several handlers in a fixed order. LevelCleared, GameOver
 * and BeginGame set the flags (zoomOut, zoomIn, isGameOver, newUnlock, plushAdded) that later
 * frames act on. Static fields outlive the scene reload in Return2MainMenu, which is how the
 * one-time Google Play setup runs only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LevelManager : MonoBehaviour 
{
    public Critter      critter;
    public Score        score;
	public Home			homeL;
	public Home			homeR;
    /// <summary>
    /// Counts from 1 and is raised in LevelCleared; ActivatePlush uses it to choose the critter
    /// counts that add a plush.
    /// </summary>
    private int         level = 1;
    public Text         levelText;

    /// <summary>
    /// Fraction of the remaining gap that ZoomOut and ZoomIn close on each frame, not each second,
    /// so zoom speed follows the frame rate.
    /// </summary>
    private float           cameraZoomSpeed = 0.1f;
    /// <summary>
    /// Gate for NextLevel; it is set only after EnableContinue's first delay and cleared as soon as
    /// the tap is taken.
    /// </summary>
    private bool            isTap2Continue = false;
    private bool            isGameOver = false;

    /// <summary>
    /// Static, so other classes can read it and it survives a scene reload; BeginGame sets it,
    /// while GameOver and Return2MainMenu clear it.
    /// </summary>
    public static bool      hasGameStarted = false;

    public Timer            timer;
    public GameObject       nextLevel;
    public GameObject       pauseGameCollider;
    public GameObject       tap2ContinueGameObject;
 
    /// <summary>
    /// Orthographic sizes the zoom moves toward: 7 is the wider view after a clear or game over, 5
    /// is the playing view.
    /// </summary>
    private float           cameraZoomOutSize = 7.0f;
    private float           cameraZoomInSize = 5.0f;
 
    public Text             nextLevelTimerBonusText;
    /// <summary>
    /// Last bonus shown by FillTime, and the amount it adds to the score on its final tick;
    /// BeginGame sets it back to 0.
    /// </summary>
    private int             bonusScore;
    public GameObject       gameOver;
    public Text             highscoreText;
    
    public GameObject       game;
    public GameObject[]     arrowKeys;
    /// <summary>
    /// While true, ActivatePlush does nothing; within this class it is cleared only when the player
    /// taps to start the next level.
    /// </summary>
    public bool             plushAdded;

    private bool            zoomOut;
    private bool            zoomIn;

    public GameObject       pauseScreen;
    public GameObject       creditsScreen;
    public GameObject       statsScreen;
    public GameObject       mainMenu;
    public GameObject       unlockScreen;
    public bool             paused;

    /// <summary>
    /// Set by ActivatePlush from FreePlush.IsNewUnlock; LevelCleared reads it to choose whether the
    /// continue prompt appears at once or after the unlock animation.
    /// </summary>
    private bool            newUnlock;
    public GameObject       newUnlockedPlush;
    public GameObject       explode; 

    public AudioClip		clipClick;
    public AudioClip 		clipGameOver;
	public AudioClip		clipNextLevel;
	public AudioClip		clipNewPlush;
	public AudioClip		clipChainExplode;
	public AudioClip		clipFill;

	public AudioSource audioMusic;
	/// <summary>
	/// fillTime is the timer value taken when the level is cleared; toFill is FillTime's running
	/// tick count and returns to 0 when the count-up ends.
	/// </summary>
	private int				fillTime;
	private int				toFill = 0;
	public AudioClip 		clipDayMusic, clipNightMusic, clipDayMenuMusic, clipNightMenuMusic;
	public Text				infoText;
	public GameObject		infoPanel;

    public static bool 	    isDay = true;
	/// <summary>
	/// Static, so it stays false after the first Start and later scene loads skip the Google Play
	/// activation and login.
	/// </summary>
	public static bool firstStart = true;
    void Start()
    {
		// Activate runs before LogIn so that Social.localUser goes through the Google Play Games
		// platform.
		if(firstStart)
		{
			firstStart = false;
			PlayGamesPlatform.Activate();
			LogIn();
		}

		// Reset on every scene load, so each new scene starts with day.
		isDay = true;
    }

	/// <summary>
	/// The panel stays up until InfoPanel sees Escape.
	/// </summary>
	public void ShowInfo(string info)
	{
		infoPanel.SetActive(true);
		infoText.text = info;
	}
    /// <summary>
    /// Ends a level: it shows the clear screen, starts the bonus count-up and the zoom-out, and
    /// arranges the tap-to-continue prompt.
    /// </summary>
    public void LevelCleared()
    {
        nextLevel.SetActive(true);
        pauseGameCollider.SetActive(false);
        arrowKeys[0].SetActive(false);
        arrowKeys[1].SetActive(false);
        // The level is raised first, so the text shows level - 1; for example, clearing level 3
        // makes level 4 and shows "LEVEL 3 CLEARED".
        level++;
        levelText.text = "LEVEL " + (level - 1) + "\nCLEARED";
        // Each clear lengthens the critter chain by 6 for the next level.
        critter.critterChainLength += 6;
        
        // Resume checks firstBegin and leaves the timer stopped, so pausing and resuming on the
        // clear screen does not restart it.
        critter.firstBegin = true;
        
        // StopTimer comes before GetCurrentTime, so fillTime is the value at the moment of the
        // clear.
        timer.StopTimer();
        fillTime = timer.GetCurrentTime();
		timer.CountDownFastTillEnd();

		// The first tick runs now; later ticks are scheduled by FillTime itself with Invoke.
		FillTime();
        
        zoomOut = true;
        
        // Plays the unlock animation only when ActivatePlush found a new plush during this level.
        NewPlushUnlocked();
         
         if (clipNextLevel && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipNextLevel, transform.position);
             
        // With a new unlock, EnableContinue starts from FadeOut after the animation instead, so it
        // is started from only one of the two paths.
        if(!newUnlock)
            StartCoroutine("EnableContinue");
    	
    	audioMusic.pitch = 1.0f;
    }

	/// <summary>
	/// Counts toFill up by one per tick, every 0.05 s, and shows toFill x 25 as the bonus. For
	/// example, fillTime 8 shows 1x25=25 through 7x25=175. The eighth tick adds the 175 shown to
	/// the score, resets toFill to 0 and stops. With fillTime 0 or 1 the first tick stops at once,
	/// the text is not updated and the bonus added is 0.
	/// </summary>
	private void FillTime()
	{
		if (clipFill && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipFill, transform.position);

		toFill++;

		if(toFill >= fillTime)
		{
			score.AddBonusScore(bonusScore);
			toFill = 0;
			return;
		}

		Invoke("FillTime", 0.05f);

		bonusScore = toFill * 25;
		nextLevelTimerBonusText.text = "Timer Bonus\n" + toFill 
										+ "<color=#00FF00FF>x25</color> = "
										+ bonusScore;
	}

    /// <summary>
    /// Shows the unlocked plush at full alpha, punches its scale and spawns the explode prefab at
    /// its position.
    /// </summary>
    private void NewPlushUnlocked()
    {
        if (newUnlock)
        {
            if (clipNewPlush && !IStatic.isMute)
                AudioSource.PlayClipAtPoint(clipNewPlush, transform.position);
            
            newUnlockedPlush.SetActive(true);
            
            iTween.FadeTo(newUnlockedPlush, 1.0f, 0.01f);
          
            // iTween calls FadeOut by name on this object when the one-second punch ends, which is
            // why the private FadeOut has no direct caller here.
            iTween.PunchScale(newUnlockedPlush, iTween.Hash("x", -0.6f, "y", -0.6f,
                "time", 1.0f, "oncomplete", "FadeOut", "oncompletetarget", gameObject));
            
            Instantiate(explode, newUnlockedPlush.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Fades the plush out over 2 seconds and starts the continue prompt; EnableContinue hides the
    /// plush 2.2 seconds later, after the fade has finished.
    /// </summary>
    private void FadeOut()
    {
        iTween.FadeTo(newUnlockedPlush, 0.0f, 2.0f);
        StartCoroutine("EnableContinue");
    }

    /// <summary>
    /// isGameOver lets Game handle Escape and tells Return2MainMenu that the play time and streak
    /// are already saved.
    /// </summary>
    public void GameOver()
    {
        zoomOut = true;

        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f));

        // Started by name as a coroutine, so the game-over panel appears after its one-second wait
        // while this method returns at once.
        StartCoroutine("DeactivateGame");
        isGameOver = true;

        timer.StopTimer();

        IStatic.SaveLongestPlayTime();
        IStatic.SaveStreak();
        hasGameStarted = false;
    }

	/// <summary>
	/// Only logs the result; a failed login does not block play.
	/// </summary>
	public void LogIn()
	{
        Social.localUser.Authenticate((bool succes) =>
        {
            if (succes)
            {
                Debug.Log("You have successfully logged in");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
     
	}

    /// <summary>
    /// Runs every frame and adds plushes to the critter when the critter count hits a per-level
    /// value; levels 1 and 2 have no entry, so nothing happens there.
    /// </summary>
    void ActivatePlush()
    {
        // Nothing is added outside a running game or after a plush was already added this level.
        if (!hasGameStarted)
            return;
        
        if(plushAdded)
            return;
        
        // From level 4, the SpawnWithPowerUP flag is set on each frame the count is a multiple of
        // 23 (0, 23, 46 and so on), except while firstBegin is set.
        if (level > 3)
        {
            if (!critter.firstBegin)
            {
                if(critter.critterCount % 23 == 0)
                    critter.SpawnWithPowerUP = true;
            }
        }   
    
        // Past level 20 the same four counts apply at every level: 29, 52, 78 and 102. This block
        // and the level == N blocks below never overlap.
        if (level > 20)
        {
            if (critter.critterCount == 29)
            {
                FreePlush.instance.ShowUnlockedList();
                plushAdded = true;
                critter.AddPlush();
            }
    
            if (critter.critterCount == 52)
            {
                FreePlush.instance.ShowUnlockedList();
                plushAdded = true;
                critter.AddPlush();
            }   

            if (critter.critterCount == 78)
            {
                FreePlush.instance.ShowUnlockedList();
                plushAdded = true;
                critter.AddPlush();
            }

            if (critter.critterCount == 102)
            {
                FreePlush.instance.ShowUnlockedList();
                plushAdded = true;
                critter.AddPlush();
            }    
        }
     

       // Odd levels 3 to 19, and levels 16 to 20, each unlock a named plush at their first count.
       // The PlayerPrefs key is written every time, while the sprite and achievement report happen
       // only when IsNewUnlock returns true.
       if (level == 3)
       {
	        if(critter.critterCount == 26)
	        {
	            plushAdded = true;
            
	            // Its result decides in LevelCleared whether the unlock animation plays before the
	            // continue prompt.
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Ted");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Ted");
	                // The report sets the achievement to 100 percent, and the empty callback
	                // ignores the result.
	                Social.ReportProgress("ACHIEVEMENT_ID_01", 100.0f, (bool success) => {
	                });
	                Social.ReportProgress("ACHIEVEMENT_ID_02", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Ted", 1);
             
	            critter.AddPlush();
	            FreePlush.instance.ShowUnlockedList();
	        }
       }
    
       // Levels like this one add a plush at their counts without any unlock check.
       if (level == 4)
       {
	        if(critter.critterCount == 29)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 5)
       {
	        if(critter.critterCount == 32)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Turtle");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Turtle");
	                Social.ReportProgress("ACHIEVEMENT_ID_03", 100.0f, (bool success) => {
                 
	                });
	            }
	            PlayerPrefs.SetInt(".P_Turtle", 1);
             
	            critter.AddPlush();
	            FreePlush.instance.ShowUnlockedList();
	        }
       }
    
       if (level == 6)
       {
	        if(critter.critterCount == 25)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 46)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 7)
       {
	        if(critter.critterCount == 26)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Pengu");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Pengu");
	                Social.ReportProgress("ACHIEVEMENT_ID_04", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Pengu", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 51)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 8)
       {
	        if(critter.critterCount == 27)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 55)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 9)
       {
	        if(critter.critterCount == 29)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Rat");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Rat");
	                Social.ReportProgress("ACHIEVEMENT_ID_05", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Rat", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 59)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 10)
       {
	        if(critter.critterCount == 25)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }        
	        
	        if(critter.critterCount == 47)
	        {         
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 77)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
       }
    
       if (level == 11)
       {
	        if(critter.critterCount == 23)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Sheep");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Sheep");
	                Social.ReportProgress("ACHIEVEMENT_ID_06", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Sheep", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 46)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 74)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
       }
    
       if (level == 12)
       {
	        if(critter.critterCount == 25)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 50)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 75)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
       }
    
       if (level == 13)
       {
	        if(critter.critterCount == 26)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Monkey");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Monkey");
	                Social.ReportProgress("ACHIEVEMENT_ID_07", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Monkey", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 54)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 83)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }        
       }
    
       if (level == 14)
       {
	        if(critter.critterCount == 24)
	        {
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 50)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 78)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }        
       }
    
       if (level == 15)
       {
	        if(critter.critterCount == 26)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Ladybug");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Ladybug");
	                Social.ReportProgress("ACHIEVEMENT_ID_08", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Ladybug", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 54)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 83)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }        
       }
    
       if (level == 16)
       {
	        if(critter.critterCount == 24)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Ham");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Hamster");
	                Social.ReportProgress("ACHIEVEMENT_ID_09", 100.0f, (bool success) => {
	                });
	            }
             
	            // This key is ".P_Ham", while the sprite loaded above is "Plush_Hamster".
	            PlayerPrefs.SetInt(".P_Ham", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 57)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 86)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }        
       }
    
       if (level == 17)
       {
	        if(critter.critterCount == 22)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Fox");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Fox");
	                Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Fox", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 55)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 84)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
        
       }
    
       if (level == 18)
       {
	        if(critter.critterCount == 22)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Elk");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Elk");
	                Social.ReportProgress("ACHIEVEMENT_ID_11", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Elk", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 44)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 66)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
	        
	        if(critter.critterCount == 88)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 19)
       {
	        if(critter.critterCount == 21)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Elephant");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Elephant");
	                Social.ReportProgress("ACHIEVEMENT_ID_12", 100.0f, (bool success) => {
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Elephant", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 42)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 63)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
	        
	        if(critter.critterCount == 84)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    
       if (level == 20)
       {
	        if(critter.critterCount == 28)
	        {
	            plushAdded = true;
             
	            newUnlock = FreePlush.instance.IsNewUnlock(".P_Bunny");
             
	            if(newUnlock)
	            {
	                newUnlockedPlush.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Plush_Bunny");
	                Social.ReportProgress("ACHIEVEMENT_ID_13", 100.0f, (bool success) => {
	                
	                });
	                Social.ReportProgress("ACHIEVEMENT_ID_14", 100.0f, (bool success) => {
	                
	                });
	            }
             
	            PlayerPrefs.SetInt(".P_Bunny", 1);
             
	            critter.AddPlush();
	        }
        
	        if(critter.critterCount == 47)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
         
	        if(critter.critterCount == 65)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
	        
	        if(critter.critterCount == 99)
	        {
	            FreePlush.instance.ShowUnlockedList();
	            plushAdded = true;
	            critter.AddPlush();
	        }
       }
    }
    
    /// <summary>
    /// Handler order matters for Escape: ExitGame runs before Credits, Stats, UnlockScreen and
    /// InfoPanel, and returns while any of these is open. An Escape that closes an overlay
    /// therefore never quits in the same frame.
    /// </summary>
    void Update()
    {
        Game();
        NextLevel();
        ExitGame();

        ActivatePlush();
        ZoomOut();
        ZoomIn();
        // false means that only Escape toggles pause here; other callers can pass true to toggle
        // without a key.
        Paused(false);
        Credits();
        Stats();
        UnlockScreen();

		InfoPanel();
    }
    
    /// <summary>
    /// Each frame moves the size 10 percent of the way to 7. From 5 the gap is 2 * 0.9^k after k
    /// frames, so the size first exceeds 6.9 after 29 steps. The check comes before the Lerp, so
    /// one more step runs on the frame the flag clears.
    /// </summary>
    void ZoomOut()
    {
        if(!zoomOut)
            return;
        
        // Lerp with a fixed fraction never quite reaches the target, so this 0.1 tolerance is what
        // ends the zoom.
        if (Camera.main.orthographicSize > cameraZoomOutSize - 0.1f)
            zoomOut = false;
        
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, cameraZoomOutSize, cameraZoomSpeed);
    }

    /// <summary>
    /// Mirror of ZoomOut toward size 5, with the stop check at 5.1.
    /// </summary>
    void ZoomIn()
    {
        if (!zoomIn)
            return;
        
        if (Camera.main.orthographicSize < cameraZoomInSize + 0.1f)
            zoomIn = false;
        
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, cameraZoomInSize, cameraZoomSpeed);
    }

    /// <summary>
    /// Quits only from a bare main menu: no game running, the menu active and no credits, stats,
    /// unlock or info overlay open.
    /// </summary>
    void ExitGame()
    {
        if (hasGameStarted)
            return; 
        
        if (!mainMenu.activeSelf)
            return;

        if (creditsScreen.activeSelf)
            return;

        if (statsScreen.activeSelf)
            return;

        if (unlockScreen.activeSelf)
            return;

		if (infoPanel.activeSelf)
			return;

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            print("EXITED GAME");
            Application.Quit();
        }
    }

    /// <summary>
    /// Used both for a fresh start and, from NextLevel, for each following level; level and score
    /// are kept, and only per-level state is reset.
    /// </summary>
    public void BeginGame()
    {
        FreePlush.instance.Init();
        
        hasGameStarted = true;
        critter.ChoosePlushes(1, 1);

        // zoomOut is cleared so that a zoom-out still running from the clear stops working against
        // this zoom-in.
        zoomIn = true;
        zoomOut = false;
  
        // The multiplier and the bonus start at zero for each level.
        score.totalMultiplier = 0;
        bonusScore = 0;

        newUnlock = false;
    }

	void InfoPanel()
	{
		if(infoPanel.activeInHierarchy)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if (clipClick && !IStatic.isMute)
					AudioSource.PlayClipAtPoint(clipClick, transform.position);
				
				infoPanel.SetActive(false);
			}
		}
	}

    public void UnlockScreen()
    {
        if (unlockScreen.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (clipClick && !IStatic.isMute)
                    AudioSource.PlayClipAtPoint(clipClick, transform.position);
                
                unlockScreen.SetActive(false);
                mainMenu.SetActive(true);
            }
        }
        
    }

    public void Credits()
    {
        if (creditsScreen.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (clipClick && !IStatic.isMute)
                    AudioSource.PlayClipAtPoint(clipClick, transform.position);
                
                creditsScreen.SetActive(false);
                mainMenu.SetActive(true);
            }
        }
    }

    public void Stats()
    {
        if (statsScreen.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (clipClick && !IStatic.isMute)
                    AudioSource.PlayClipAtPoint(clipClick, transform.position);
                
                statsScreen.SetActive(false);
                mainMenu.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing outside a running game. Pause and Resume are both called after the toggle, and
    /// each acts only for its own state of paused.
    /// </summary>
    public void Paused(bool doPause)
    {
        if (!hasGameStarted)
            return;

        if (Input.GetKeyDown(KeyCode.Escape) || doPause)
        {
            paused = !paused;
            Pause();
            Resume();
        }
    }

    public void Pause()
    { 
        if(paused)
        { 
            if (clipClick && !IStatic.isMute)
                AudioSource.PlayClipAtPoint(clipClick, transform.position);
            
            // Volume is set to 0 instead of stopping the music, so the track goes on from the same
            // point when play resumes.
            audioMusic.volume = 0;
            
            pauseScreen.gameObject.SetActive(true);
            timer.StopTimer();
        }
    }

    public void Resume()
    {
        if (!paused)
        { 
            audioMusic.volume = 1;
            pauseScreen.gameObject.SetActive(false);
            
            // firstBegin is set after a level clear, so the timer stays stopped on the clear
            // screen; critter code can change this flag too.
            if(!critter.firstBegin)
                timer.ResumeTimer();
        }
    }
    
    /// <summary>
    /// Handles Escape on the game-over screen only.
    /// </summary>
    void Game()
    {
        if (!isGameOver)
            return;
        
        if(Input.GetKeyDown(KeyCode.Escape))
            Return2MainMenu();
    }
    
    /// <summary>
    /// Saves the play time and streak, unless GameOver already saved them for this game, then
    /// reloads the scene. firstStart and isDay are static and survive the reload, so the Google
    /// Play login is not repeated.
    /// </summary>
    public void Return2MainMenu()
    {
        if (!isGameOver)
        {
            IStatic.SaveLongestPlayTime();
            IStatic.SaveStreak();
        }
        hasGameStarted = false;
        score.EndScore();
        Application.LoadLevel("GameScene");

    }
    
    /// <summary>
    /// Waits for a click release or the first touch ending, then sets up the next level; BeginGame
    /// runs before ResetTime and before plushAdded is cleared, and clearing plushAdded lets
    /// ActivatePlush add plushes again.
    /// </summary>
    void NextLevel()
    {
        if (!isTap2Continue)
            return;
        
        if (Input.GetButtonUp("Fire1") || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            isTap2Continue = false;
            tap2ContinueGameObject.SetActive(false);
            nextLevel.SetActive(false);
            pauseGameCollider.SetActive(true);
            BeginGame();
            timer.ResetTime();
            arrowKeys[0].SetActive(true);
            arrowKeys[1].SetActive(true);
            plushAdded = false;
        }
        
        if(Input.GetKeyDown(KeyCode.Escape))
            Return2MainMenu();
    }
    
    /// <summary>
    /// The first wait keeps a tap from skipping the clear screen at once; the second hides the
    /// unlock plush even if it was never shown.
    /// </summary>
    IEnumerator EnableContinue()
    {
        yield return new WaitForSeconds(1.0f);
        isTap2Continue = true;
        tap2ContinueGameObject.SetActive(true);
        
        yield return new WaitForSeconds(1.2f);
        newUnlockedPlush.SetActive(false);
    }
    
    /// <summary>
    /// Arrow keys 0 to 3 are all hidden here, while LevelCleared hides only 0 and 1.
    /// </summary>
    IEnumerator DeactivateGame()
    {
        arrowKeys[0].SetActive(false);
        arrowKeys[1].SetActive(false);
        arrowKeys[2].SetActive(false);
        arrowKeys[3].SetActive(false);
        
        // The Timer component on the high-score text object is destroyed before that text is set.
        Destroy(highscoreText.GetComponent<Timer>());
        
        score.EndScore();
        highscoreText.text = "Highscore: " + score.highscore;
        
        if (clipChainExplode && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipChainExplode, transform.position);
        
		homeL.ClearAll();
		homeR.ClearAll();
        // The chain-explode sound and the cleared homes come first; the game-over panel and its
        // sound follow one second later.
        yield return new WaitForSeconds(1f);
        
        gameOver.SetActive(true);
        
        if (clipGameOver && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipGameOver, transform.position); 
    
    }

	public void StopMusic()
	{
		audioMusic.Stop();
	}

	/// <summary>
	/// Flips isDay and starts the matching menu track from the beginning.
	/// </summary>
	public void SwitchMusicDayNight()
	{
		isDay = !isDay;

		if(isDay)
		{
			audioMusic.clip = clipDayMenuMusic;
			audioMusic.Play();
		}
		else
		{
			audioMusic.clip = clipNightMenuMusic;
			audioMusic.Play();
		}
	}

	/// <summary>
	/// Plays the in-game track for the current isDay without changing it.
	/// </summary>
	public void SwitchMusic()
	{
		if(isDay)
		{
			audioMusic.clip = clipDayMusic;
			audioMusic.Play();
		}
		else
		{
			audioMusic.clip = clipNightMusic;
			audioMusic.Play();
		}
	}
}
