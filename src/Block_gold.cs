/*
 * Makes a gold coin pickup. OpenAction names the block, schedules a blink and sets the coin amount
 * from the world type and monster level. A click flashes the coin and calls AddGold 0.2 s later.
 * If the tithe check refuses, KillCoin shows a tithe message and removes the coin. Otherwise
 * AddGold shows the total, flies the coin away and hands the total to the notification.
 */
using UnityEngine;
using I2.Loc;

public class Block_gold: ParentObject
{
	[SerializeField]
	private tk2dBaseSprite goldSpr;
	[SerializeField] private ObjectAnimator objanim;

	[SerializeField]
	private tk2dSprite spr_shadow;//тень
	public int amountGold =1;

	[SerializeField]
	private tk2dSpriteAnimator animator;
	
	private bool isItemTaken=false;
	
	public override void OpenAction() {
		// Set before the base call so BlockName is ready for later events.
		BlockName = "GoldCoin";
		base.OpenAction();
		
		Go.Wait(this, 0.3f, obj=>{
			Blink();
		});


		// World type 0 gives 1 coin, and forest or desert give 2. Any other world keeps the
		// serialized amount.
		if((int)GameController.Instance.dungeonLevel.worldType == 0) {
			amountGold = 1;
		}

		if(GameController.Instance.dungeonLevel.worldType == WORLDTYPE.forest) {
			amountGold = 2;
		}
		if(GameController.Instance.dungeonLevel.worldType == WORLDTYPE.desert) {
			amountGold = 2;
		}

		// Level 2 adds 1 and level 3 adds 2, so forest at level 3 gives 2 + 2 = 4. Other levels
		// add nothing.
		switch(DataController.CurrentData.currentDungeonData.monsterVitalLevel) {
		case 2:
		amountGold++;
			break;
		case 3: amountGold=amountGold+2;
			break;
		}
		
	}

	private void Blink() {
		animator.gameObject.SetActive(true);
		animator.SetCompleteEvent(_obj=>animator.gameObject.SetActive(false));
		animator.Play();
	}


	public override void ClickAction(){
		if(isItemTaken)
			return;
		isItemTaken = true;
		boxCollider.enabled = false;
		objanim.StopAnims();
		Go.to(goldSpr, 0.1f,new GoTweenConfig()
		                     .colorProp ("color",  new Color(0.8f,0.8f,0.8f,1f),true)
		                     .setIterations(2, GoLoopType.PingPong)
		                     .setEaseType(GoEaseType.SineInOut)
		                     );
		Invoke("AddGold", 0.2f);
		
	}
	
	private void AddGold(){
		bool canTaken = GlobalController.Instance.TitheEvent();
		// When TitheEvent returns false, the coin is lost instead of collected.
		if (!canTaken) {
			KillCoin();
			return;
		}
		objanim.StopAnims();
		Transform notif = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab",transform.position-new Vector3(0,-30,0),Quaternion.identity);
		notif.transform.position = new Vector3(notif.transform.position.x, notif.transform.position.y, -10);
		// The total is amountGold plus the truncated GoldBonus vital plus the statistics bonus.
		// For example, 4 + (int)1.7 + 2 = 7.
		notif.GetComponent<SpoilNotificator>().Notify(ScriptLocalization.Get("words/words_gold")+" +"+(amountGold + (int)ObjectHero.Instance.ObjectData.VitalParameteres.Params["GoldBonus"].CurrentValue
		                                              +DataController.CurrentData.gameStatistics.data.GoldBonus),new Color[] {new Color(235/255f, 1, 47/255f,1), new Color(255/255f, 174/255f,0,1)});
		Go.killAllTweensWithTarget(goldSpr);



		goldSpr.renderer.sortingLayerName = "gui";
		goldSpr.SortingOrder = 6;

		Go.to(spr_shadow, 0.2f,new GoTweenConfig()
		                       .vector3Prop("scale", new Vector3(0,0,0))
		                       .setEaseType(GoEaseType.SineIn)
		                       );

		// The spark event fires at 0.4 s, just before the 0.41 s scale tween destroys the object.
		Go.to(goldSpr.transform, 0.4f,new GoTweenConfig()
		                     .vector3Prop("position", new Vector3(-285,536,-10))
			.setEaseType(GoEaseType.SineIn)
			.rotation(new Vector3(0,0,+180), true)
			.onComplete(_iobj => Messenger.Broadcast("event_sparkGold"))
		                     );

		// An empty 0.39 s tween serves as a timer that credits the total through the notification.
		Go.to(notif, 0.39f,new GoTweenConfig()
			.onComplete(_f => 
			            {
								notif.GetComponent<SpoilNotificator>().AddGoldVals(amountGold + (int)ObjectHero.Instance.ObjectData.VitalParameteres.Params["GoldBonus"].CurrentValue + DataController.CurrentData.gameStatistics.data.GoldBonus, BlockName);
						})
				);

		// Shrinks each axis by 0.4 relative to its current scale.
		Go.to(goldSpr, 0.41f,new GoTweenConfig()
			.vector3Prop("scale",new Vector3 (-0.4f,-0.4f,-0.4f),true)
			.setEaseType(GoEaseType.SineIn)
			.onComplete(_obj=> Destroy(base.gameObject))
			);


		SoundManager.PlaySFX ("coin_collect_v2");

	}

	/// <summary>
	/// Handles a tithed coin. The parent block becomes empty, and the coin shrinks and is destroyed
	/// without gold being added.
	/// </summary>
	private void KillCoin(){
		objanim.StopAnims();
		Transform notif = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab",transform.position-new Vector3(0,-30,0),Quaternion.identity);
		notif.transform.position = new Vector3(notif.transform.position.x, notif.transform.position.y, -10);
		notif.GetComponent<SpoilNotificator>().Notify(ScriptLocalization.Get("Effects/eff_tithe"),new Color[] {new Color(235/255f, 1, 47/255f,1), new Color(255/255f, 174/255f,0,1)});
		Go.killAllTweensWithTarget(goldSpr);
		                 
		GetComponent<ParentObject>().parent.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
		goldSpr.renderer.sortingLayerName = "gui";
		goldSpr.SortingOrder = 1;
		
		Go.to(spr_shadow, 0.2f,new GoTweenConfig()
		      .vector3Prop("scale", new Vector3(0,0,0))
		      .setEaseType(GoEaseType.SineIn)
		      );
		
		// A relative -1 change takes a unit scale to zero over 0.2 s.
		Go.to(goldSpr, 0.2f,new GoTweenConfig()
		      .vector3Prop("scale",new Vector3 (-1,-1,-1),true)
		      .setEaseType(GoEaseType.SineIn)
		      .onComplete(_obj=> Destroy(base.gameObject))
		      );
	}

	/// <summary>
	/// Computes the same total as the notification, then fires the gather and coin events.
	/// </summary>
	private void AddGoldVals(){
		int gold = amountGold + (int)ObjectHero.Instance.ObjectData.VitalParameteres.Params["GoldBonus"].CurrentValue+DataController.CurrentData.gameStatistics.data.GoldBonus;
		GameController.Instance.GatherItemEvent("GoldCoin");
		GameController.Instance.GetCoinsEvent(gold);
		GameController.Instance.GatherItemEvent(BlockName);
	}
}
