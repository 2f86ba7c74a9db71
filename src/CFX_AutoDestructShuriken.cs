/*
 * Polls the attached particle system every half second after each enable; once neither it nor its
 * children have live particles, it deactivates the object if OnlyDeactivate is set, otherwise
 * destroys it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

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
		    if(!GetComponent<ParticleSystem>().IsAlive(true))
		    {
			    if(OnlyDeactivate)
				    this.gameObject.SetActive(false);
			    else
				    GameObject.Destroy(this.gameObject);
			    // Ends the coroutine; a later OnEnable starts a fresh poll.
			    break;
		    }
        }
	}
    
}
