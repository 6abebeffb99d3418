using UnityEngine;
using System.Collections;

/// <summary>
/// Automatically re-enables particle emission one frame after the particle system is activated
/// - it forces the shurikens to refresh and avoids the big velocity that they sometimes have on first frame.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	
	void OnEnable() {
		// Fetched on every enable, so the list reflects the current children.
		systems = GetComponentsInChildren<ParticleSystem>();
		for(int i=0; i<systems.Length; i++) {
			systems[i].enableEmission = false;
		}
		
		StartCoroutine("WaitFrame");
	}
	
	private IEnumerator WaitFrame () {
		// Waits one frame before emission resumes; Play(true) restarts child systems too.
		yield return null;
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }
	}
}
