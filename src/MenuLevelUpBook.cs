/*
 * Runs a level-up screen where the player raises one of four hero attributes (HP, attack, SH,
 * crit) and can undo that choice. Messenger events registered in OnEnable route each choice to
 * BuyUpgrade. BuyUpgrade raises the in-run hero values, and the saved hero data too outside
 * endless mode, then updates the matching slot and saves boss progress. event_UndoSkills reverses
 * whichever type ChosenType records. Timed Go tweens stage the UI: slot buttons close at once,
 * confirm and undo pop in after half a second, and undo reopens the slots.
 */
using UnityEngine;
using System.Collections;

public class MenuLevelUpBook:Menu_base {
     [SerializeField] GameObject objUndo;
     [SerializeField] GameObject obj_button;
     public static MenuLevelUpBook Instance;
	 /// <summary>
	 /// Base values read from the hero in INI before any upgrade; BuyUpgrade passes them to the
	 /// slot as the starting point of its increase.
	 /// </summary>
	 float hpVal,atVal,shVal,crVal;
	 /// <summary>
	 /// Amount added per purchase and removed per undo: HP +15, attack +1, SH +5, crit +2. Each is
	 /// cast to int when handed to IncreaseVal, so a fractional amount would be truncated there.
	 /// </summary>
	 float hpMod=15,atMod=1,armorMod=5,critMod=2;
     [SerializeField] tk2dTextMesh tMesh_description;
     [SerializeField] GameObject obj_tut;
     /// <summary>
     /// Set for 0.3 s after a purchase, so repeated clicks arriving in that window are dropped.
     /// </summary>
     bool isBuying = false;
     [SerializeField] tk2dBaseSprite bg_blackExtra;


     /// <summary>
     /// Index of the last bought attribute (0 HP, 1 AT, 2 SH, 3 CRIT). It is -1 until a purchase;
     /// in that case undo changes no stats and only resets the buttons.
     /// </summary>
     public int ChosenType = -1;
     [SerializeField]
     public SlotAttribute[] slots_attr = new SlotAttribute[3];

     /// <summary>
     /// Shows the tutorial panel instead of a description, snapshots the four base values and draws
     /// them, and hides undo and confirm until a choice is made.
     /// </summary>
     protected override void INI(Hashtable h) {
         obj_tut.SetActive(true);
         tMesh_description.gameObject.SetActive(false);
         hpVal = ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase;
         atVal = ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase;
         shVal = ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]._valueBase;
         crVal = ObjectHero.Instance.ObjectData.VitalParameteres.Params["CRIT"]._valueBase;
         objUndo.SetActive(false);

