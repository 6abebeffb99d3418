/*
 * Makes a mug pickup that raises the hero's morale by one. Clicking flashes the sprite, spawns a
 * pick effect and disables the collider. After 0.1 s, Act applies the morale, shows a localized
 * notification and destroys the object.
 */
using UnityEngine;
using I2.Loc;

public class Block_Mug: ParentObject
{
	[SerializeField]
	private tk2dBaseSprite spr;

	public override void ClickAction(){
		Go.to(spr, 0.1f,new GoTweenConfig()
		                     .colorProp ("color",  new Color(0.8f,0.8f,0.8f,1f),false)
		                     .setIterations(2, GoLoopType.PingPong)
		                     .setEaseType(GoEaseType.SineInOut)
		                     );
		PathologicalGames.PoolManager.Pools ["pool_fx"].Spawn ("efx_pickItem",transform.position,Quaternion.identity);
		// The collider is disabled in the same call, so later raycasts miss this mug.
		Invoke("Act", 0.1f);
		boxCollider.enabled = false;
	}
	
	private void Act(){
		ObjectHero.Instance.ChangeMorale(1);
		
		// The offset places the notification 30 units higher and 100 units further along z.
		Transform notif = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab",transform.position-new Vector3(0,-30,-100),Quaternion.identity);
		notif.GetComponent<SpoilNotificator>().Notify(ScriptLocalization.Get("words/words_morale")+" +1",new Color[] {GlobalController.ColorGreenRGB, GlobalController.ColorGreenRGB});
		Go.killAllTweensWithTarget(spr);
		Destroy(base.gameObject);
	}
}
