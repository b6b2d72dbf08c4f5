/*
 * On each enable, emission is switched off on every particle system in this object and its
 * children. One frame later it is switched back on, and each system is restarted together with its
 * children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
    ParticleSystem[] systems;

    void OnEnable ()
    {
        // The array is cached so that WaitFrame acts on the same systems that were found at enable
        // time.
        systems = GetComponentsInChildren<ParticleSystem>();

        foreach(ParticleSystem system in systems){
            system.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame ()
    {
        yield return null;
        foreach(ParticleSystem system in systems){
            system.enableEmission = true;
            system.Play(true);
        }
    }
}
