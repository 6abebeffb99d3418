/*
 * Drives the in-battle skill menu. While enabled it listens for Messenger events, fills the active
 * skill buttons from the hero's skills, opens and closes the menu with tweens, shows skill
 * descriptions, and casts the skill held in the static ButtonGameSkill.selectedSkill. Skills whose
 * use type is hero are cast at once. Other skills start a coroutine that waits for a click on a
 * "creature" layer collider and passes the skill to that target's SkillReciever. Immediate casts
 * and non-draggable target casts finish through ReturnToMenu. INITIALIZE must run before the menu
 * opens, since it picks the button list and amount label for the current GUI mode.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;
using TMPro;
using UnityEngine;

public class ControllerSkills : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null while the component is disabled.
	/// </summary>
	public static ControllerSkills Instance;
	public delegate void Callback();
	/// <summary>
	/// Starts with an empty delegate so Update can raise it without a null check; subscribers are
	/// called once per frame.
	/// </summary>
	public event Callback ClickEvent = delegate {};

	/// <summary>
	/// The working button list. INITIALIZE replaces it with a copy of either the PC or the mobile
	/// list, so its contents depend on that call.
	/// </summary>
	[SerializeField]
	public List<ButtonGameSkill> list_btnSkills = new List<ButtonGameSkill>();
	public List<ButtonGameSkill> list_btnSkillsMobile = new List<ButtonGameSkill>();
	public List<ButtonGameSkill> list_btnSkillsPC = new List<ButtonGameSkill>();

	[SerializeField] private tk2dTextMesh tMesh_selectTarget;
	[SerializeField] private List<TextMeshPro> list_menuTextMeshes;
	[SerializeField] private List<tk2dBaseSprite> list_shadowSprites;
	[SerializeField] private 	tk2dBaseSprite shadowSpritePC;
	[SerializeField] private GameObject obj_menu;
	[SerializeField] private GameObject obj_type;
	[SerializeField] private tk2dBaseSprite spr_type;
	[SerializeField] private List<Button_listener> buttons;



	/// <summary>
	/// When true, event_openSkills ignores open requests; the silence check still runs first.
	/// </summary>
	public bool isButtonBlocked = false;

	/// <summary>
	/// True while the menu or target selection is active. OpenMenu and event_coChooseTarget set it;
	/// closing the menu or a missed click clears it.
	/// </summary>
	public bool isMenuWorking = false;

	/// <summary>
	/// Shown against the hero's Wisdom value as "current / wisdom". CheckSpace and AddSkillItem
	/// compare it with that value.
	/// </summary>
	public int currentAmount = 0;
	public List<bool> CanUseSpellsBlock = new List<bool>();
	[SerializeField] private tk2dTextMesh tMesh_valsAmount;
	[SerializeField] private tk2dTextMesh tMesh_valsAmountPC;
	[SerializeField] private tk2dTextMesh tMesh_valsAmountIOS;
	[SerializeField] private SkillDescriptionBar PcDescriptionBar;

	/// <summary>
	/// Adds val, which may be negative, and rewrites the label with no clamping. For example, at 2
	/// with Wisdom 5, ChangeAmount(1) shows "3 / 5".
	/// </summary>
	public void ChangeAmount (int val)
	{
		currentAmount = currentAmount + val;
		tMesh_valsAmount.text = currentAmount + " / " + ObjectHero.Instance.ReturnObjectData ().VitalParameteres.Params [VITALTYPE.Wisdom.ToString()].CurrentValue;
	}

	/// <summary>
	/// Each subscription here has a matching removal in OnDisable, so a disabled controller handles
	/// no skill messages.
	/// </summary>
	void OnEnable ()
	{
		Instance = this;
		Messenger.AddListener ("event_openSkills", event_openSkills);
		Messenger.AddListener ("event_closeMenuSkills", event_closeMenuSkills);

		Messenger.AddListener <SkillData, bool> ("event_renderSkillInfo", event_renderSkillInfo);
		Messenger.AddListener <SkillData, Vector3> ("event_renderSkillInfoPC", event_renderSkillInfoPC);
		Messenger.AddListener ("event_hidePCInfo", event_hidePCInfo);
		Messenger.AddListener ("event_useSkill", event_useSkill);
		Messenger.AddListener <ButtonGameSkill> ("event_useSkillCertain", event_useSkillCertain);
	}

	void OnDisable ()
	{
		Instance = null;
		Messenger.RemoveListener ("event_openSkills", event_openSkills);
		Messenger.RemoveListener ("event_closeMenuSkills", event_closeMenuSkills);

		Messenger.RemoveListener <SkillData, bool> ("event_renderSkillInfo", event_renderSkillInfo);
		Messenger.RemoveListener <SkillData, Vector3> ("event_renderSkillInfoPC", event_renderSkillInfoPC);
		Messenger.RemoveListener ("event_hidePCInfo", event_hidePCInfo);
		Messenger.RemoveListener ("event_useSkill", event_useSkill);
		Messenger.RemoveListener <ButtonGameSkill> ("event_useSkillCertain", event_useSkillCertain);

	}

	void Awake ()
	{
	}

	/// <summary>
	/// Copies the PC or mobile button list, chosen by isAlternativeGui, then binds each button to
	/// an active skill sorted by ascending unlock level. Button i gets skill i, so there must be at
	/// least as many active skills as buttons. The label is reset to "0 / wisdom", but
	/// currentAmount is not reset.
	/// </summary>
	public void INITIALIZE ()
	{
		list_btnSkills.Clear ();
		if (GlobalController.Instance.isAlternativeGui) {
			list_btnSkills = new List<ButtonGameSkill> (list_btnSkillsPC);
			tMesh_valsAmount = tMesh_valsAmountPC;
		} else {
			list_btnSkills = new List<ButtonGameSkill> (list_btnSkillsMobile);
			tMesh_valsAmount = tMesh_valsAmountIOS;
		}

		tMesh_valsAmount.text = 0 + " / " + ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params [VITALTYPE.Wisdom.ToString()].CurrentValue;
		list_menuTextMeshes [0].color = new Color (50f / 255f, 25f / 255f, 0f / 255f, 1f);
		list_menuTextMeshes[1].color = new Color(255f/255f, 255f/255f, 255f/255, 1f);

		var l_skills = DataController.CurrentData.current_hero.ReturnSkills ();
		var l_activeSkills = l_skills.FindAll (_skill => _skill.skillType == SKILLTYPE.active);
		// Sorting makes the button order follow the order in which skills unlock.
		l_activeSkills.Sort((sk1, sk2) => sk1.GetSkillUnlockLevel.CompareTo(sk2.GetSkillUnlockLevel));

		for (int i = 0; i < list_btnSkills.Count; ++i)
			list_btnSkills [i].INI (l_activeSkills [i]);
	}

	/// <summary>
	/// Returns early when nothing is selected and sends non-hero skills to target selection. For
	/// hero skills it plays the cast animation and effect, decrements the button's value if
	/// CheckItemCanBeUsed passes, raises SkillUseEvents, schedules GlobalAction for 0.25 s later
	/// and closes the menu.
	/// </summary>
	private void event_useSkill () {
		if (ButtonGameSkill.selectedSkill == null) {
			return;
		}

		//если скилл стреляет
		if (ButtonGameSkill.selectedSkill.skill.skillUseType != SKILLUSETYPE.hero) {
			StartCoroutine (event_coChooseTarget ());
			return;
		}

		HeroDummy.Instance.AnimationTrigger ("spell");
		HeroDummy.Instance.BlinkHero ();
		GlobalController.SpawnEffect(GlobalPoolType.pool_fx, ObjectHero.Instance.spec.EffectsIds[GameEffKey.eff_cast], ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);

		var selectedSkill = ButtonGameSkill.selectedSkill;

		// Only the decrement depends on this check; the cast goes ahead either way.
		if (selectedSkill.skill.CheckItemCanBeUsed(ObjectHero.Instance))
			selectedSkill.AddValue (-1);

		GameController.Instance.SkillUseEvents.Invoke (selectedSkill.skill);
		// The 0.25 s delay lets the cast animation start before the effect lands. The lambda uses
		// the skill captured in selectedSkill, so later changes to the static selection don't
		// affect it.
		Go.Wait (this, 0.25f, obj =>
		{
			selectedSkill.skill.GlobalAction.Invoke ();
		});
		// Passing true closes the menu instead of reopening it.
		ReturnToMenu(true);
	}

	/// <summary>
	/// Follows the same flow as event_useSkill. The early return, the use-type check, the decrement
	/// and SkillUseEvents all use the static selection, while the delayed GlobalAction comes from
	/// the _selectedSkill argument.
	/// </summary>
	private void event_useSkillCertain (ButtonGameSkill _selectedSkill)
	{
		if (ButtonGameSkill.selectedSkill == null) {
			return;
		}

		//если скилл стреляет
		if (ButtonGameSkill.selectedSkill.skill.skillUseType != SKILLUSETYPE.hero) {
			StartCoroutine (event_coChooseTarget ());
			return;
		}

		HeroDummy.Instance.AnimationTrigger ("spell");
		HeroDummy.Instance.BlinkHero ();
		GlobalController.SpawnEffect(GlobalPoolType.pool_fx, ObjectHero.Instance.spec.EffectsIds[GameEffKey.eff_cast], ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);

		var selectedSkill = ButtonGameSkill.selectedSkill;

		if (selectedSkill.skill.CheckItemCanBeUsed(ObjectHero.Instance))
			selectedSkill.AddValue (-1);

		GameController.Instance.SkillUseEvents.Invoke (selectedSkill.skill);
		Go.Wait (this, 0.25f, obj => {
			_selectedSkill.skill.GlobalAction.Invoke ();
		});
		ReturnToMenu (true);
	}


	/// <summary>
	/// Hides every skill button and every Button_listener in buttons.
	/// </summary>
	private void DeactivateAllButtons ()
	{
		for (int i = 0; i < list_btnSkills.Count; i++)
			list_btnSkills [i].gameObject.SetActive (false);
		for (int i = 0; i < buttons.Count; i++)
			buttons [i].gameObject.SetActive (false);
	}

	/// <summary>
	/// Hides the menu background and buttons, pulses the select-target text, shows the PC shadow in
	/// the alternative GUI and signals every receiver to open. It waits for the current press to
	/// end, then raycasts the next click against the "creature" layer. A hit with a non-draggable
	/// skill casts on that target and closes the menu. A draggable skill hands the ObjectCore to
	/// SelectMonster. A miss clears isMenuWorking and closes the menu only in the alternative GUI.
	/// The coroutine ends after that one click.
	/// </summary>
	IEnumerator event_coChooseTarget ()
	{
		Instance.isMenuWorking = true;

		obj_menu.transform.FindChild ("bg").gameObject.SetActive (false);

		Go.killAllTweensWithTarget(tMesh_selectTarget);
		tMesh_selectTarget.gameObject.SetActive (true);
		// Loops endlessly in ping-pong until OpenMenu or event_closeMenuSkills kills the tweens on
		// this text.
		Go.to(tMesh_selectTarget, 1f, new GoTweenConfig().colorProp("color", new Color(0f/255f, 0f/255f, 0f/255f, 1f), true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

		if (GlobalController.Instance.isAlternativeGui) {
			shadowSpritePC.gameObject.SetActive (true);
			Go.to (shadowSpritePC, 0.1f, new GoTweenConfig ().colorProp ("color", new Color (1f, 1f, 1f, 0.45f), false).setEaseType (GoEaseType.SineIn));
		}

		for (int i = 0; i < list_btnSkills.Count; i++)
			list_btnSkills [i].gameObject.SetActive (false);

		for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++)
			SkillReciever.SkillRecievers[i].selfSignalOpenAction.Invoke();

		for (int i = 0; i < buttons.Count; i++)
			buttons [i].gameObject.SetActive (false);

		// Skips a frame, then waits for the mouse button to be released, so the click that started
		// the cast is not read as the target click.
		yield return 0;

		while (Input.GetMouseButton (0))
			yield return null;
		while (true) {

			if (Input.GetMouseButtonDown (0)) {

				Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);

				RaycastHit hit;
				if (Physics.Raycast (r, out hit, Mathf.Infinity, LayerMask.GetMask ("creature"))) {
					if (!ButtonGameSkill.selectedSkill.skill.isDraggable) {
						// If the collider has no SkillReciever, CreatureSelected logs a message
						// and casts nothing, but the menu still closes.
						CreatureSelected (hit.collider.GetComponent<SkillReciever> ());
						ReturnToMenu (true);
					} else {
						ButtonGameSkill.selectedSkill.skill.SelectMonster (hit.collider.GetComponent<ObjectCore> ());
					}
				} else {
					Instance.isMenuWorking = false;
					if (GlobalController.Instance.isAlternativeGui)
						ReturnToMenu (true);
				}

				yield break;
			}

			yield return 0;
		}
	}

	/// <summary>
	/// Signals each receiver to close, then reopens the menu when endClose is false, or marks the
	/// menu idle and closes it when true. In the alternative GUI it also fades out the shadow,
	/// shows the skill buttons again and clears selectedSkill after 0.27 s. It reads
	/// selectedSkill.skill first, so a selection must exist.
	/// </summary>
	private void ReturnToMenu (bool endClose = false)
	{
		if (ButtonGameSkill.selectedSkill.skill.skillUseType == SKILLUSETYPE.singleFriendly)
			HeroDummy.Instance.SetDrawLayer (2, 2);

		for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++)
			SkillReciever.SkillRecievers[i].selfSignalCloseAction.Invoke();

		if (!endClose) {
			OpenMenu ();
		} else {
			Instance.isMenuWorking = false;
			event_closeMenuSkills ();
		}

		if (GlobalController.Instance.isAlternativeGui) {
			Go.to (shadowSpritePC, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1f, 1f, 1f, 0f), false).setEaseType (GoEaseType.SineIn).onComplete((_obj) => {
				shadowSpritePC.gameObject.SetActive (false);
			}));
			for (int i = 0; i < list_btnSkills.Count; i++)
				list_btnSkills [i].gameObject.SetActive (true);
		
			// The selection is cleared after the 0.2 s shadow fade, and only in the alternative
			// GUI. Delayed casts use the skill they captured, not the static selection.
			Go.Wait (this, 0.27f, obj => {
				ButtonGameSkill.selectedSkill = null;
			});
		}
	}

	/// <summary>
	/// Plays the cast animation and effect and raises SkillUseEvents right away, then after 0.25 s
	/// sends the skill to the receiver's selfSignalAction. Unlike event_useSkill, it does not
	/// decrement the button's value.
	/// </summary>
	private void CreatureSelected (SkillReciever c)
	{
		if (c == null) {
			Debug.Log ("No SKILL RECIEVER");
			return;
		}
		HeroDummy.Instance.AnimationTrigger ("spell");
		HeroDummy.Instance.BlinkHero ();
		GlobalController.SpawnEffect(GlobalPoolType.pool_fx, ObjectHero.Instance.spec.EffectsIds[GameEffKey.eff_cast], ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);

		// Captured locally so the delayed lambda keeps the skill after the static selection is
		// cleared.
		var sk = ButtonGameSkill.selectedSkill;
		GameController.Instance.SkillUseEvents.Invoke (sk.skill);

		Go.Wait (this, 0.25f, obj => {
			c.selfSignalAction.Invoke(new ItemEventArguments(sk.skill));
		});
	}


	/// <summary>
	/// Returns true while currentAmount is below Wisdom converted to int; id is not used. For
	/// example, 3 with Wisdom 3 gives false.
	/// </summary>
	public bool CheckSpace(int id)
	{
		if (currentAmount >= Convert.ToInt32(ObjectHero.Instance.ReturnObjectData ().VitalParameteres.Params [VITALTYPE.Wisdom.ToString()].CurrentValue)) {
			return false;
		} else {
			return true;
		}

	}

	/// <summary>
	/// Adds num to button id only if its skill is unlocked and currentAmount is below Wisdom. num
	/// itself is not checked against the remaining room.
	/// </summary>
	public void AddSkillItem(int id, int num)
	{

		if (!list_btnSkills [id].skillData.isLocked) {
			if (currentAmount < ObjectHero.Instance.ReturnObjectData ().VitalParameteres.Params [VITALTYPE.Wisdom.ToString()].CurrentValue) {
				list_btnSkills [id].AddValue (num);
			}
		}
	}

	/// <summary>
	/// Silence blocks opening with a sound and a speech bubble, before isButtonBlocked is checked.
	/// </summary>
	void event_openSkills()
	{
		if (ObjectHero.Instance.checkEffectStatus(MODIFIERTYPE.Silence))
		{
			SoundManager.PlaySFX("click_chained_book");
			ObjectHero.Instance.MakeDialogBuble(I2.Loc.ScriptLocalization.Effects.eff_silence);
			return;
		}

		if (isButtonBlocked)
			return;

		OpenMenu();
	}

	/// <summary>
	/// Clears the selection, shows buttons[0] and hides buttons[1], which event_renderSkillInfo
	/// later scales in. It fades the shadows in, sets the default title and tip, and opens each
	/// skill button. The slide-in starts 0.15 s later through Invoke, which finds the method by
	/// name.
	/// </summary>
	private void OpenMenu ()
	{
		isMenuWorking = true;
		Debug.Log ("DAAAAAA");
		ButtonGameSkill.selectedSkill = null;
		obj_menu.transform.FindChild ("bg").gameObject.SetActive (true);
		buttons [1].gameObject.SetActive (false);
		buttons [0].gameObject.SetActive (true);
		Go.killAllTweensWithTarget (tMesh_selectTarget);
		tMesh_selectTarget.color = new Color (1f, 1f, 1f, 0f);
		tMesh_selectTarget.gameObject.SetActive (false);
		list_shadowSprites [0].gameObject.SetActive (true);
		Go.to (list_shadowSprites [0], 0.1f, new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 1f), false).setEaseType(GoEaseType.SineIn));
		list_shadowSprites [1].gameObject.SetActive (true);
		Go.to(list_shadowSprites [1], 0.1f, new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 0.45f), false).setEaseType(GoEaseType.SineIn));
		obj_menu.SetActive (true);
		list_menuTextMeshes [0].text = I2.Loc.ScriptLocalization.Get ("Skill/skill_leib", false);
		list_menuTextMeshes [1].text = I2.Loc.ScriptLocalization.Get ("Skill/skill_tip", false).ReturnStringColoredPro (HEXCOLORBASE.light);
		obj_type.gameObject.SetActive (false);

		for (int i = 0; i < list_btnSkills.Count; i++) {
			list_btnSkills [i].gameObject.SetActive (true);
			list_btnSkills [i].Open ();
		}
		Invoke ("event_completeOpenMenu", 0.15f);
	}

	private void event_completeOpenMenu ()
	{
		// Slides the menu to its open position. event_closeMenuSkills moves the same transform to
		// y -815 to hide it.
		Go.to (obj_menu.transform, 0.25f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-55f, -402f, -1f), false).setEaseType (GoEaseType.BackOut));
	}

	/// <summary>
	/// Fades the shadows and slides the menu down. After 0.25 s, matching the slide,
	/// event_completeCloseMenu deactivates the objects and clears isMenuWorking.
	/// </summary>
	private void event_closeMenuSkills ()
	{
		Go.killAllTweensWithTarget (tMesh_selectTarget);
		tMesh_selectTarget.color = new Color (1f, 1f, 1f, 0f);
		tMesh_selectTarget.gameObject.SetActive (false);

		Go.to (list_shadowSprites [0], 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1f, 1f, 1f, 0f), false).setEaseType (GoEaseType.SineIn));
		Go.to (list_shadowSprites [1], 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1f, 1f, 1f, 0f), false).setEaseType (GoEaseType.SineIn));
		Go.to (obj_menu.transform, 0.25f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-55f, -815f, -1f), false).setEaseType (GoEaseType.SineIn));
		Invoke ("event_completeCloseMenu", 0.25f);
	}

	private void event_completeCloseMenu ()
	{
		isMenuWorking = false;
		list_shadowSprites [0].gameObject.SetActive (false);
		list_shadowSprites [1].gameObject.SetActive (false);
		obj_menu.gameObject.SetActive (false);
	}

	void Update ()
	{
		ClickEvent ();
	}

	private void event_hidePCInfo ()
	{
		PcDescriptionBar.gameObject.SetActive (false);
	}

	/// <summary>
	/// Fills the PC description bar for the skill at pos and shows it; event_hidePCInfo hides it.
	/// </summary>
	private void event_renderSkillInfoPC (SkillData skillData, Vector3 pos)
	{
		PcDescriptionBar.INI (skillData, pos);
		PcDescriptionBar.gameObject.SetActive (true);
	}

	/// <summary>
	/// Looks up the hero's Skill component by skillData.skillID. A locked skill shows "unknown"
	/// with a hint for unlock levels 2, 3 or 4 (blank for other levels), hides the element icon and
	/// returns without touching the use button. An unlocked skill shows its description pair and
	/// element icon, then scales the use button in when allowToUse is true, or out when it is false
	/// and the button is active.
	/// </summary>
	private void event_renderSkillInfo (SkillData skillData, bool allowToUse)
	{
		Skill sk;
		// The result is used only on the unlocked path.
		sk = ObjectHero.Instance.gameObject.GetComponent (skillData.skillID) as Skill;

		if (skillData.isLocked) {
			list_menuTextMeshes [0].text = I2.Loc.ScriptLocalization.Get ("Skill/skill_unknown", false).ReturnStringColoredPro (HEXCOLORBASE.light);

			var sub_descr = string.Empty;
			if (skillData.unlockLevel == 2)
				sub_descr = I2.Loc.ScriptLocalization.descr.descr_spellUnknown2.ReturnStringColoredPro (HEXCOLORBASE.light);
			else if (skillData.unlockLevel == 3)
				sub_descr = I2.Loc.ScriptLocalization.descr.descr_spellUnknown3.ReturnStringColoredPro (HEXCOLORBASE.light);
			else if (skillData.unlockLevel == 4)
				sub_descr = I2.Loc.ScriptLocalization.descr.descr_spellUnknown4.ReturnStringColoredPro (HEXCOLORBASE.light);
		
			list_menuTextMeshes [1].text = sub_descr;
			obj_type.gameObject.SetActive (false);
			return;
		} else {
			string[] descr = sk.ReturnDescriptionPro (HEXCOLORBASE.light);
			list_menuTextMeshes [0].text = descr [0];
			list_menuTextMeshes [1].text = descr [1];


			list_menuTextMeshes [0].color = new Color (40f / 255f, 25f / 255f, 15f / 255f, 1f);
			obj_type.gameObject.SetActive (true);
			// Elements without a case keep whatever icon was shown before.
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
		if (allowToUse) {
			Go.to (buttons [1].transform, 0.2f, new GoTweenConfig ().scale (1f, false).setEaseType (GoEaseType.BackOut).onInit ((obj) => {
				buttons [1].gameObject.SetActive (true);
			}).onBegin((obj) => {
				// onInit activates the button and onBegin zeroes its scale, so it grows from
				// nothing to full size.
				buttons [1].transform.localScale = new Vector3 (0f, 0f, 0f);
			}));
		} else {
			if (buttons [1].gameObject.activeSelf) {
				Go.to (buttons [1].transform, 0.2f, new GoTweenConfig ().scale (0f, false).setEaseType (GoEaseType.BackIn).onComplete((obj) => {
					buttons [1].gameObject.SetActive (false);
				}));
			}
		}


	}
}
