/*
 * Runs the plush queue of a level. ChoosePlushes picks random unlocked, distinct prefabs into
 * chosenCrits and hands each to the left or right Home as a target; InitAll then spawns up to nine
 * of them and Fall drops them into a column. Each tap goes through RemoveCritter, which passes the
 * side to the front plush and, on a hit, removes it, shifts and brightens the rest, and spawns a
 * new back plush while enough remain. critterCount counts every plush still owed in the level,
 * critters only the spawned ones, and an empty critters list ends the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Critter : MonoBehaviour
{
	public bool canPlay =true;
	public GameObject shinyLight;
	
	/// <summary>
	/// Total plushes in a level. Only nine are in the scene at once, and the rest are spawned one
	/// by one as the queue moves.
	/// </summary>
	public int critterChainLength = 1;
	public float distanceY=1;
	public float spawnOffset=1;
	/// <summary>
	/// Running height offset used by Fall; reset to zero by InitAll and by EnableDelayedPlay.
	/// </summary>
	float currentDistance;
	/// <summary>
	/// Plushes still to clear, whether spawned or not. It is set from critterChainLength and
	/// decremented on each removal.
	/// </summary>
	public int critterCount=0;

	/// <summary>
	/// Spawned plushes in queue order, with the front at index 0.
	/// </summary>
	public List<GameObject> critters = new List<GameObject>();
	/// <summary>
	/// Prefabs chosen for this level, with no name twice; cleared when the level empties.
	/// </summary>
	public List<GameObject> chosenCrits = new List<GameObject>();
	public List<GameObject> freedPlushes = new List<GameObject>();
	
	public List<GameObject> prefabs = new List<GameObject>();
	
	[HideInInspector]
	public bool firstBegin = true;
	public Timer timer;
	public GameObject tapText;
	public LevelManager lm;
	public Home homeL;
	public Home homeR;

	public ActiveLight activeLight;
	 
	public float queueforwardSpeed =1;
	public float lightShowTimer = 1.0f;
	public float activeShowTimer = 0.5f;
	/// <summary>
	/// Time.time deadlines for the next light fade-in, pushed forward by each tap and by Update.
	/// </summary>
	float currentTimer;
	float currentActiveTimer;
	
	public GameObject explodeParticle;

	public bool bombEx=false;
	/// <summary>
	/// Removals made so far by the current Explode chain.
	/// </summary>
	int exCount =0;
	public int test =0;

	/// <summary>
	/// Spawns critterChainLength plushes above the spawner, each further back darker and smaller; a
	/// tenth pass stops spawning and starts the fall instead, and a shorter chain falls once all
	/// are spawned.
	/// </summary>
	public void InitAll()
	{
		critterCount = critterChainLength;
		currentDistance=0.0f;
		if(clipFirstInit && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipFirstInit,transform.position,1);

		for(var i=0; i<critterChainLength;i++)
		{
			// At most nine plushes are instantiated here; reaching index 9 triggers Fall and
			// ends the method.
			if(i >= 9)
			{
				Fall();
				return;
			}
			else
			{
				if(prefabs == null)
				{
					Debug.LogWarning("LAN Prefab koymamisin scripte. MAL! :D\nScriptten geri dÃ¶nÃ¼yom");
					return;
				}
				// Each plush is a random pick from chosenCrits, so prefabs can repeat. It starts 7
				// units above the spawner, and Fall later tweens it down.
				var crit = (GameObject)Instantiate(chosenCrits[Random.Range(0,chosenCrits.Count)],transform.position+new Vector3(0,7.0f,0),Quaternion.identity);
				crit.transform.parent = GameObject.Find("__Critters").transform;
		
				crit.name = crit.name+"_"+i;
				// Example: i = 0 gives shade 1, scale 1.8 and order 0; i = 3 gives shade 0.7,
				// scale 1.5 and order -3, so each plush further back is darker, smaller and drawn
				// behind.
				var shade = 1.0f - i/10.0f;
				crit.GetComponent<SpriteRenderer>().color = new Color(shade,shade,shade,1);
				crit.GetComponent<SpriteRenderer>().sortingOrder =i * -1;
				crit.transform.localScale = new Vector3(shade+0.8f,shade+0.8f,1);
				
				if(i>=9)
						crit.GetComponent<SpriteRenderer>().enabled = false;
				
				
				critters.Add(crit);
				
			}
		}
		Fall();
	

		
	}

	/// <summary>
	/// Adds one plush in the back slot with the ninth-slot look (shade 0.2, order -8). ReInitColor
	/// calls it to keep nine in the scene while more are owed. A pending SpawnWithPowerUP is used
	/// up by this plush.
	/// </summary>
	void Init()
	{
		var crit = (GameObject)Instantiate(chosenCrits[Random.Range(0,chosenCrits.Count)],transform.position,Quaternion.identity);
		crit.transform.parent = GameObject.Find("__Critters").transform;
			crit.transform.localPosition = new Vector3(0f,4.64f,0);
		
			crit.name = crit.name+"_"+10;
			var shade = 0.2f;
			crit.GetComponent<SpriteRenderer>().color = new Color(shade,shade,shade,1);
			crit.GetComponent<SpriteRenderer>().sortingOrder = -8;
			crit.transform.localScale = new Vector3(0.90000004f,0.90000004f,1);
		
		critters.Add(crit);


		if(SpawnWithPowerUP)
		{
			SpawnWithPowerUP =false;
			crit.GetComponent<Plush>().AddPowerUP();
			print("IMPOSSIBLE IM INSIDE");
		}
		
	}

	/// <summary>
	/// Fills homeL with amountL picks, then homeR with amountR, by recursion. A locked or already
	/// chosen pick just retries, so the pool needs at least amountL + amountR unlocked prefabs not
	/// yet in chosenCrits. Example: (2, 1) sends the first two accepted picks left and the third
	/// right, and the call that reaches (0, 0) runs InitAll.
	/// </summary>
	public void ChoosePlushes(int amountL,int amountR)
	{

		if(amountL <=0 && amountR <=0)
		{
			InitAll();
			return;
		}

		var sel = prefabs[Random.Range(0,prefabs.Count)];

		if(PlayerPrefs.GetInt("."+sel.name) == 0)
		{
			ChoosePlushes(amountL,amountR);
			return;
		}

		foreach(var s in chosenCrits)
		{
			if(sel.name == s.name)
			{
				print("chosen "+s.name+" + "+sel.name);
				ChoosePlushes(amountL,amountR);
			return;
			}
		}

		

			chosenCrits.Add(sel);

			if(amountL >0)
			{
				homeL.AddNewTarget(sel.GetComponent<Plush>().plush);
				amountL--;
				ChoosePlushes(amountL,amountR);
				return;
			}
			else if(amountR >0)
			{
				homeR.AddNewTarget(sel.GetComponent<Plush>().plush);
				amountR--;
				ChoosePlushes(amountL,amountR);
				return;
			}
	
		

	}


	/// <summary>
	/// Picks one more unlocked, unchosen prefab the same way and gives it to the home with the
	/// lower homeNumber, or to a random home on a tie; for example, left 3 and right 2 goes right.
	/// It changes only the targets and chosenCrits and spawns nothing.
	/// </summary>
	public void AddPlush()
	{
		// With every unlocked prefab already chosen there is no plush left to add.
		if(!prefabs.Exists(p => PlayerPrefs.GetInt("."+p.name) != 0 && !chosenCrits.Exists(c => c.name == p.name)))
			return;


		var sel = prefabs[Random.Range(0,prefabs.Count)];
		if(PlayerPrefs.GetInt("."+sel.name) == 0)
		{
			
			print("name: "+sel.name+" : "+PlayerPrefs.GetInt("."+sel.name)+" Plush not Free");
			test++;
			print("test "+test);
				AddPlush();
				return;
		}

		foreach(var s in chosenCrits)
		{	
			if(sel.name == s.name)
			{
				AddPlush();
				return;
			}
		}

		chosenCrits.Add(sel);

	

		if(homeL.homeNumber == homeR.homeNumber)
		{
			print("Choosing by random");
			var ran = Random.Range(0,2);
			if(ran==0)
			{
				homeL.AddNewTarget(sel.GetComponent<Plush>().plush);
				
				return;
			}
			else if(ran==1)
			{
				homeR.AddNewTarget(sel.GetComponent<Plush>().plush);
			
				return;
			}
		}
		else if(homeL.homeNumber > homeR.homeNumber)
		{
			print("Adding to Right side");
			homeR.AddNewTarget(sel.GetComponent<Plush>().plush);
		}
		else if(homeL.homeNumber < homeR.homeNumber)
		{
			print("Adding to Left side");
			homeL.AddNewTarget(sel.GetComponent<Plush>().plush);
		}

	}


	public void RemoveCritter(bool left)
	 {
	 	if(!canPlay)
	 		return;

	 	

		// The first tap of a level starts the timer; the prompt is hidden and the music switched
		// only when tapText is set.
		if(firstBegin)
		{
			
		firstBegin = false;
		timer.BeginTimer();
		if(tapText)
		{
		tapText.SetActive(false);
		lm.SwitchMusic();
		}
		}

	// Restarting both deadlines here makes Update wait a full interval before the next fade-in.
	currentTimer = (Time.time + lightShowTimer);
	currentActiveTimer = (Time.time +activeShowTimer);
	 shinyLight.GetComponent<RotateShinyLight>().Fader();
	 activeLight.Fader();

	Plush plush = critters[0].GetComponent<Plush>();

	if(plush==null)
	{
		Debug.LogWarning("ULEEENG Plush script yok!! Ben gidirem!");
		return;
	}

	plush.Do(left);
	// A wrong side ends here and leaves the queue unchanged.
	if(plush.IsWrong())
		return;
	// The correct-plush counter is raised only when its key already exists; the key is never
	// created here.
	if(PlayerPrefs.HasKey(".correctplush"))
	{
		int pt = PlayerPrefs.GetInt(".correctplush",0);
		pt++;

		PlayerPrefs.SetInt(".correctplush",pt);
	}

	//ExplodeParticle

	if(critterCount==1)
		Instantiate(explodeParticle,critters[0].transform.position,Quaternion.identity);

	// With bombEx set, this tap removes nothing, and the Explode chain does the removals.
	if(!bombEx)
	{
		// Removing first lets QueueForward and ReInitColor act on the remaining plushes, and
		// ReInitColor reads the decremented critterCount to decide on a refill.
		critters.RemoveAt(0);
	QueueForward();
	
		critterCount--;
			ReInitColor();
	lm.plushAdded = false;
	EmptyCheck();
	}

	
	 }

	 /// <summary>
	 /// Removes the front plush like a correct tap, but through ApplyScoreOnly, without the side
	 /// check or the first-tap setup, and plays the explosion sound.
	 /// </summary>
	 void BombPowerUP()
	 {
	 	critters[0].GetComponent<Plush>().ApplyScoreOnly();
		critters.RemoveAt(0);
		QueueForward();
		critterCount--;
		ReInitColor();
		lm.plushAdded = false;
		EmptyCheck();
		if(clipEx && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipEx,transform.position,1);
		
	 }
	 

	/// <summary>
	/// Blocks taps while the chain runs; Explode restores canPlay when it stops with plushes left.
	/// </summary>
	public void CorutineStarter()
	{
			bombEx = true;
		canPlay =false;
		StartCoroutine("Explode");
	
	}
	   /// <summary>
	   /// Removes one front plush per step, 0.1 s apart, by starting itself again. It stops after
	   /// seven removals, restoring canPlay only if plushes remain, or as soon as critterCount
	   /// reaches zero. Example: with 4 left, four are removed and the fifth step ends with canPlay
	   /// false.
	   /// </summary>
	   IEnumerator Explode()
	 {
	 	if(exCount ==7)
	 	{
	 		bombEx = false;
	 		exCount =0;
	 		 canPlay =critterCount > 0;
	 		yield break;
	 	}
	 	if(critterCount == 0)
	 	{
	 		 bombEx =false;
	 		exCount =0;
	 		 canPlay =false;
	 		yield break;
	 	}
	 	Instantiate(explodeParticle,critters[0].transform.position,Quaternion.identity);
	 	iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("x",0.4f,"y",0.4f,"time",0.2f));
	 	BombPowerUP();
			yield return new WaitForSeconds(0.1f);
			exCount++;
			StartCoroutine("Explode");
	 }

	 /// <summary>
	 /// Tests the spawned list, not critterCount. Once the list is empty, play stops, both homes
	 /// and the chosen prefabs are cleared, and the level manager and timer are told.
	 /// </summary>
	 void EmptyCheck()
	 {
		if(PlushIsEmpty())
		{
			canPlay = false;
			homeL.ClearAll();
			homeR.ClearAll();
			chosenCrits.Clear();
			lm.LevelCleared();
			timer.StopTimer();
		}
	 }

	 /// <summary>
	 /// Moves every remaining plush one slot forward in looks: +0.1 shade, +1 order, +0.1 scale.
	 /// Example: the plush spawned at index 3 (0.7, -3, 1.5) becomes index 2 with 0.8, -2 and 1.6,
	 /// the values InitAll gives index 2.
	 /// </summary>
	 void ReInitColor()
	 {
	 	for(int i = 0; i<critters.Count; i++)
	 	{ 	 		
			 var innerColor = critters[i].GetComponent<SpriteRenderer>().color;
			 innerColor =new Color(innerColor.r+0.1f,innerColor.g+0.1f,innerColor.b+0.1f,1);
			 critters[i].GetComponent<SpriteRenderer>().color = innerColor;
			 critters[i].GetComponent<SpriteRenderer>().sortingOrder +=1;
			 critters[i].transform.localScale += new Vector3(0.1f,0.1f,0); 

			 // A plush at index 8 is instead reset dim and small.
			 if(i == 8)
			 {
			 	critters[i].GetComponent<SpriteRenderer>().color = new Color(0.1f,0.1f,0.1f);
				critters[i].GetComponent<SpriteRenderer>().sortingOrder = -8;
				critters[i].transform.localScale = new Vector3(0.2f,0.2f,0); 
			 }


	 	}

		// Example with critterChainLength 12: nine spawn, and the removals that leave 11, 10 and 9
		// each add one back plush, 12 in all; from 8 down the queue only shrinks.
		if(critterCount >=9)
		{
			 Init();
		}
	 
	 }	 
	
	
	 /// <summary>
	 /// Tweens the first eight plushes down by distanceY into the spots their predecessors held
	 /// after Fall. A ninth is snapped to (0, 4, 0) without a tween.
	 /// </summary>
	 void QueueForward()
	 {
	 	for(int i=0; i<critters.Count;i++)
	 	{
	 		
	 		if(i < 8)
	 		{
	 		var targetY = critters[i].transform.position.y - distanceY;
	 		iTween.MoveTo(critters[i],iTween.Hash("y",targetY,"speed",queueforwardSpeed));
	 		}

	 		if(i==8)
	 		{
	 			critters[i].transform.position = new Vector3(0,4,0);
	 		}

	 	}

	 }

	 bool PlushIsEmpty()
	 {
	 	if(critters.Count == 0)
	 		return true;
	 	else
	 		return false;
	 }

	/// <summary>
	/// Destroys the spawned plushes and empties the list; critterCount is left unchanged.
	/// </summary>
	void ClearAll()
	{
		foreach(var c in critters)
			Destroy(c);

		critters.Clear();
	}
	 
	 public float fallcount =0.4f;
	/// <summary>
	/// Sends plush k to y = spawnOffset + (k + 1) * distanceY; with both set to 1, the front goes
	/// to 2 and the next to 3.
	/// </summary>
	void Fall()
	{	
		// Play is enabled one second after the fall starts, which also resets fallcount and
		// currentDistance for the next chain.
		StartCoroutine("EnableDelayedPlay");
		foreach(var c in critters)
		{
			currentDistance += distanceY;
			var newP = spawnOffset + currentDistance;

			// The last plush moves at once. Every other one waits fallcount seconds, then moves
			// over fallcount seconds with a swoosh scheduled for that moment. fallcount then drops
			// by 0.05 (0.4, 0.35, 0.3, ...) with a floor of 0.01, so each plush further back
			// starts sooner and moves faster.
			if(c == critters[critters.Count-1])
			{
				iTween.MoveTo(c,iTween.Hash("y",newP,"time",fallcount));
			}
			else
			{
				iTween.MoveTo(c,iTween.Hash("y",newP,"time",fallcount,"delay",fallcount));
				Invoke("PlayFallSound",fallcount);
				fallcount -= 0.05f;
					if(fallcount<=0)
						fallcount = 0.01f;
			}
			
	}
	}

	void PlayFallSound()
	{
		if(clipSwoosh && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipSwoosh,transform.position,1);
	}

	public AudioClip clipFirstInit;
	public AudioClip clipEx;
	public AudioClip clipSwoosh;
	public bool SpawnWithPowerUP;
	void EnablePlay()
	{
		fallcount = 0.4f;
		canPlay = true;
		currentDistance =0.0f;
	
	}
	IEnumerator EnableDelayedPlay()
	{
		yield return new WaitForSeconds(1f);
		fallcount = 0.4f;
		canPlay = true;
		currentDistance =0.0f;
	}


	/// <summary>
	/// Before the first tap, both lights are held fading in every frame. Afterwards, each fades in
	/// again when its deadline passes, every activeShowTimer or lightShowTimer seconds.
	/// </summary>
	void Update()
	{

		if(!canPlay)
			return;
		if(firstBegin)
		{
			activeLight.isFadeOut =false;
			activeLight.isFadeIn = true;

			shinyLight.GetComponent<RotateShinyLight>().isFadeOut =false;
			shinyLight.GetComponent<RotateShinyLight>().isFadeIn = true;
		}
		if(!firstBegin)
		{
				if(Time.time > currentActiveTimer)
				{
					currentActiveTimer =(Time.time + activeShowTimer);
					activeLight.isFadeOut =false;
					activeLight.isFadeIn = true;
				}
				
				if(Time.time > currentTimer)
				{
					currentTimer = (Time.time + lightShowTimer);
					shinyLight.GetComponent<RotateShinyLight>().isFadeOut =false;
					shinyLight.GetComponent<RotateShinyLight>().isFadeIn = true;
				}
			}
	}

	public float explodePower = 100.0f;
	/// <summary>
	/// Throws every spawned plush with gravity on, a random push of x in [-3, 3] and y in [4, 5]
	/// times explodePower, and a spin, then destroys them all after 3 s. It needs a Rigidbody2D on
	/// each plush and at least one entry in critters for the particle.
	/// </summary>
	public void ChainExplode()
	{

		Instantiate(explodeParticle,critters[0].transform.position,Quaternion.identity);

		for(int i = 0; i<critters.Count;i++)
		{
			critters[i].GetComponent<Rigidbody2D>().gravityScale =1.0f;
			critters[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-3f,3f),Random.Range(4f,5f))*explodePower);
			critters[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(-2f,2f) * (explodePower/2.0f));
		}
		Invoke("ClearAll",3.0f);

		
	}
}
