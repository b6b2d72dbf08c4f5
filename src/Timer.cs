/*
 * Counts game time down once a second and shows it in a Text. It hands a shared text effect short
 * messages for low time, added time and lost power-ups. CountDown is a coroutine that starts its
 * own next run, so StopCoroutine by name ends the chain. When time reaches zero it explodes the
 * Critter's chain and ends the game through LevelManager. Each message hides itself after 2
 * seconds through TextShutDown and ResetText.
 */
using UnityEngine;

using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public GameObject gameOver;

	private Text timerText;
	public int startTime = 30;
	private int currentTime;
	public bool autoBegin = true;
	public float criticalTime = 10f;
	public EffectManager em;
	private LetterAction action;

	public AudioSource audioMusic;
	public AudioClip clipCritTime;

	void Start ()
	{	
		// The first action of the first animation is cached so later messages can recolour it.
		action = em.GetAnimation(0).GetAction(0);
		timerText = GetComponent<Text>();
		currentTime = startTime;
		if(autoBegin)
			StartCoroutine("CountDown");
	}

	void Update ()
	{
		timerText.text = "Time: "+ currentTime;
	}

	public void Penalty(int sec)
	{
		currentTime -= sec;
	}

	public void AddTime(int sec)
	{
		currentTime += sec;
		// Added time shows a banner only when the result is above criticalTime, and the banner
		// always reads "+5 Time".
		if(currentTime <= criticalTime)
			return;

		em.transform.parent.gameObject.SetActive(true);
		em.Text = "+5 Time";
		action.m_start_colour.SetConstant(Color.yellow);
		action.m_end_colour.SetConstant(new Color(1, 1, 0, 0.0f));
		em.PrepareAnimationData();
		em.PlayAnimation(0);
		Invoke("TextShutDown", 2f);
	}

    public void BeginTimer()
    {
        StartCoroutine("CountDown");
    }

	public void ResetTime()
	{
		currentTime = startTime;
		// Stops a fast drain that is still running.
		CancelInvoke("CountDownFastTillEnd");
	}

	public void ResumeTimer()
	{
		StartCoroutine("CountDown");
	}

	public void StopTimer()
	{
		StopCoroutine("CountDown");
		em.transform.parent.gameObject.SetActive(false);
		audioMusic.pitch = 1;
	}

	public void TimerPowerUPLost(string msg)
	{
		em.transform.parent.gameObject.SetActive(true);
		em.Text = msg;
		action.m_start_colour.SetConstant(Color.red);
		action.m_end_colour.SetConstant(new Color(1, 0, 0, 0.0f));
		em.PrepareAnimationData();
		em.PlayAnimation(0);
		Invoke("TextShutDown", 2f);
	}

	void TextShutDown()
	{
		// Shrinks the effect to zero, then ResetText restores its scale and hides it, so the next
		// message starts at full size.
		iTween.ScaleTo(em.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "oncomplete", "ResetText", "oncompletetarget", this.gameObject));
	}

	void ResetText()
	{
		em.transform.localScale = new Vector3(1, 1, 1);
		em.transform.parent.gameObject.SetActive(false);
	}

	public int GetCurrentTime()
	{
		return currentTime;
	}

	private int fillTime;

	/// <summary>
	/// Drains one second every 0.05 s until zero and records the highest starting value in
	/// fillTime; from 20 it reaches 0 after 20 calls, about one second.
	/// </summary>
	public void CountDownFastTillEnd()
	{
		if(currentTime > fillTime)
			fillTime = currentTime;

		currentTime--;
		if(currentTime <= 0){
			currentTime = 0;
			return;
		}
		
		Invoke("CountDownFastTillEnd", 0.05f);

	}
	
	IEnumerator CountDown()
	{
		yield return new WaitForSeconds(1);
		currentTime --;
		// The shared counter goes up on every tick, so it counts elapsed seconds.
		IStatic.currentTime ++;

		
		if(currentTime <= 0)
		{
			currentTime = 0;
			audioMusic.pitch = 0.6f;
			StopCoroutine("CountDown");
            // Needs an object tagged GameController that has both a Critter and a LevelManager.
            GameObject.FindWithTag("GameController").GetComponent<Critter>().ChainExplode();
            GameObject.FindWithTag("GameController").GetComponent<LevelManager>().GameOver();
            yield break;
		}

		// In critical time each tick shows the remaining seconds, raises the music pitch and plays
		// the warning clip.
		if(currentTime <= criticalTime)
		{
            
			em.transform.parent.gameObject.SetActive(true);
			em.SetText("Time: "+ currentTime, false);
			action.m_start_colour.SetConstant(Color.yellow);
			action.m_end_colour.SetConstant(new Color(1, 1, 0, 0.0f));
			em.PrepareAnimationData();
			audioMusic.pitch = 1.2f;
            if (clipCritTime != null && !IStatic.isMute)
				AudioSource.PlayClipAtPoint(clipCritTime, transform.position, 0.5f);

			iTween.PunchScale(em.gameObject, iTween.Hash("x", 1f, "y",1f, "time",0.75f));
			em.PlayAnimation(0);
  		}

		// Starts the next one-second tick; this is what keeps the countdown running.
		StartCoroutine("CountDown");
	}

}
