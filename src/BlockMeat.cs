/*
 * Makes a collectible meat pickup that gives the hero one meat when clicked. ClickAction flashes
 * the sprite, blocks further clicks, and calls AddMeat 0.2 s later. AddMeat adds the meat, shows a
 * notification, flies the sprite away, fades it and plays a sound. The object is destroyed when
 * the flight tween finishes.
 */
using UnityEngine;
using I2.Loc;

public class BlockMeat: ParentObject
{
	[SerializeField]
	private tk2dBaseSprite meatSpr;
	[SerializeField] private ObjectAnimator objanim;

	[SerializeField]
	private tk2dSprite spr_shadow;//тень
	/// <summary>
	/// Guards against a second click before the collider change takes effect.
	/// </summary>
	private bool isItemTaken=false;
	
	public override void ClickAction(){

		if(isItemTaken)
			return;
		isItemTaken = true;
		boxCollider.enabled = false;
		Go.to(meatSpr, 0.1f,new GoTweenConfig()
		                     .colorProp ("color",  new Color(0.8f,0.8f,0.8f,1f),true)
		                     .setIterations(2, GoLoopType.PingPong)
		                     .setEaseType(GoEaseType.SineInOut)
		                     );
		// The flash is two 0.1 s ping-pong iterations, so 0.2 s starts the pickup right after it
		// ends.
		Invoke("AddMeat", 0.2f);
		
	}

	private void AddMeat(){
		objanim.StopAnims();
		int meatCount = 1;
		ObjectHero.Instance.Meat_VALUE += meatCount;
		
		// Subtracting (0,-30,0) puts the notification 30 units above the block.
		Transform notif = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab",transform.position-new Vector3(0,-30,0),Quaternion.identity);
		notif.transform.position = new Vector3(notif.transform.position.x, notif.transform.position.y, - 50);
		notif.GetComponent<SpoilNotificator>().Notify(ScriptLocalization.Get("words/words_food")+" +"+meatCount,new Color[] {new Color(235/255f, 1, 47/255f,1), new Color(255/255f, 174/255f,0,1)});
		// Stops the click flash so it does not fight the tweens below.
		Go.killAllTweensWithTarget(meatSpr);



		meatSpr.renderer.sortingLayerName = "gui";
		meatSpr.SortingOrder = -1;

		Go.to(spr_shadow, 0.2f,new GoTweenConfig()
		                       .vector3Prop("scale", new Vector3(0,0,0))
		                       .setEaseType(GoEaseType.SineIn)
		                       );

		// The 0.41 s flight ends the object's life, after the 0.15 s fade below has already
		// broadcast its event.
		Go.to(meatSpr.transform, 0.41f,new GoTweenConfig()
		                     .vector3Prop("position", new Vector3(-142,536,-10))
			.setEaseType(GoEaseType.SineIn)
			.rotation(new Vector3(0,0,+180), true)
			.onComplete(_iobj => Destroy(base.gameObject))
		                     );



		// A relative alpha change of -1 fades an opaque sprite to invisible.
		Go.to(meatSpr, 0.15f,new GoTweenConfig()
		      .colorProp("color",new Color(0,0,0,-1), true)
			.setEaseType(GoEaseType.SineIn)
			.onComplete(_obj=> Messenger.Broadcast("event_sparkMeat"))
		      );


		SoundManager.PlaySFX ("take_meat");
	}
}
