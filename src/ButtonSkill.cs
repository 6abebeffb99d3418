 /*
  * Drives one icon button in a skill or item panel. INI fills it from a component on the hero
  * object, and INI_Item fills it from a HeroSpec item list. ShowUp and DropDown fade its sprites
  * and texts in and out, and Select and Unselect toggle a highlight. All instances share the
  * static selected_buttonSkill, so selecting another button unhighlights the previous one, and a
  * click that hits no collider clears the selection. Description text and lock info go to
  * Hero_stats or are reverted through a broadcast message.
  */
 using UnityEngine;
 using System.Collections.Generic;
 
 public class ButtonSkill : MonoBehaviour  , IbuttonClickable{
	
 	/// <summary>
 	/// Shared by every button; null means nothing is selected. It is cleared whenever any button is
 	/// disabled.
 	/// </summary>
 	static public ButtonSkill selected_buttonSkill;

 	[SerializeField] GameObject obj_lockState;
 	[SerializeField] tk2dBaseSprite spr_icon;
 	[SerializeField] List<tk2dBaseSprite> sprList;
 	[SerializeField] List<tk2dTextMesh> tMeshList;
 	
 	/// <summary>
 	/// Set by INI or INI_Item; Select uses it to show locked text and to skip brightening the icon.
 	/// </summary>
 	bool isLocked;

 	public Skill skill;
 	
 	public ItemData heroItem;

 	/// <summary>
 	/// Select reads description text from this field. It holds the skill or the hero item, and is
 	/// null when the lookup found nothing.
 	/// </summary>
 	public IDescribable describableItem;

  	public void OnEnable(){

  	}

  	public void OnDisable(){
  		selected_buttonSkill = null;
  	}


	/// <summary>
	/// Finds the skill as a component on the hero object by the given name. If none matches, skill
	/// and describableItem become null and the visuals keep their previous state.
	/// </summary>
	public void INI(string skillID){
		Skill sk = Hero_stats.heroObj.GetComponent(skillID) as Skill;
		
		skill = sk;
		describableItem = sk;

		if(skill==null){
			return;
		}
		
		if(AdvanceSingleton<GlobalController>.Instance.isPax){
			// This writes to the skill's shared data, not only to this button.
			skill.skillData.isLocked = false; 
		}

		// The skill ID doubles as the sprite name in the icon's collection.
		spr_icon.SetSprite(skill.skillData.skillID);
		obj_lockState.SetActive(false);
		spr_icon.gameObject.SetActive(true);

		if(skill.skillData.isLocked){
			obj_lockState.SetActive(true);
			spr_icon.gameObject.SetActive(false);

			isLocked = true;
		}
		else{
			obj_lockState.SetActive(false);
			spr_icon.gameObject.SetActive(true);

			isLocked = false;
		}
	}


	public void INI_Item(DUNGEONITEMTYPE ItemID, HeroSpec h){
		
		// Takes the first item with a matching dungeonItemType; items never show as locked.
		heroItem = h.GetHeroItemsList().Find(it=>it.dungeonItemType == ItemID);
		describableItem = heroItem;

		if(heroItem==null){
			return;
		}

		spr_icon.SetSprite(heroItem.picID);

		obj_lockState.SetActive(false);
		spr_icon.gameObject.SetActive(true);

		isLocked = false;
	}
	 


	public void ShowUp(){
		gameObject.SetActive(true);
		// The icon starts gray and invisible. Sprites in sprList keep their RGB and tween alpha
		// from 0 to 1 over 0.2 s, while texts fade in as white.
		spr_icon.color = new Color(0.5f,0.5f,0.5f,0f);

		foreach(tk2dBaseSprite spr in sprList){
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b,0f);
			Go.to(spr, 0.2f, new GoTweenConfig()
		          	.tk2dColorProp(new Color(spr.color.r,spr.color.g,spr.color.b,1f))
		          	.setEaseType(GoEaseType.BackInOut));
		}

		foreach(tk2dTextMesh mesh in tMeshList){
			mesh.color = new Color(1f,1f,1f,0f);
			Go.to(mesh, 0.2f, new GoTweenConfig()
		          	.tk2dColorProp(new Color(1f,1f,1f,1f))
		          	.setEaseType(GoEaseType.BackInOut));
		}
	}

	public void DropDown(){
		
		foreach(tk2dBaseSprite spr in sprList){
			spr.color = new Color(spr.color.r,spr.color.g,spr.color.b,1f);
			Go.to(spr, 0.2f, new GoTweenConfig()
				.tk2dColorProp(new Color(spr.color.r,spr.color.g,spr.color.b,0f))
				.setEaseType(GoEaseType.BackInOut));
		}

		foreach(tk2dTextMesh mesh in tMeshList){
			mesh.color = new Color(1f,1f,1f,1f);
			Go.to(mesh, 0.2f, new GoTweenConfig()
				.tk2dColorProp(new Color(1f,1f,1f,0f))
				.setEaseType(GoEaseType.BackInOut));
		}
		
		// Lock info is cleared at once, but the selected button is reset only after the 0.2 s
		// fade.
		Hero_stats.Instance.CheckLockInfo(false,this);

		// The callback acts on whichever button is selected when it fires, which need not be this
		// one.
		Go.Wait(this,0.2f,_obj=>{
			FastUnselectHandler();
		});
		

	}


  	void FastUnselectHandler(){
		if(selected_buttonSkill!=null){
			selected_buttonSkill.FastUnselect();
			selected_buttonSkill = null;
		}
	}

  	/// <summary>
  	/// Resets instantly without a tween and keeps the icon's current alpha; sprList needs at least
  	/// three entries because index 2 is the frame sprite.
  	/// </summary>
  	public void FastUnselect(){
  		
  		selected_buttonSkill = null;
		
		Hero_stats.Instance.CheckLockInfo(false,this);
		
		spr_icon.color = new Color(0.5f,0.5f,0.5f,spr_icon.color.a);
		
		sprList[2].SetSprite("gui_skillBtn");

  	}



 	public void Select(){
		if(selected_buttonSkill!=null){
			// Clicking the selected button again toggles it off and reverts the description;
			// clicking another button unselects the old one and carries on.
			if (selected_buttonSkill == this) {
				selected_buttonSkill.Unselect();
				selected_buttonSkill = null;
				Messenger.Broadcast("RevertSkillDescription");
				Hero_stats.Instance.CheckLockInfo(false,this);
				return;
			} else {
				selected_buttonSkill.Unselect();
				selected_buttonSkill = null;
			}

			

			}
		selected_buttonSkill = this;
		
		if(!selected_buttonSkill.isLocked){

			if(describableItem==null){
				Messenger.Broadcast("RevertSkillDescription");
			}
			else if(selected_buttonSkill.skill!=null && selected_buttonSkill.skill.skillData.skillType == SKILLTYPE.passive){
				
				Hero_stats.Instance.ChangeTextTo(
					describableItem.GetStandartDescription(HEXCOLORBASE.dark,selected_buttonSkill.skill.skillData.StandartValues));

			}
			else{
				Hero_stats.Instance.ChangeTextTo(describableItem.iGetDescription(HEXCOLORBASE.dark));
			}

			

			
			
		}else{
			Hero_stats.Instance.ChangeTextToLocked();
		}

		Hero_stats.Instance.CheckLockInfo(isLocked,this);

		// Locked buttons stay gray; only unlocked icons brighten to full white.
		if(!isLocked){
			Go.to(spr_icon, 0.2f, new GoTweenConfig()
	          	.tk2dColorProp(new Color(1f,1f,1f,1f))
	          	.setEaseType(GoEaseType.BackInOut));
		}


		sprList[2].SetSprite("gui_skillBtnGlow");

	}


 	public void Unselect(){

		Go.to(spr_icon, 0.2f, new GoTweenConfig()
	          	.tk2dColorProp(new Color(0.5f,0.5f,0.5f,1f))
	          	.setEaseType(GoEaseType.BackInOut));


		sprList[2].SetSprite("gui_skillBtn");
	}



	/// <summary>
	/// Every button runs this check, so on one empty click the first instance clears the static and
	/// the others find null.
	/// </summary>
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A hit on any collider keeps the selection; only a click on empty space deselects.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity));

			else{
				if(selected_buttonSkill!=null){
					selected_buttonSkill.Unselect();
					selected_buttonSkill=null;
					Hero_stats.Instance.CheckLockInfo(false,null);
					Messenger.Broadcast("RevertSkillDescription");
				} 
			}
		}


	}

}