         slots_attr[0].RenderVal(hpVal);
         slots_attr[1].RenderVal(atVal);
         slots_attr[2].RenderVal(shVal);
         slots_attr[3].RenderVal(crVal);
         obj_button.gameObject.SetActive(false);

     }
     /// <summary>
     /// Each message handler maps its event to a type index; SH is 2 and crit is 3, matching the
     /// slot order used in INI.
     /// </summary>
     void atrHP_up() {
         BuyUpgrade(0);
     }
     void atrAT_up() {
         BuyUpgrade(1);
     }
     void atrCrit_up() {
         BuyUpgrade(3);
     }
     void atrSH_up() {
         BuyUpgrade(2);
     }

     /// <summary>
     /// Swaps the tutorial panel for the description text; INI swaps them back on the next open.
     /// </summary>
     public void RenderDescription(string t) {
         obj_tut.gameObject.SetActive(false);
         tMesh_description.gameObject.SetActive(true);
         tMesh_description.text = t;
     }
     /// <summary>
     /// Instance is set here and cleared in OnDisable, so outside callers reach the menu through it
     /// only while the menu is enabled.
     /// </summary>
     protected override void OnEnable() {
         base.OnEnable();
         Messenger.AddListener("atrHP_up", atrHP_up);
         Messenger.AddListener("atrAT_up", atrAT_up);
         Messenger.AddListener("atrSH_up", atrSH_up);
         Messenger.AddListener("atrCrit_up", atrCrit_up);
         Messenger.AddListener("event_UndoSkills", event_UndoSkills);
         Messenger.AddListener("event_exitMenuSkills", event_exitMenuSkills);
         MenuLevelUpBook.Instance = this;
     }
     protected override void OnDisable() {
         base.OnDisable();
         Messenger.RemoveListener("atrHP_up", atrHP_up);
         Messenger.RemoveListener("atrAT_up", atrAT_up);
         Messenger.RemoveListener("atrSH_up", atrSH_up);
         Messenger.RemoveListener("atrCrit_up", atrCrit_up);
         Messenger.RemoveListener("event_UndoSkills", event_UndoSkills);
         Messenger.RemoveListener("event_exitMenuSkills", event_exitMenuSkills);
         MenuLevelUpBook.Instance = null;
     }


     //BUY

     void BuyUpgrade(int type) {
         // Guard for rapid input; the lambda below clears it after 0.3 s.
         if (isBuying) return;

         isBuying = true;
         Go.Wait(this, 0.3f, (obj) => {
             isBuying = false;
         });

         // Stored before the switch so event_UndoSkills knows which attribute to reverse.
         ChosenType = type;

         switch (type) {
             case 0: {
                     GameController.Instance.hpUp++;
                     // In endless mode the persistent hero data is left alone and only the in-run
                     // ObjectHero values change.
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["HP"].BaseValue += hpMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase += hpMod;
                     ObjectHero.Instance.HP_VAL += hpMod;
                     slots_attr[0].IncreaseVal((int)hpMod, hpVal, true);
                 }
                 break;
             case 1: {
                     GameController.Instance.atUp++;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["AT"].BaseValue += atMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase += atMod;
                     ObjectHero.Instance.AT_VAL += atMod;
                     slots_attr[1].IncreaseVal((int)atMod, atVal, true);
                 }
                 break;
             case 2: {
                     GameController.Instance.shUp++;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["SH"].BaseValue += armorMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]._valueBase += armorMod;
                     ObjectHero.Instance.SH_VAL += armorMod;
                     slots_attr[2].IncreaseVal((int)armorMod, shVal, true);
                 }
                 break;
             case 3: {
                     // Unlike the other cases, no ObjectHero *_VAL field is changed for crit, only
                     // the base parameter and saved data.
                     GameController.Instance.critUp++;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["CRIT"].BaseValue += critMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["CRIT"]._valueBase += critMod;
                     slots_attr[3].IncreaseVal((int)critMod, crVal, true);
                 }
                 break;

         }
         // Every slot button is disabled so only one attribute can be bought; event_UndoSkills
         // re-enables them.
         for (int i = 0; i < 4;i++ )
             slots_attr[i].ShutDownButton();
         // After 0.5 s the confirm and undo buttons appear. Each scales by 0.1 relative over two
         // ping-pong iterations, so it pops up and returns to its size.
         Go.Wait(this, 0.5f, delegate(AbstractGoTween obj) {
             obj_button.gameObject.SetActive(true);
             Go.to(obj_button.transform, 0.15f, new GoTweenConfig().scale(0.1f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
             objUndo.SetActive(true);
             Go.to(objUndo.transform, 0.15f, new GoTweenConfig().scale(0.1f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
         });

         // The run is marked finished and progress is saved right after the purchase, before the
         // player confirms.
         GameController.Instance.isGameFinished = true;
         AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgressBoss();

     }
     //UNDO
     void event_UndoSkills() {
         float valOut=0;
         switch (ChosenType) {
             case 0: {
                     GameController.Instance.hpUp--;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["HP"].BaseValue -= hpMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase -= hpMod;
                     ObjectHero.Instance.HP_VAL -= hpMod;
                     // Display value: in endless mode the in-run base parameter; otherwise the
                     // saved base plus item bonuses, with the red crystal count added for HP
                     // (green crystals for SH).
                     if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless) valOut = ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase;
                     else valOut = DataController.CurrentData.current_hero.hVals["HP"].BaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.HP) + DataController.CurrentData.gameStatistics.data.redCrystals;
                     slots_attr[0].SetVal(valOut);
                 }
                 break;
             case 1: {
                     GameController.Instance.atUp--;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["AT"].BaseValue -= atMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase -= atMod;
                     ObjectHero.Instance.AT_VAL -= atMod;
                     if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless) valOut = ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase;
                     else valOut = ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"].BaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.AT);
                     slots_attr[1].SetVal(ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"].BaseValue);
                 }
                 break;
             case 2: {
                     GameController.Instance.shUp--;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["SH"].BaseValue -= armorMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]._valueBase -= armorMod;
                     ObjectHero.Instance.SH_VAL -= armorMod;
                     if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless) valOut = ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]._valueBase;
                     else valOut = DataController.CurrentData.current_hero.hVals["SH"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.SH) + DataController.CurrentData.gameStatistics.data.greenCrystals;
                     slots_attr[2].SetVal(valOut);
                 }
                 break;
             case 3: {
                     GameController.Instance.critUp--;
                     if (GameController.Instance.GameModeType != GameController.GAMEMODETYPE.endless) DataController.CurrentData.current_hero.hVals["CRIT"].BaseValue -= critMod;
                     ObjectHero.Instance.ObjectData.VitalParameteres.Params["CRIT"]._valueBase -= critMod;
                     if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless) valOut = ObjectHero.Instance.ObjectData.VitalParameteres.Params["CRIT"]._valueBase;
                     else valOut = DataController.CurrentData.current_hero.hVals["CRIT"].BaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.CritRate);
                     slots_attr[3].SetVal(valOut);
                 }
                 break;

         }
         // After 0.1 s hides undo and confirm and reopens the slot buttons, returning the screen
         // to its pre-purchase layout; ChosenType keeps its value.
         Go.Wait(this, 0.1f, (obj) => {
             objUndo.SetActive(false);
             obj_button.SetActive(false);
             for (int i = 0; i < 4; i++)
                 slots_attr[i].ActivateButton();
             
         });
         
     }
     //CARD ANIMS
     public void LitShadow() {
         // Tweens the extra backdrop to 20% black over 0.3 s; FadeShadow tweens it back to fully
         // transparent.
         Go.to(bg_blackExtra, 0.3f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0.2f), false).setEaseType(GoEaseType.SineOut));
     }
     public void FadeShadow() {
         Go.to(bg_blackExtra, 0.3f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0), false).setEaseType(GoEaseType.SineIn));
     }

     //EXIT
     void event_exitMenuSkills() {
         // Hero spec data is saved before Exit closes the menu.
         HeroSpec.Save();
         Exit();
     }

     //ATTRIBUTE INCREASE
     void RenderValues(tk2dSlicedSprite bar, float val) {
         // Resets the bar to opaque black, then over 0.19 s tweens its width to val at a fixed
         // height of 50. It also flashes the bar's color to grey and back; both tweens remove
         // themselves when done.
         bar.color = new Color(0, 0, 0, 1);
         GoTween sizeTween = new GoTween(bar, 0.19f, new GoTweenConfig().setEaseType(GoEaseType.SineInOut).vector2Prop("dimensions", new Vector2(val, 50f), false).setIsTo());
         sizeTween.autoRemoveOnComplete = true;
         Go.addTween(sizeTween);
         GoTween colorTween = new GoTween(bar, 0.19f, new GoTweenConfig().setEaseType(GoEaseType.SineInOut).colorProp("color", new Color(0.6f, 0.6f, 0.6f, 1), false).setIterations(2, GoLoopType.PingPong).setIsTo());
         colorTween.autoRemoveOnComplete = true;
         Go.addTween(colorTween);
     }

     //LEVEL UP

     void CalculateLevel() {
        
     }
}
