/*
 * Plays a timed spell: the screen darkens, the hero speaks and casts, a hand strikes one monster,
 * then the overlay fades and the object returns to the "pool_fx" pool. INIHAND starts the sequence
 * and after 0.7 s calls ContinueHand, which schedules the strike and then End. A null target goes
 * straight to the fade-out. The order of steps rests only on the delays of the Go tweens and
 * waits.
 */
using UnityEngine;

public class GodHandHandler : MonoBehaviour {
	[SerializeField] tk2dBaseSprite spr_black;
	[SerializeField] tk2dBaseSprite spr_hand;
	[SerializeField] Transform tr_hand;

	/// <summary>
	/// Resets the overlay alpha and the hand height on despawn, so the next spawn starts from the
	/// same state.
	/// </summary>
	void OnDespawned()
	{
		spr_black.color = new Color(0, 0, 0, 0);
		tr_hand.localPosition = new Vector3 (0, 780, 0);
	}

	public void INIHAND(ObjectMonster target)
	{
		if (target == null) 
		{
			// Does the same as End: the hero draw layer is restored at 0.5 s, then the object
			// despawns at 0.51 s, so the reset runs first.
			Go.to(spr_black, 0.5f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0)).setEaseType(GoEaseType.CircOut));
			Go.Wait(this, 0.5f, delegate(AbstractGoTween obj)
				{
					HeroDummy.Instance.SetDrawLayer(2, 2);
				});
			Go.Wait(this, 0.51f, delegate(AbstractGoTween obj)
			                {
					PathologicalGames.PoolManager.Pools["pool_fx"].Despawn(transform);
								});
			return;
		}
		// Only x follows the target's center, so the later move to the target is vertical.
		tr_hand.position = new Vector3 (target.CenterPointTransform.position.x, tr_hand.position.y, 0);
		Go.to(spr_black, 0.5f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0.75f)).setEaseType(GoEaseType.CircOut));
		var dialogList = new System.Collections.Generic.List<string> ();
		dialogList.Add(I2.Loc.ScriptLocalization.Get ("Dialogs/dialog_paladinDivineIntervation"));
		var itemGO1 = Instantiate (Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] endPositions = {
			new Vector2 (300, 80)
		};

		itemGO1.GetComponent<BlobController>().INI(new string[] { dialogList[0] }, endPositions, HeroDummy.Instance.transform.position - new Vector3 (30, -290, 0), BLOBPOINTER.down, 60, "gui");

		itemGO1.GetComponent<BlobController>().EndByTime(0.8f);

		var _quote = DataController.CurrentData.current_hero.GetRandomQuoteID("DivineIntervation");
		if (_quote != null)
		{
			SoundManager.PlaySFX(_quote);
		}
		// End sets the hero back to draw layer (2, 2).
		HeroDummy.Instance.SetDrawLayer (6, 0);
		HeroDummy.Instance.AnimationTrigger ("spell");

		if (target != null) 
		{
			target.uiBehaviour.ChangeLayer (4, 0);
			target.uiLayerBehaviour.ChangeLayer(4,4);
		}

		Go.Wait(this, 0.7f, delegate(AbstractGoTween obj)
		         {
					ContinueHand(target);
		         });
	}

	void ContinueHand(ObjectMonster target)
	{
		if (target != null)
		{

		// After 0.4 s the hand moves to the target in 0.2 s and yoyos back, finishing at 0.8 s.
		// The squash to y-scale 0.7 starts at 0.5 s, and the effect, damage and shake all fire at
		// 0.55 s.
		Go.to (tr_hand, 0.2f, new GoTweenConfig().position (new Vector3 (target.transform.position.x, target.transform.position.y, 0)).setEaseType (GoEaseType.Linear).setIterations (2, GoLoopType.Yoyo).setDelay (0.4f));
		Go.to (tr_hand, 0.1f, new GoTweenConfig().scale (new Vector3(1, 0.7f, 1)).setEaseType (GoEaseType.BounceInOut).setIterations (2, GoLoopType.Yoyo).setDelay (0.5f));
			
		Go.Wait(this, 0.55f, delegate(AbstractGoTween obj)
		         {
				PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("efx_handBlow", target.transform.position - new Vector3 (0,50,0), Quaternion.Euler (200, 0, 0));
		});

		Go.Wait(this, 0.55f, delegate(AbstractGoTween obj)
		         {
				target.GetDamageWithoutMiss(new AttackData(9999, ELEMENT.phys, 0, new System.Collections.Generic.List<MODIFIERTYPE> { MODIFIERTYPE.Piercing, MODIFIERTYPE.superhit}));
		         });

		// Each axis gets an integer in -20..20, since int Random.Range excludes 21.
		Go.to (Camera.main.transform, 0.34f, new GoTweenConfig().shake (new Vector3 (UnityEngine.Random.Range(-20, 21), UnityEngine.Random.Range(-20, 21), 0), GoShakeType.Position).setEaseType (GoEaseType.BackOut).setDelay (0.55f));

		// At 1.2 s the hand's return, done at 0.8 s, has finished.
		Go.Wait(this, 1.2f, delegate(AbstractGoTween obj)
			{
				End();
			});

		} else
		{
				End();
		}
	}

	void End()
	{
		Go.to(spr_black, 0.5f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0)).setEaseType(GoEaseType.CircOut));
		Go.Wait(this, 0.5f, delegate(AbstractGoTween obj)
			{
				HeroDummy.Instance.SetDrawLayer(2, 2);
			});
		Go.Wait(this, 0.51f, delegate(AbstractGoTween obj)
			{
				PathologicalGames.PoolManager.Pools["pool_fx"].Despawn(transform);
			});
	}
}
