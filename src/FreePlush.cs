/*
 * Tracks which plushes are unlocked as integer flags in PlayerPrefs, reached through a singleton
 * that creates its own GameObject on first use. Init seeds the flags, ShowUnlockedList counts them
 * into unlockCount, and IsNewUnlock tests a single flag by its full key.
 */
using UnityEngine;

public class FreePlush : MonoBehaviour
{
	public int unlockCount;
	
#region Singleton
	static FreePlush _instance = null;
	/// <summary>
	/// _instance is assigned only here, so the first access creates a GameObject named
	/// __FreePlush__ carrying this component. Because Unity's == treats a destroyed object as null,
	/// a new one is built after the old one is destroyed.
	/// </summary>
	public static FreePlush instance
	{
		get
		{
			if(_instance == null)
			{
				_instance =	 new GameObject("__FreePlush__").AddComponent<FreePlush>();
			}
			return _instance;
		}
	}
	#endregion Singleton

	public void Init()
	{
		// Cat and Tiger are set to 1 on every call, so any stored value for them is overwritten
		// and they start unlocked.
		PlayerPrefs.SetInt(".P_Cat",1);
		PlayerPrefs.SetInt(".P_Tiger",1);
		

		// The other twelve keys get 0 only when missing, so an unlock already saved survives later
		// calls.
		if(!PlayerPrefs.HasKey(".P_Ted"))
			PlayerPrefs.SetInt(".P_Ted",0);
		if(!PlayerPrefs.HasKey(".P_Turtle"))
			PlayerPrefs.SetInt(".P_Turtle",0);
		if(!PlayerPrefs.HasKey(".P_Pengu"))
			PlayerPrefs.SetInt(".P_Pengu",0);
		if(!PlayerPrefs.HasKey(".P_Rat"))
			PlayerPrefs.SetInt(".P_Rat",0);
		if(!PlayerPrefs.HasKey(".P_Sheep"))
			PlayerPrefs.SetInt(".P_Sheep",0);
		if(!PlayerPrefs.HasKey(".P_Monkey"))
			PlayerPrefs.SetInt(".P_Monkey",0);
		if(!PlayerPrefs.HasKey(".P_Ladybug"))
			PlayerPrefs.SetInt(".P_Ladybug",0);
		if(!PlayerPrefs.HasKey(".P_Ham"))
			PlayerPrefs.SetInt(".P_Ham",0);
		if(!PlayerPrefs.HasKey(".P_Fox"))
			PlayerPrefs.SetInt(".P_Fox",0);
		if(!PlayerPrefs.HasKey(".P_Elk"))
			PlayerPrefs.SetInt(".P_Elk",0);
		if(!PlayerPrefs.HasKey(".P_Elephant"))
			PlayerPrefs.SetInt(".P_Elephant",0);
		if(!PlayerPrefs.HasKey(".P_Bunny"))
			PlayerPrefs.SetInt(".P_Bunny",0);
		
	}


	/// <summary>
	/// Counts the unlocked plushes into unlockCount, from 0 on every call.
	/// </summary>
	public void ShowUnlockedList()
	{
		unlockCount = 0;
		// Only a stored 1 counts, so any other nonzero value is skipped. After a fresh Init the
		// count is 2, and with all fourteen keys at 1 it is 14.
		if(PlayerPrefs.GetInt(".P_Cat",0)== 1)
		{
			unlockCount++;
		}
		
		if(PlayerPrefs.GetInt(".P_Tiger",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Ted",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Turtle",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Pengu",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Rat",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Sheep",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Monkey",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Ladybug",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Ham",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Bunny",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Fox",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Elk",0) == 1)
		{
			unlockCount++;
		}
		if(PlayerPrefs.GetInt(".P_Elephant",0) == 1)
		{
			unlockCount++;
		}
	}

	/// <summary>
	/// Takes the full PlayerPrefs key; a missing key reads as 0 and so also returns true.
	/// </summary>
	public bool IsNewUnlock(string plushname)
	{
		print(plushname+"Free? "+PlayerPrefs.GetInt(plushname,0));
		if(PlayerPrefs.GetInt(plushname,0) == 0)
			return true;
		else
			return false;
	}

}
