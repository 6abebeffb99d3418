/*
 * Fills a tooltip bar for a skill at a given position. Locked skills show a generic unknown title
 * plus an unlock hint for levels 2 to 4, with the element icon hidden. Unlocked skills take their
 * title and text from the hero's matching Skill component and show an icon for their element.
 */
using UnityEngine;
using TMPro;

public class SkillDescriptionBar : MonoBehaviour {

	[SerializeField]
	tk2dBaseSprite spr_type;
	[SerializeField]
	TextMeshPro tm_leib;
	[SerializeField]
	TextMeshPro tm_description;

	public void INI(SkillData skillData, Vector3 pos){

		// Sits 140 units above the given point; on screens 800 pixels wide or less it also moves
		// 220 units left.
		transform.position = pos + new Vector3 (0, 140f, 0);

		if (Screen.width <= 800) {
			transform.position = pos + new Vector3 (-220, 140f, 0);
		}

		// Finds the hero's skill component by the type name held in skillID.
		Skill _s = ObjectHero.Instance.gameObject.GetComponent (skillData.skillID) as Skill;

		if (skillData.isLocked) {
			tm_leib.text = I2.Loc.ScriptLocalization.Get("Skill/skill_unknown").ReturnStringColoredPro(HEXCOLORBASE.dark);
			// Unlock levels other than 2 to 4 leave the description empty.
			string txt = string.Empty;
			if (skillData.unlockLevel == 2){
				txt = I2.Loc.ScriptLocalization.Get("descr/descr_spellUnknown2").ReturnStringColoredPro(HEXCOLORBASE.dark);
			} else if (skillData.unlockLevel == 3) {
				txt = I2.Loc.ScriptLocalization.Get("descr/descr_spellUnknown3").ReturnStringColoredPro(HEXCOLORBASE.dark);
			} else if (skillData.unlockLevel == 4){
				txt = I2.Loc.ScriptLocalization.Get("descr/descr_spellUnknown4").ReturnStringColoredPro(HEXCOLORBASE.dark);
			}
			tm_description.text = txt;
			spr_type.gameObject.SetActive (false);
		} else {
			// Element [0] is the title and [1] the description.
			string[] descr = _s.ReturnDescriptionPro (HEXCOLORBASE.dark);
			tm_leib.text = descr [0];
			tm_description.text = descr [1];
			spr_type.gameObject.SetActive (true);
			// An element not listed here keeps whatever sprite the icon last had.
			switch (skillData.elem) {
			case ELEMENT.phys:
				spr_type.SetSprite ("icon_sword");
				break;
			case ELEMENT.fire:
				spr_type.SetSprite ("icon_fire");
				break;
			case ELEMENT.ice:
				spr_type.SetSprite ("icon_frost");
				break;
			case ELEMENT.venom:
				spr_type.SetSprite ("icon_poison");
				break;
			case ELEMENT.shock:
				spr_type.SetSprite ("icon_electro");
				break;
			}

		}
	}

}
