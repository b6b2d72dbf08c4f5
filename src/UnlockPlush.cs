/*
 * Shows one plush in an unlock gallery, with its unlocked sprite if FreePlush no longer reports it
 * as a new unlock. The "P_Cat" entry also writes the overall unlock summary. Clicking plays the
 * parent's selection animation and shows the plush's name or its unlock level.
 */
using UnityEngine;

public class UnlockPlush : MonoBehaviour 
{
    private Animator anim;
    private SpriteRenderer iRen;
    public Sprite unlockedSprite;
    public int unlockLevel = 0;
    
	// Use this for initialization
	void Start () 
    {
        iRen = GetComponent<SpriteRenderer>();
        // The unlock key is "." plus the parent's name, e.g. ".P_Fox".
        if(!FreePlush.instance.IsNewUnlock("." + transform.parent.name))
        {
            iRen.sprite = unlockedSprite;
        }

        // Only the object under "P_Cat" writes the summary, so it appears once per scene.
        if (transform.parent.name == "P_Cat")
        {
            FreePlush.instance.ShowUnlockedList();
            UnityEngine.UI.Text unlockedText = GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>();
            int unlockedCount = FreePlush.instance.unlockCount;
            // The total is fixed at 14; with 10 unlocked the text reads "Unlocked 10 Plushes." and
            // "4 left.".
            if (( 14 - unlockedCount) == 0)
            {
                unlockedText.text = "Congrats!\nAll Plushes Unlocked.";
            } else
                unlockedText.text = "Unlocked " +  unlockedCount + " Plushes.\n " + ( 14 - unlockedCount) + " left.";
        }

	}

    void OnMouseDown()
    {
        anim = transform.parent.GetComponent<Animator>();
        anim.enabled = true;
        anim.Play("SelectedAnim");
        // iTween.Stop() with no arguments stops every tween in the scene, including the pulse of a
        // plush selected earlier.
        iTween.Stop();
        UnityEngine.UI.Text nameText = GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>();
        if (!FreePlush.instance.IsNewUnlock("." + transform.parent.name))
        {       
            // Substring(2) drops the first two characters, so "P_Fox" is shown as "Fox".
            nameText.text = transform.parent.name.Substring(2) + "\n<color=#00FF00FF>UNLOCKED</color>";
        }
        else
            nameText.text = " ???\nUnlock at " + unlockLevel;
        // Pulses the selected plush's scale until the next iTween.Stop().
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 1, "looptype", "pingpong", "easetype", "linear"));
    }

	void OnAnimEnd()
	{}
}
