/*
 * Drives a pooled map cloud. Each time it spawns, it picks a random size and one of three sprites,
 * fades in, drifts left for 40 seconds and fades out at 38 seconds. It returns itself to the
 * "WorldMap" pool 0.6 seconds after the drift ends.
 */
using UnityEngine;

public class MapCloudScript : MonoBehaviour {

	[SerializeField]
	private tk2dSprite selfSprite;

	[SerializeField]
	private float minSize = 0.4f;

	[SerializeField] private float maxSize = 1f;

	void OnSpawned()
	{
		float val = Random.Range (minSize, maxSize);
		
		selfSprite.scale = new Vector2 (val, val);

		// The int overload of Random.Range(1,4) gives 1 to 3.
		selfSprite.SetSprite ("map_cloud" + (Random.Range (1, 4)));

		selfSprite.color = new Color (1, 1, 1, 0);

		Go.to (selfSprite, 0.5f, new GoTweenConfig ().tk2dColorProp (new Color (1, 1, 1, 1)).setEaseType (GoEaseType.BackOut));

		// A relative move: the cloud travels 440 to 1400 units to the left of its spawn point.
		Go.to (selfSprite.transform, 40, new GoTweenConfig ().position(new Vector3(Random.Range(440f, 1400f) *-1, 0, 0) , true).setEaseType(GoEaseType.Linear).onComplete(delegate(AbstractGoTween obj) {
			End();
		}));

		// The fade-out starts at 38 seconds and takes 0.5 seconds, so it ends before the drift
		// does.
		Go.Wait (this, 38, delegate(AbstractGoTween obj) {
			Go.to (selfSprite, 0.5f, new GoTweenConfig().tk2dColorProp (new Color (1, 1, 1, 0)).setEaseType (GoEaseType.BackOut));
		});



	}

	private void End()
	{
		Go.Wait (this, 0.6f, delegate(AbstractGoTween obj) {
			PathologicalGames.PoolManager.Pools["WorldMap"].Despawn(transform);
		});
	}


}
