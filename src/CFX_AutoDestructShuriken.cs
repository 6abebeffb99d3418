/*
 * At Awake, assigns a sorting layer and order to every particle system in the hierarchy. On each
 * enable, it can start a coroutine that checks every half second until the effect has died, then
 * despawns the effect to a pool, deactivates it or destroys it. StopAndWait and ManualStop stop
 * emission instead and schedule removal through Go.Wait after a delay.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Automatically destroys (or deactivates) the particle system when it finishes.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    /// <summary>
    /// This option has a higher performance cost, but could be used for looping particle systems
    /// </summary>
	public bool OnlyDeactivate;

    [SerializeField]
    LAYERTYPES layerType;

    [SerializeField]
    bool isDeactivationUsed = true;

    public string poolID;

    public string sortLayerName;

    [SerializeField]
    int sortingOrder;

    void Awake() {
        // GetComponentsInChildren also returns this object's own system, so the loop below
        // overwrites this assignment.
        particleSystem.renderer.sortingLayerName = sortLayerName;
        var pSystems = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (var pS in pSystems)
        {
            // An empty sortLayerName falls back to the enum name of layerType.
            if (sortLayerName != string.Empty)
            {
                pS.renderer.sortingLayerName = sortLayerName;
            }
            else
            {
                pS.renderer.sortingLayerName = layerType.ToString();
            }
            pS.renderer.sortingOrder = sortingOrder;
        }
    }

    void OnEnable() {
        // The check restarts on every enable, so an effect that is pooled and spawned again is
        // watched again.
        if (isDeactivationUsed) {
            StartCoroutine("CheckIfAlive");
        }
    }

    public void ForseStop() {
        Destroy(gameObject);
    }

    public void StopAndWait() {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        if (ps.IsAlive(true)) {
            ps.Stop(true);
            // Waiting startLifetime seconds lets particles already emitted finish before the
            // object is destroyed. If nothing is alive, nothing is scheduled.
            Go.Wait(this, ps.startLifetime, (objEff) =>
                   {
               Destroy(gameObject);
            });
        }
    }

	/// <summary>
	/// Does nothing if the system is already dead. Otherwise, after 1 second it despawns this
	/// transform from pool poolID, or after 1.1 seconds it destroys the object.
	/// </summary>
	public void ManualStop() {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		if (ps.IsAlive(true)) {
			ps.Stop(true);
            if (OnlyDeactivate)
            {
                Go.Wait(this, 1,
                           (objEff) =>
                       {
                           PoolManager.Pools[poolID].Despawn(transform);
               });
            }
            else
            {

                Go.Wait(this, 1.1f,
                            (objEff) =>
                        {
                            Destroy(gameObject);
               });
            }
		}
	}

	private System.Collections.IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		
		// The loop exits through the break once the system has died and has been handled.
		while(ps!=null) {
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true)) {
                // When a parent exists, the parent becomes the target, so the whole effect
                // hierarchy is removed.
                GameObject parObj = transform.gameObject;
				if(transform.parent != null)
                {
                    parObj = transform.parent.gameObject;
                }
                if(OnlyDeactivate) {
                    if (transform!=null)
                    {
                        // Only an unparented object, where parObj is this object, is handled here.
                        // It is despawned if the pool reports it spawned and destroyed otherwise.
                        if (transform.parent == null)
                        {
                            if (PoolManager.Pools[poolID].IsSpawned(parObj.transform))
                            {
                                PoolManager.Pools[poolID].Despawn(parObj.transform);
                            }
                            else 
                            {
                                Destroy(parObj);
                            }
                        }
                    }else 
                    {
						parObj.SetActive(false);
                    }
				}
				else {
					// Without OnlyDeactivate, the parent is destroyed when there is one.
					Destroy(parObj);
				}
				break;
			}
		}
	}
}
