using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    ParticleSystem[] systems;
    
	void Awake () 
	{
		//Temporarily disable all child systems to let them initialize particles w/o performance issues
        systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems) ps.enableEmission = false;
            
        StartCoroutine("WaitFrame");
	}
    
    IEnumerator WaitFrame()
    {
        // Waits one frame with emission off before the systems emit.
        yield return null;
        foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			// Play(true) also restarts the child systems.
			ps.Play(true);
		}
    }
    
}
