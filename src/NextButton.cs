/*
 * Forwards a press to the gallery's Next or Prev, chosen by isNext.
 */
using UnityEngine;

public class NextButton : MonoBehaviour
{
	public DownloadPlush dp;
	public bool isNext = true;
	
	void OnMouseDown()
	{
		if(isNext)
			dp.Next();
		else
			dp.Prev();
	}
}
