/*
 * Makes a crystal pickup that randomly becomes red or green when set up and boosts the hero when
 * clicked. InitialAction picks the sprite, text key, effect id and the boost delegate `act`, so it
 * must run before any click. ClickAction flashes the item and defers to AddCrystall 0.2 s later.
 * That method applies the boost, shrinks the item and its shadow, and sends a flow effect to the
 * hero. On a timed schedule it then makes the hero blink, plays the spell animation, shows the
 * text, and destroys the object.
 */
using UnityEngine;
using I2.Loc;

public class Block_Crystall : ParentObject
{
	[SerializeField] private ObjectAnimator objanim;
	[SerializeField]
	private tk2dBaseSprite spr_item;
	[SerializeField] private tk2dSprite spr_shadow;
	[SerializeField]
	private tk2dSpriteAnimator animator;
	
	[SerializeField] private string item_id;

	System.Action act;

	private CrystallType _crystallType;

	string txt_id;
	string efx_id;
	private bool isItemTaken=false;

	enum CrystallType
	{
		red,
		yellow,
		green,
		blue
	}


	public override void OpenAction() {
		base.OpenAction();

		// The blink animation starts 0.3 s after opening.
		Go.Wait(this,0.3f, obj=>{
			Blink();
		});
	}

	private void Blink() {
		animator.gameObject.SetActive(true);
		// The animator object hides itself again once the animation completes.
		animator.SetCompleteEvent(_obj=>animator.gameObject.SetActive(false));
		animator.Play();
	}

	
	public override void InitialAction(string id = "") {
		
		// Random.value lies in 0..1, so about 65% of crystals are red and 35% green.
		if(Random.value>=0.35f) {
			spr_item.SetSprite("item_redCrystal");
			txt_id = "words_redCrystal";
			efx_id = "efx_redFlow";
			act = AddHP;
		} else {
			spr_item.SetSprite("item_greenCrystal");
			txt_id = "words_greenCrystal";
			efx_id = "efx_greenFlow";
			act = AddSH;
		}
	}
	/// <summary>
	/// Adds a +1 buff to the hero's HP vital, counts a red crystal in the statistics, redraws the
	/// HP display and records a RedCrystall spoil item.
	/// </summary>
	public void AddHP() {
		var hp = ObjectHero.Instance.ReturnVital("HP");
		VitalBuff b = new VitalBuff(1);
		hp.AddBuff(b);
		DataController.CurrentData.gameStatistics.data.redCrystals++;
		ObjectHero.Instance.GetComponent<UiHeroBehaviour>().RenderHP(ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"].CurrentValue,9999);
		GameController.Instance.spoilItemsID.Add(GlobalController.Instance.ReturnNewItem("RedCrystall"));
	}
	
	/// <summary>
	/// Applies the same steps as AddHP to the SH vital, for green crystals.
	/// </summary>
	public void AddSH() {
		var sh = ObjectHero.Instance.ReturnVital("SH");
		VitalBuff b = new VitalBuff(1);
		sh.AddBuff(b);
		ObjectHero.Instance.GetComponent<UiHeroBehaviour>().RenderSH(ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"].CurrentValue,999);
		DataController.CurrentData.gameStatistics.data.greenCrystals++;
		GameController.Instance.spoilItemsID.Add(GlobalController.Instance.ReturnNewItem("GreenCrystall"));
	}


	public override void ClickAction(){
		if(isItemTaken)
			return;
		isItemTaken = true;
		boxCollider.enabled = false;
		objanim.StopAnims();
		Go.to(spr_item, 0.1f,new GoTweenConfig()
		                     .colorProp ("color",  new Color(0.8f,0.8f,0.8f,1f),true)
		                     .setIterations(2, GoLoopType.PingPong)
		                     .setEaseType(GoEaseType.SineInOut)
		                     );
		// Runs after the two 0.1 s flash iterations finish.
		Invoke("AddCrystall", 0.2f);
		
	}
	
	private void AddCrystall(){
		objanim.StopAnims();
		// Clears the click flash before the shrink tweens start on the same sprite.
		Go.killAllTweensWithTarget(spr_item);
		spr_item.renderer.sortingLayerName = "gui";
		spr_item.SortingOrder = 1;
		// Uses the boost chosen in InitialAction; it must be assigned by now.
		act();

		Go.to(spr_shadow, 0.4f,new GoTweenConfig()
		                       .vector3Prop("scale", new Vector3(0,0,0))
		                       .setEaseType(GoEaseType.BackIn)
		                       );

		Go.to(spr_item, 0.4f,new GoTweenConfig()
		      .vector3Prop("scale", new Vector3(0,0,0))
		      .setEaseType(GoEaseType.BackIn)
		      );
		
		Go.to(this,0.31f, new GoTweenConfig()
			.onComplete(_f =>
			            {
								AddCrystalVals();
						})
				);



		// The flow effect spawns at the crystal and travels 0.4 s to a point beside the hero.
		Transform item = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn(efx_id, transform.position, Quaternion.identity);
		Go.to(item,0.4f,new GoTweenConfig().position(HeroDummy.Instance.transform.position+new Vector3(-20,60,0), false).setEaseType(GoEaseType.SineIn));

		// The three 0.4 s waits fire as the effect arrives.
		Go.Wait(this,0.4f, _obj=>{
			HeroDummy.Instance.BlinkHero();
		});
		Go.Wait(this,0.4f, _obj=>{
			HeroDummy.Instance.AnimationTrigger("spell");
		});
		Go.Wait(this,0.4f, _obj=>{
			ShowText();
		});
		// Destroying at 0.5 s lets the 0.4 s tweens and callbacks run first.
		Go.Wait(this,0.5f, _obj=>{
			Destroy(base.gameObject);
		});

	}

	private void ShowText(){
		// Shows the crystal's localized name 190 units above the hero, at z -10.
		Transform notif = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab",HeroDummy.Instance.transform.position+new Vector3(-20,190,0),Quaternion.identity);
		notif.transform.position = new Vector3(notif.transform.position.x, notif.transform.position.y, -10);
		notif.GetComponent<SpoilNotificator>().Notify(ScriptLocalization.Get("words/"+txt_id), new Color[] {GlobalController.ColorWhiteRGB, GlobalController.ColorWhiteRGB});
	}

	private void AddCrystalVals(){

	}
}
