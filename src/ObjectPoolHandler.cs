/*
 * Returns an object to its PoolManager pool after a delay, or destroys it if no pool with the
 * stored id exists. The timer starts on enable unless isManual is set; INI, ManualDespawn and
 * DelayedManualDespawn start or perform the same despawn on demand.
 */
using System.Collections.Generic;
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class ObjectPoolHandler : MonoBehaviour {
	
	[SerializeField]
	string id;
	[SerializeField]
	float time;
	[SerializeField]
	bool isManual;

	void OnEnable(){
		if (isManual == false) {
			StartCoroutine (coUpdate ());
		}
	}

	public void INI(float val, string id){
		time = val;
		this.id = id;
		StartCoroutine (coUpdate ());
	}

	IEnumerator coUpdate(){

		yield return new WaitForSeconds (time);

		if (PoolManager.Pools.ContainsKey (id)) {
			PoolManager.Pools[id].Despawn(transform);
		} else {
			Destroy(gameObject);
		}
	}

	public void ManualDespawn(){
		if (PoolManager.Pools.ContainsKey (id)) {
			PoolManager.Pools[id].Despawn(transform);
		} else {
			Destroy(gameObject);
		}
	}

	public void DelayedManualDespawn(){
		// The wait belongs to the GlobalController instance, not this object, so the callback can
		// run after this handler has been destroyed.
		Go.Wait (AdvanceSingleton<GlobalController>.Instance, time, delegate(AbstractGoTween obj) {

			// Unity's overloaded null check catches a destroyed handler.
			if (this == null){
				return;
			}

			if (PoolManager.Pools.ContainsKey (id)) {
				PoolManager.Pools[id].Despawn(transform);
			} else {
				Destroy(gameObject);
			}

		});

	}

}
