/*
 * Goblin king boss built on the shared base. After InitializeHealthBar sets up the monster data
 * and subscribes to the battle turn event, each turn advances a counter while HP is above zero.
 * Every fourth turn the boss roars: it damages and silences the hero and briefly lifts its nose
 * sprites to a higher sorting layer. The other public methods play random clips or shake the
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossGoblinGameObject : BaseBossGameObject
{
	[SerializeField]
	private ObjectMonster bossDataObject;

	[SerializeField]
	private List<SpriteRenderer> extraSpritesNose;

	int turns = 0;

	public void ShakeCamera()
	{
		// Integer Random.Range excludes the upper bound, so each x and y shake offset falls
		// between -20 and 20.
		Go.to(Camera.main.transform,  0.6f, new GoTweenConfig().shake(new Vector3(Random.Range(-20,21),Random.Range(-20,21), 1), GoShakeType.Position, 1, false).setEaseType(GoEaseType.SineIn));
	}

	public void AppearSound()
	{
		string[] sounds = new string[]{"goblin_king_appears_01", "goblin_king_appears_02"};
		SoundManager.PlaySFX(sounds[Random.Range(0, 2)]);
	}

	public void DeathSound()
	{
		SoundManager.PlaySFX("goblin_king_death");
	}

	public void MakeAttackSound()
	{
		string[] sounds = new string[]{"goblin_king_attack_01", "goblin_king_attack_02"};
		SoundManager.PlaySFX (sounds [Random.Range (0, 2)]);
	}

	public void MakeAttackSound2()
	{
		SoundManager.PlaySFX("goblin_king_attack_03");
	}

	public void MakeIdleSound()
	{
		string[] sounds = new string[]{"goblin_king_idle_01", "goblin_king_idle_02", "goblin_king_idle_03", "goblin_king_idle_04", "goblin_king_idle_05", "goblin_king_idle_06"};
		SoundManager.PlaySFX (sounds [Random.Range (0, 6)]);
	}

	public override void SetPlace()
	{
		GlobalTransform.position 	= new Vector3(0,  85, 0);
		SelfTransform.localScale 	= new Vector3(0, 0, 0);
	}

	public override void InitializeHealthBar()
	{
		bossDataObject.Initialize(true);
		bossDataObject.OpenEvent();
		bossDataObject.RecalculateCenterPosition();

		GameController.BattleTurnEvent += MakeTurn;
	}

	private void MakeTurn()
	{
		if (bossDataObject.HP_VALUE <= 0)
			return;
		
		// For example, turns 1, 2 and 3 do nothing, and turn 4 roars and resets the counter to 0,
		// so a roar comes every four turns while the boss is alive.
		turns++;

		if (turns == 4) {
			Roar();
			turns = 0;
		}
	}

	private void Roar()
	{
		for (int i = 0; i < extraSpritesNose.Count; i++) {
			extraSpritesNose[i].renderer.sortingLayerID = 5;
		}
		
		bossAnimator.SetTrigger("attack2");
		
		ObjectHero.Instance.RecieveDamageAction(new AttackData(2, ELEMENT.phys, 0, new List<MODIFIERTYPE>{MODIFIERTYPE.none}));
		
		ObjectHero.Instance.AddEffect("Silence", 100, -1);
		
		// After 0.25 s the nose sprites return to layer 2.
		Go.Wait(this, 0.25f, obj => {
			for (int i = 0; i < extraSpritesNose.Count; i++) {
				extraSpritesNose[i].renderer.sortingLayerID = 2;
			}			
		});
	}
}
