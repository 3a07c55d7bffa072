/*
 * Destroys its own game object once the attached particle system has no live particles left.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class particleAutoDestroy : MonoBehaviour
{
    ParticleSystem ps;

	public virtual void Start()
	{
		ps = GetComponent<ParticleSystem>();
	}
	
	public virtual void Update()
	{
        if(ps && !ps.IsAlive()){
            Destroy(this.gameObject);
        }
	}
}
