/*
 * Keeps a row of plush targets. AddNewTarget appends a type, builds a sprite object with a
 * HomePlushCollider, slides it into its slot and plays its sound. ClearAll later moves every
 * target off and empties the lists. targetPlush, targets and homeNumber grow together, one entry
 * per added target.
 */
using System.Collections.Generic;
using UnityEngine;

public class Home : MonoBehaviour 
{
	public List<PLUSHTYPE> targetPlush;
	public List<GameObject> targets;
	public List<Transform> targetPosition;
	[HideInInspector] public int homeNumber = 0;
	public float Yposition;
	public float shiftSpeed = 2.0f;
	public float moveOffSpeed = 5.0f;

	public void AddNewTarget (PLUSHTYPE newPlush) 
	{
		targetPlush.Add (newPlush);
		// targetPlush[homeNumber] is the type just added, as long as homeNumber equals the list
		// count before the add.
		GameObject target = new GameObject (string.Empty + targetPlush [homeNumber]);
		target.AddComponent<HomePlushCollider> ();
		target.GetComponent<HomePlushCollider> ().targetPlush = targetPlush [homeNumber];
		
		target.AddComponent<SpriteRenderer>();
		// Loads the sprite by the name SearchByType gives; for example, CAT gives Plush_Cat.
		target.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load(SearchByType(targetPlush[homeNumber]), typeof(Sprite));
		target.GetComponent<SpriteRenderer>().sortingOrder = 1;
		target.GetComponent<SpriteRenderer>().sortingLayerName = "Forground";
		
		target.transform.parent = transform;

		// MoveFrom animates from the given point to the current one. The third target (homeNumber
		// 2) sits at slot 2 and slides in from slot 1, while the first target starts and ends at
		// slot 0, so it does not travel.
		if (homeNumber != 0) 
		{
			target.transform.position = targetPosition [homeNumber].position;
			ShiftMove (target,targetPosition [homeNumber - 1].position);
		} 
		else 
		{
			target.transform.position = targetPosition [0].position;
			ShiftMove(target,targetPosition [0].position);
		}
		
		// Uses the same name under PlushSound, for example PlushSound/Plush_Fox.
		AudioClip plushSound = Resources.Load("PlushSound/" + SearchByType(targetPlush[homeNumber])) as AudioClip;
		if (plushSound && !IStatic.isMute) 
		{
			AudioSource.PlayClipAtPoint(plushSound, transform.position);
		}
		
		targets.Add (target);
		homeNumber++;
	}
	
	private void ShiftMove (GameObject go, Vector3 pos)
	{
		iTween.MoveFrom(go, iTween.Hash("x",pos.x ,"y", pos.y, "time", shiftSpeed));
	}
	
	/// <summary>
	/// IndexOf finds the first match, so the result depends only on the type. A type not yet in
	/// targetPlush gives index -1, and the indexer throws. Any value other than the fourteen listed
	/// returns null.
	/// </summary>
	public string SearchByType (PLUSHTYPE pl)
	{
		int index = targetPlush.IndexOf (pl);
		
		if (targetPlush [index] == PLUSHTYPE.BUG)
		{
			return "Plush_Ladybug";
		} 
		else if (targetPlush[index] == PLUSHTYPE.CAT)
		{
			return "Plush_Cat";
		} 
		else if (targetPlush[index] == PLUSHTYPE.FOX) 
		{
			return "Plush_Fox";
		} 
		else if (targetPlush[index] == PLUSHTYPE.HAM) 
		{
			return "Plush_Hamster";
		} 
		else if (targetPlush[index] == PLUSHTYPE.PENGU)
		{
			return "Plush_Pengu";
		} 
		else if (targetPlush[index] == PLUSHTYPE.RAT)
		{
			return "Plush_Rat";
		} 
		else if (targetPlush[index] == PLUSHTYPE.TIGER) 
		{
			return "Plush_Tiger";
		} 
		else if (targetPlush[index] == PLUSHTYPE.TED)
		{
			return "Plush_Ted";
		} 
		else if (targetPlush[index] == PLUSHTYPE.BUNNY)
		{
			return "Plush_Bunny";
		} 
		else if (targetPlush[index] == PLUSHTYPE.ELK)
		{
			return "Plush_Elk";
		} 
		else if (targetPlush[index] == PLUSHTYPE.TURTLE) 
		{
			return "Plush_Turtle";
		} 
		else if (targetPlush[index] == PLUSHTYPE.SHEEP) 
		{
			return "Plush_Sheep";
		} 
		else if (targetPlush[index] == PLUSHTYPE.MONKEY)
		{
			return "Plush_Monkey";
		} 
		else if (targetPlush[index] == PLUSHTYPE.ELEPHANT) 
		{
			return "Plush_Elephant";
		} 
		
		return null;
	}
	
	/// <summary>
	/// Matches are exact and case-sensitive; any other name falls back to CAT.
	/// </summary>
	private PLUSHTYPE SearchByString (string plushname)
	{
		if (plushname == "P_Ladybug") 
		{
			return PLUSHTYPE.BUG;
		} 
		else if (plushname == "P_Cat")
		{
			return PLUSHTYPE.CAT;
		} 
		else if (plushname == "P_Fox")
		{
			return PLUSHTYPE.FOX;
		} 
		else if (plushname == "P_HAM")
		{
			return PLUSHTYPE.HAM;
		} 
		else if (plushname == "P_Pengu")
		{
			return PLUSHTYPE.PENGU;
		} 
		else if (plushname == "P_Rat") 
		{
			return PLUSHTYPE.RAT;
		} 
		else if (plushname == "P_Tiger") 
		{
			return PLUSHTYPE.TIGER;
		} 
		else if (plushname == "P_Ted")
		{
			return PLUSHTYPE.TED;
		} 
		else if (plushname == "P_Bunny") 
		{
			return PLUSHTYPE.BUNNY;
		} 
		else if (plushname == "P_Elk") 
		{
			return PLUSHTYPE.ELK;
		} 
		else if (plushname == "P_Turtle") 
		{
			return PLUSHTYPE.TURTLE;
		} 
		else if (plushname == "P_Sheep") 
		{
			return PLUSHTYPE.SHEEP;
		} 
		else if (plushname == "P_Monkey") 
		{
			return PLUSHTYPE.MONKEY;
		} 
		else if (plushname == "P_Elephant")
		{
			return PLUSHTYPE.ELEPHANT;
		} 
		
		return PLUSHTYPE.CAT;
	}
	
	public void ClearAll ()
	{
		// Invoke calls this class's parameterless Destroy by name after 0.1 seconds.
		Invoke ("Destroy", 0.1f);
	}
	
	
	private void Destroy ()
	{
		foreach (GameObject target in targets)
		{
			// Each target drifts moveOffSpeed units along x over 5 seconds but is destroyed after
			// 2.
			iTween.MoveAdd(target, iTween.Hash("x", moveOffSpeed, "time", 5));
			Destroy (target, 2.0f);
			
			// One decrement per target returns homeNumber to zero when it matched the target
			// count, so the next added target starts at slot 0.
			homeNumber--;
		}
		
		// A scene object named __Critters must exist; each of its children is destroyed.
		foreach (Transform plush in GameObject.Find("__Critters").transform) 
		{
			Destroy (plush.gameObject);
		}
		
		targetPlush.Clear ();
		targets.Clear ();
	}
}
