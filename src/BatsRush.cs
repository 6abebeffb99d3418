/*
 * Triggered through GlobalAction, this skill schedules a bat hit on every active monster, heals
 * the hero by a share of the summed hit damage, and then lowers the hero bar charge. Both
 * per-level percentage tables are indexed by chargeAmount, and attackValue, healing and GetValues
 * all read them that way.
 */
using UnityEngine;

public class BatsRush : Skill {
	ObjectHero hero;
	static System.Action<AbstractGoTween> dvn;
	float attackVal = 1f;

//										   0	1	2	3	4	5
	float[] hpMods = new float[] {10f,		20f,	30f,	40f,	50f,	60f};
	float[] atMods = new float[] {5f,		10f,	10f,	15f,	15f,	20f};


	/// <summary>
	/// Base 1 plus the rounded percentage of attack; for example, AT 200 at charge 1 gives 1 +
	/// round(200 × 0.10) = 21. The Vampire spec is used when no hero instance exists.
	/// </summary>
	float attackValue {
							get {
								if (ObjectHero.Instance != null) {
									return attackVal + Mathf.Round(ObjectHero.Instance.AT_VAL * (atMods[this.chargeAmount] * 0.01f));
								}
								return attackVal + Mathf.Round(GetHeroSpec(HEROCLASS.Vampire).hVals["AT"].CurrentValue * (atMods[this.chargeAmount] * 0.01f));
							}}
	
	float healValue { get { return hpMods[this.chargeAmount];}}
	
	void Awake ( ) {
		skillData = SkillData.SkillDatas["BatsRush"];
		GlobalAction += Rush;
		GetParentCreature();
		hero = ParentCreature as ObjectHero;
	}

	void Rush(){
		int healTimes = 0;
		System.Collections.Generic.List<Vector3> poses = new System.Collections.Generic.List<Vector3>();
		float hpVal = 0f;
		for (int a = 0; a < ObjectMonster.ActiveMonster_list.Count; a++) {
			ObjectMonster m = ObjectMonster.ActiveMonster_list[a];
			// Copying the monster into m gives each delayed callback its own target.
			Go.Wait(this, 0.5f, (obj)=>{EndRush(m);});
			poses.Add(m.CenterPointTransform.position);
			hpVal += attackValue;
			healTimes++;
		}
		// For example, two monsters at 21 each sum to 42, and at charge 1 (20%) ceil(8.4) = 9 is
		// healed.
		hpVal = Mathf.Ceil(hpVal * hpMods[this.chargeAmount] * 0.01f);

		if (healTimes > 0){
			// Red flows start at 1.5 s, fly for 0.3 s, and the heal lands at 1.8 s. poses holds
			// exactly healTimes entries.
			Go.Wait(this, 1.5f, (heal)=>{
				for (int a = 0; a < healTimes; a++) {
					Transform t = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("efx_redFlow", poses[a], Quaternion.identity);
					Go.to(t, 0.3f, new GoTweenConfig().position(ParentCreature.CenterPointTransform.position, false).setEaseType(GoEaseType.SineIn), true);
				}
				Go.Wait(this, 0.3f, (healEnd)=>{
					GlobalController.SpawnEffect("pool_fx", "eff_heal2", ParentCreature.CenterPointTransform.position, Quaternion.identity);
					hero.HP_VAL += hpVal;
				});
			});
		}
		PerformSkill(this);
		// Charge is reduced at 1.9 s, after the heal, and only while it is positive.
		Go.Wait(this, 1.9f, (sk)=>{
			if (HeroBar.Instance.chargeAmount > 0){
				HeroBar.Instance.AddCharge(-0.2f);
			}
		});
	}
	void EndRush(ObjectCore target) {
		Transform ch = GlobalController.SpawnEffect("pool_fx", "eff_batHit", target.CenterPointTransform.position, Quaternion.identity);
		ParticleSystem effect = ch.GetComponent<ParticleSystem>();
		// Damage is computed when the hit lands, 15% into the effect's duration, using the
		// attackValue at that moment.
		Go.Wait(this, effect.duration * 0.15f, (obj)=>{target.RecieveDamageWithoutMissAction(new AttackData(attackValue, ELEMENT.phys, 0, new System.Collections.Generic.List<MODIFIERTYPE>{MODIFIERTYPE.none}, null));});
	}
	public override System.Collections.Generic.Dictionary<string, float> GetValues() {
		return new System.Collections.Generic.Dictionary<string, float>{
			{"@val0", attackValue},
			{"@mod0", atMods[this.chargeAmount]},
			{"@mod1", hpMods[this.chargeAmount]}
		};
	}
}
