/*
 * Shows the hero description when spawned from the pool. It fills six stat bars with current and
 * base values, fades in a dimming backdrop and the hero name, and opens the stats and quests
 * panels. A click on the backdrop or on empty space runs clickAction, which does nothing until 0.4
 * s after opening and then closes the menu. Closing reverses the animations, restores the hero
 * dummy's draw layer and despawns the menu back to the "Menus" pool after 0.4 s.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class HeroDescriptionMenu : MonoBehaviour
{
    [SerializeField]
    HeroDescrStats menu_stats;
    [SerializeField]
    HeroDescrQuests menu_quests;
    [SerializeField]
    tk2dBaseSprite spr_black;
    [SerializeField]
    tk2dBaseSprite spr_shadow;
    
    
    [SerializeField]
    List<HeroStatBar> heroStatBars = new List<HeroStatBar>();

	[SerializeField]
	tk2dTextMesh tMesh_name;

	HeroGui hGui;
	ObjectHero hero;

	System.Action clickAction = () => {};
	void Awake()
	{

	}



	/// <summary>
	/// Resets the backdrop and name to transparent. The relative fades in ShowUpRender then always
	/// go from 0 to 0.5 alpha, and ShowDownRender brings them back to 0.
	/// </summary>
	void OnEnable()
	{
		spr_black.color = new Color(0f,0f,0f,0f);
		spr_shadow.color = new Color(0f,0f,0f,0f);

		tMesh_name.color = new Color(1f,1f,1f,0f);
	}

	void OnSpawned()
	{
		OpenUp();
	}



	public void OpenUp()
	{
		this.transform.position = new Vector3(0f,0f,-100f);
		this.hGui = HeroGui.use;
		this.hero = ObjectHero.Instance;
		// Raises the hero dummy's draw layer while the menu is open; ShowDownRender sets it back
		// to (2,2).
		HeroDummy.Instance.SetDrawLayer(6,2);

		// Each bar shows "current (base)". The order of heroStatBars must match these six stats.
		heroStatBars[0].IniBar((int)hero.HP_VAL+" ("+hero.BASE_HPVALUE+")");
		heroStatBars[1].IniBar(hero.ReturnVital("AT").CurrentValue+" ("+hero.ReturnVital("AT").BaseValue+")");
		// The shield's base figure is summed from the hero's adjusted base, item bonuses and green
		// crystals instead of being read from the vital.
		heroStatBars[2].IniBar(hero.SH_VAL+" ("+(DataController.CurrentData.current_hero.hVals["SH"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.SH) + DataController.CurrentData.gameStatistics.data.greenCrystals)+")");
		heroStatBars[3].IniBar(hero.ReturnVital("CRIT").CurrentValue+" ("+hero.ReturnVital("CRIT").BaseValue+")");
		heroStatBars[4].IniBar(hero.ReturnVital("DURABILITY").CurrentValue+" ("+hero.ReturnVital("DURABILITY").BaseValue+")");
		heroStatBars[5].IniBar(hero.ReturnVital("MAGICRESIST").CurrentValue+" ("+hero.ReturnVital("MAGICRESIST").BaseValue+")");

		ShowUpRender();
	}
	void ShowBars()
	{
		for(int i=0;i<this.heroStatBars.Count;i++)
		{
			this.heroStatBars[i].ShowBar();
		}
	}

	void ShowUpRender()
	{
		Go.Wait(this,0.1f,objj=>{ShowBars();});

		tMesh_name.text = I2.Loc.ScriptLocalization.Get("Hero/Name_"+DataController.CurrentData.current_hero.heroID);
		tMesh_name.maxChars = tMesh_name.text.Length;
		Go.to(tMesh_name,0.2f,new GoTweenConfig().colorProp("color",new Color(1f,1f,1f,1f)).setEaseType(GoEaseType.Linear));
		Go.to(spr_black,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,0.5f),true).setEaseType(GoEaseType.Linear));
		Go.to(spr_shadow,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,0.5f),true).setEaseType(GoEaseType.Linear));

		Go.Wait(this,0.4f,obj=>{clickAction = CloseMenu;});

		menu_stats.ShowUp();
		menu_quests.ShowUp();

		HeroDummy.Instance.AnimationTrigger("spell");
	}

	void ShowDownRender()
	{
		for(int i=0;i<this.heroStatBars.Count;i++)
		{
			this.heroStatBars[i].HideBar();
		}
		Go.to(tMesh_name,0.2f,new GoTweenConfig().colorProp("color",new Color(1f,1f,1f,0f)).setEaseType(GoEaseType.Linear));
		this.hGui.ReShowStats();
		Go.to(spr_black,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-0.5f),true).setEaseType(GoEaseType.Linear));
		Go.to(spr_shadow,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-0.5f),true).setEaseType(GoEaseType.Linear));



		menu_stats.Hide();
		menu_quests.Hide();
		Go.Wait(HeroDummy.Instance,0.3f,obj=>{HeroDummy.Instance.SetDrawLayer(2,2);});
	}





	/// <summary>
	/// A left click that hits a collider tagged "bg", or hits nothing at all, runs clickAction.
	/// Clicks on any other collider are ignored.
	/// </summary>
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
   			RaycastHit hit;
   			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
   			{
   				if(hit.collider.CompareTag("bg"))
   				{
   					clickAction();
   				}
   			}
   			else
   			{
   				clickAction();
   			}
   		}
	}


	void CloseMenu()
	{
		// Clearing the action first stops repeat clicks from starting the close again during the
		// 0.4 s before despawn.
		clickAction = ()=>{};
		ShowDownRender();
		Go.Wait(this,0.4f,obj=>{PathologicalGames.PoolManager.Pools["Menus"].Despawn(this.transform);});
	}

}
