/*
 * Rolls a grave boon. INI computes the chance from floor progress, a world penalty and a
 * statistics bonus, then shows it. CoRandom cycles the four icons 20 times at 0.05 s, about one
 * second, and then calls MakeDescision. On success, a weighted pick raises one stat in the save
 * data and on the live hero.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Random = UnityEngine.Random;
using I2.Loc;
public class MenuGrave : Menu_base {
	[SerializeField]
	private tk2dBaseSprite spr_icon;
	[SerializeField]
	private tk2dTextMesh tmesh_val;
	[SerializeField]
	private tk2dTextMesh tmesh_chance;
	[SerializeField]
	private tk2dTextMesh tmesh_descr;
	[SerializeField]
	private GameObject obj_ok;
	float chance;
	string[] sprIds = new string[]{"icon_heart","icon_sword 1","icon_shield","spr_critical"};
	protected override void INI (Hashtable h)
	{
		spr_icon.gameObject.SetActive(true);
		tmesh_descr.text = string.Empty;
		obj_ok.SetActive(false);
		tmesh_val.text = string.Empty;
		// The penalty is -50 in hell, -25 in forest and -10 elsewhere. isPax sets it to 0.
		var floatChange = -10f;
		if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.hell) {
			floatChange = -50f;
		} else if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.forest) {
			floatChange = -25f;
		} else if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.desert) {
			floatChange = -10f;
		}
		if (GlobalController.Instance.isPax) {
			floatChange = 0f;
		}


		if (!GlobalController.Instance.isPax) {
			// For example, floor 3 of 10 in the forest with no bonus gives 30 - 25 + 0 = 5. The
			// clamp keeps the chance between 5 and 65 plus the bonus.
			chance = Mathf.Round ((float)GameController.Instance.dungeonLevel.currentFloor / (float)GameController.Instance.dungeonLevel.floorAmount * 100 + floatChange+DataController.CurrentData.gameStatistics.data.chanceToGetBuffGrave);
		} else {
			// In isPax mode progress is measured against half the floors, so it counts double, and
			// the result is clamped to 1 to 100.
			chance = Mathf.Round ((float)GameController.Instance.dungeonLevel.currentFloor / (GameController.Instance.dungeonLevel.floorAmount *0.5f)* 100 + floatChange+DataController.CurrentData.gameStatistics.data.chanceToGetBuffGrave);
		}

		if (!GlobalController.Instance.isPax) {
			chance = Mathf.Clamp (chance, 5 + 0, 65 + DataController.CurrentData.gameStatistics.data.chanceToGetBuffGrave);
		} else {
			chance = Mathf.Clamp (chance, 1, 100);
		}
		tmesh_chance.text = ScriptLocalization.Get("Twitch/BoostChance") + " " + chance + "%";
		StartCoroutine (CoRandom ());
	}

	IEnumerator CoRandom ()
	{
		var times = 0;
		var id = 0;

		while (true) {
			if (times >= 20) {
				break;
			}
			// The index wraps after 3, so all four sprites are used in turn.
			if (id == 4) {
				id = 0;
			}
			spr_icon.SetSprite (sprIds [id]);
			yield return new WaitForSeconds (0.05f);
			times++;
			id++;
		}

		MakeDescision ();

	}

	void  MakeDescision (){
		// Random.Range with ints returns 0 to 100. For example, a chance of 40 succeeds on rolls 0
		// to 40, which is 41 of 101.
		if (chance < Random.Range (0, 101)) {
			spr_icon.gameObject.SetActive(false);
			tmesh_descr.text = ScriptLocalization.Get("Twitch/BoostNothing");
			obj_ok.SetActive(true);
			obj_ok.transform.DOScale (0.2f, 0.1f).SetRelative ().SetLoops (2, LoopType.Yoyo);
			tmesh_descr.transform.DOScale (0.2f, 0.1f).SetRelative ().SetLoops (2, LoopType.Yoyo);
		} else {
			tmesh_descr.text = ScriptLocalization.Get("Twitch/BoostGrave");
			obj_ok.SetActive(true);
			spr_icon.gameObject.SetActive(true);
			obj_ok.transform.DOScale (0.2f, 0.1f).SetRelative ().SetLoops (2, LoopType.Yoyo);
			spr_icon.transform.DOScale (0.2f, 0.1f).SetRelative ().SetLoops (2, LoopType.Yoyo);
			tmesh_descr.transform.DOScale (0.2f, 0.1f).SetRelative ().SetLoops (2, LoopType.Yoyo);
			// The weight order matches the cases: HP, AT, SH, CRIT.
			var chances = new float[]{ 75, 15, 30 ,4};
			var id = ExtensionMethods.ReturnRandom (chances);

			switch (id) {

			case 0:
				spr_icon.SetSprite ("icon_heart");
				tmesh_val.text = "5";
				// Each stat is raised in the save data, in the live hero's parameter base and in
				// its current value. The CRIT case updates only the first two.
				DataController.CurrentData.current_hero.hVals ["HP"].BaseValue += 5;
				ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase+=5;
				ObjectHero.Instance.HP_VAL+=5;
				break;
			case 1:
				spr_icon.SetSprite ("icon_sword 1");
				tmesh_val.text = "1";
				DataController.CurrentData.current_hero.hVals ["AT"].BaseValue += 1;
				ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase+=1;
				ObjectHero.Instance.AT_VAL+=1;
				break;
			case 2:
				spr_icon.SetSprite ("icon_shield");
				tmesh_val.text = "2";
				DataController.CurrentData.current_hero.hVals ["SH"].BaseValue += 2;
				ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]._valueBase+=2;
				ObjectHero.Instance.SH_VAL+=2;
				break;
			case 3:
				spr_icon.SetSprite ("spr_critical");
				tmesh_val.text = "1";
				DataController.CurrentData.current_hero.hVals ["CRIT"].BaseValue += 1;
				ObjectHero.Instance.ObjectData.VitalParameteres.Params["CRIT"]._valueBase+=1;
				break;
			}
			
		}
	}
}
