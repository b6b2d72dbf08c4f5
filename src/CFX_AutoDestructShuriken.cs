/*
 * Each time the object is enabled, it checks every half second whether the particle system or any
 * of its child systems is still alive. Once none is, the object is deactivated if OnlyDeactivate
 * is set and destroyed otherwise, and the loop ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour 
{
	public bool OnlyDeactivate;
	
	void OnEnable() 
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true)) {
               if(OnlyDeactivate)
               {
						gameObject.SetActive(false);
               }
               else
               {
					GameObject.Destroy(gameObject);
               }
                
                break;
            }
        }
    }
}
