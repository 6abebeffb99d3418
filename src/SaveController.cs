/*
 * Saves and restores a mid-dungeon run snapshot for the current hero and level. TempItemData and
 * TempSaveDungeonData are plain containers that SaveController fills from live singletons (hero,
 * charge bar, skill and item menus). It serializes them to indented JSON with Newtonsoft and
 * stores them with ES2 under a key built from the save data id, the level nameID and the hero ID.
 * Initialize hooks saving to each finished floor and deletion to winning or losing the game. On
 * load, plain values are set at once, while morale, vitals, equipment and a message are applied in
 * timed callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Snapshot of one inventory or equipment slot: the item id to recreate it from, plus its stack
/// amount, durability and buffed flag.
/// </summary>
public class TempItemData
{
    public string id;
    public int amount;
    public int durability;
    public bool isActivated;
    public bool GetBuffed;

    public TempItemData(string id, int amount, int durability, bool isActivated, bool GetBuffed)
    {
        this.id = id;
        this.amount = amount;
        this.durability = durability;
        this.isActivated = isActivated;
        this.GetBuffed = GetBuffed;
    }
}

/// <summary>
/// Whole-run snapshot that is written as JSON. currentFood starts at 1 and giveStartRewards starts
/// true when no save has filled them in.
/// </summary>
public class TempSaveDungeonData
{

    public bool levelFinished;
    public int currentFood = 1;

    public MORALE morale = MORALE.normal;

    public bool hideoutreward;
    public float starvationStrength;
    public bool giveStartRewards = true;

    public float chargeValue;
    public int dungeonFloor;
    public int sharpStoneBuffs = 0;

    public bool hasHPBlessing;
    public bool hasATBlessing;

    public string AttackActionDelegate;
    public string[] traderItems;
    public int[] amountstraderItems;
    /// <summary>
    /// Values are stored by index in the same order as ControllerSkills.list_btnSkills, and loading
    /// writes them back by that index.
    /// </summary>
    public List<int> SpellsAmount = new List<int>();
    public List<TempItemData> TempItemDatas = new List<TempItemData>();
    public List<TempItemData> TempItemDatasEquiped = new List<TempItemData>();

    /// <summary>
    /// Vitals are keyed by the hero's parameter names (HP, AT, SH and the five protections), which
    /// loading looks up one by one.
    /// </summary>
    public Dictionary<string, Vital> Vitals = new Dictionary<string, Vital>();

    public TempSaveDungeonData()
    {
        giveStartRewards = true;
    }


}

/// <summary>
/// Owns the current snapshot in data, which may be null until a save, load or returnIfLoading
/// creates it. Start and KillGameProgress write to data without a null check.
/// </summary>
public class SaveController
{

    public TempSaveDungeonData data;
    public void Start()
    {
        data.giveStartRewards = false;

    }


    public void Initialize()
    {
        // After each floor the run is saved, and on a win or loss the saved run is deleted.
        GameController.Instance.EachFloorEvents += SaveGameProgress;
        GameController.Instance.GameEndWinEvent += KillGameProgress;
        GameController.Instance.GameEndLostEvent += KillGameProgress;

    }

    public void SaveGameProgress()
    {

        // Boss, big-boss and tutorial floors are never saved by this handler; SaveGameProgressBoss
        // saves without this check.
        if (DungeonLevel.Instance.floor.floorType == DUNGEONFLOORTYPE.boss || 
            DungeonLevel.Instance.floor.floorType == DUNGEONFLOORTYPE.bigBoss ||
            DungeonLevel.Instance.floor.floorType == DUNGEONFLOORTYPE.tutorial)
            return;

        if (data == null)
            data = new TempSaveDungeonData();

        // The blessing flags are only ever set to true here, so once set they stay true for as
        // long as this data object is used.
        if (DataController.CurrentData.current_hero.HPBLESSING.Count > 0)
        {
            data.hasHPBlessing = true;
        }
        if(DataController.CurrentData.current_hero.ATBLESSING.Count>0)
        {
            data.hasATBlessing = true;
        }

        data.levelFinished = GameController.Instance.isGameFinished;
        data.hideoutreward = GameController.Instance.HideOutReward;
        data.chargeValue = HeroBar.Instance.chargeValue;
        data.starvationStrength = ObjectHero.Instance.starvationStrength;

        // Trader stock is saved only here; SaveGameProgressBoss leaves these fields as they were.
        data.traderItems = GameController.Instance.traderItems;
        data.amountstraderItems = GameController.Instance.amountstraderItems;


        data.morale = ObjectHero.Instance.HeroMorale;
        data.currentFood = ObjectHero.Instance.Meat_VALUE;


        data.dungeonFloor = DungeonLevel.Instance.currentFloor;

        data.SpellsAmount.Clear();
        for (int i =0; i < ControllerSkills.Instance.list_btnSkills.Count; i++)
        {
            data.SpellsAmount.Add(ControllerSkills.Instance.list_btnSkills[i].value);
        }

        // Both lists are cleared first because data is reused between saves, and appending would
        // otherwise duplicate items.
        data.TempItemDatas.Clear();
        data.TempItemDatasEquiped.Clear();
        for (int i = 0; i < ControllerItemsMenu.Instance.list_btnItems.Count; i ++)
        {
            ButtonGameItem part = ControllerItemsMenu.Instance.list_btnItems[i];
            // Empty slots are skipped, so the saved list holds only filled slots, packed, and not
            // their slot positions.
            if (part.item != null)
            {
                TempItemData newData = new TempItemData(part.item.id, part.amount, part.item.durabilityValue, false, part.item.GetBuffed );
                data.TempItemDatas.Add(newData);
            }
        }


        for (int i = 0; i < ControllerItemsMenu.Instance.list_btnEquipItems.Count; i++)
        {
            ButtonGameItem part = ControllerItemsMenu.Instance.list_btnEquipItems[i];
            if (part.item != null)
            {

                // Armor and right-hand items are not saved. Loading restores only relic and
                // left-hand items from this list.
                if (part.equipType != EQUIPTYPE.Armor && part.equipType != EQUIPTYPE.RightHand)
                {
                    TempItemData newData = new TempItemData(part.item.id, part.amount, part.item.durabilityValue, false, part.item.GetBuffed);
                    data.TempItemDatasEquiped.Add(newData);
                }
            }
        }

        // Dictionary.Add throws on a duplicate key, so the map must be cleared before the same
        // eight keys are added again.
        data.Vitals.Clear();

        data.Vitals.Add("HP", ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]);
        data.Vitals.Add("AT", ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]);
        data.Vitals.Add("SH", ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]);

        data.Vitals.Add("PHYSPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["PHYSPROTECTION"]);
        data.Vitals.Add("FIREPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["FIREPROTECTION"]);
        data.Vitals.Add("ICEPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["ICEPROTECTION"]);
        data.Vitals.Add("SHOCKPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["SHOCKPROTECTION"]);
        data.Vitals.Add("VENOMPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["VENOMPROTECTION"]);
        


        // The whole object is serialized at this moment, so values captured above are written as
        // they are now.
        string jsondat = Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
        // This key format is rebuilt the same way in every method here; all copies must match or
        // saves will not be found or deleted.
        ES2.Save(jsondat, "saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID);
    }
    /// <summary>
    /// Same snapshot as SaveGameProgress, but with no floor-type check and without trader items;
    /// the caller is not part of this file.
    /// </summary>
    public void SaveGameProgressBoss()
    {
        if (data == null)
            data = new TempSaveDungeonData();

        if (DataController.CurrentData.current_hero.HPBLESSING.Count > 0)
        {
            data.hasHPBlessing = true;
        }
        if (DataController.CurrentData.current_hero.ATBLESSING.Count > 0)
        {
            data.hasATBlessing = true;
        }


        data.levelFinished = GameController.Instance.isGameFinished;
        data.chargeValue = HeroBar.Instance.chargeValue;
        data.hideoutreward = GameController.Instance.HideOutReward;

        data.morale = ObjectHero.Instance.HeroMorale;
        data.starvationStrength = ObjectHero.Instance.starvationStrength;

        data.currentFood = ObjectHero.Instance.Meat_VALUE;


        data.dungeonFloor = DungeonLevel.Instance.currentFloor;

        data.SpellsAmount.Clear();
        for (int i = 0; i < ControllerSkills.Instance.list_btnSkills.Count; i++)
        {
            data.SpellsAmount.Add(ControllerSkills.Instance.list_btnSkills[i].value);
        }

        data.TempItemDatas.Clear();
        data.TempItemDatasEquiped.Clear();
        for (int i = 0; i < ControllerItemsMenu.Instance.list_btnItems.Count; i++)
        {
            ButtonGameItem part = ControllerItemsMenu.Instance.list_btnItems[i];
            if (part.item != null)
            {
                TempItemData newData = new TempItemData(part.item.id, part.amount, part.item.durabilityValue, false, part.item.GetBuffed);
                data.TempItemDatas.Add(newData);
            }
        }
        for (int i = 0; i < ControllerItemsMenu.Instance.list_btnEquipItems.Count; i++)
        {
            ButtonGameItem part = ControllerItemsMenu.Instance.list_btnEquipItems[i];
            if (part.item != null)
            {

                if (part.equipType != EQUIPTYPE.Armor && part.equipType != EQUIPTYPE.RightHand)
                {
                    TempItemData newData = new TempItemData(part.item.id, part.amount, part.item.durabilityValue, false, part.item.GetBuffed);
                    data.TempItemDatasEquiped.Add(newData);
                }
            }
        }

        data.Vitals.Clear();

        data.Vitals.Add("HP", ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]);
        data.Vitals.Add("AT", ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]);
        data.Vitals.Add("SH", ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"]);
        data.Vitals.Add("PHYSPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["PHYSPROTECTION"]);
        data.Vitals.Add("FIREPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["FIREPROTECTION"]);
        data.Vitals.Add("ICEPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["ICEPROTECTION"]);
        data.Vitals.Add("SHOCKPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["SHOCKPROTECTION"]);
        data.Vitals.Add("VENOMPROTECTION", ObjectHero.Instance.ObjectData.VitalParameteres.Params["VENOMPROTECTION"]);

        string jsondat = Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
        ES2.Save(jsondat, "saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID);
    }


    /// <summary>
    /// Reports whether a saved run exists for this level and hero. When none exists, it also makes
    /// sure data is non-null so later writes to it succeed.
    /// </summary>
    public bool returnIfLoading()
    {


        if (!ES2.Exists("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID))
        {

            if (data == null)
                data = new TempSaveDungeonData();
            return false;
        }
        return true;
    }



    /// <summary>
    /// Returns quietly when there is no save. Otherwise it applies plain values at once and
    /// schedules delayed steps: morale and charge at 5.5 s, vitals at 6.0 s, equipped items at 6.2
    /// s, and the "game loaded" text at 7.2 s.
    /// </summary>
    public void LoadGameProgress()
    {
        if (!ES2.Exists("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID))
        {
            return;
        }

        Go.Wait(this,7.2f, objl => Controller.Instance.ViewEvent(
                CONTROLLERSTATE.ShowText,
                            new ShowTextArgs(I2.Loc.ScriptLocalization.Get("descr/descr_gameloaded"),
                                            new Vector3(0, 0, -10), TEXTCOLORTYPE.silver, "EffectText", null, 1f)));

        string dat = ES2.Load<string>("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID);


        // The local data shadows the field; after the assignment both refer to the same object,
        // which the delayed lambdas below capture.
        TempSaveDungeonData data = Newtonsoft.Json.JsonConvert.DeserializeObject<TempSaveDungeonData>(dat);
        this.data = data;

        DungeonLevel.Instance.currentFloor = data.dungeonFloor;
        GameController.Instance.isGameFinished = data.levelFinished;
        GameController.Instance.HideOutReward = data.hideoutreward;


        if (data.SpellsAmount != null)
        {
            // Indexes list_btnSkills by saved position, so the saved count must not exceed the
            // current number of skill buttons.
            for (int i = 0; i < data.SpellsAmount.Count; i++)
            {
                ControllerSkills.Instance.list_btnSkills[i].value = data.SpellsAmount[i];
                ControllerSkills.Instance.ChangeAmount(data.SpellsAmount[i]);
                ControllerSkills.Instance.list_btnSkills[i].RenderGlyphs();
            }
        }

        if (data.TempItemDatas != null)
        {
            for (int i = 0; i < data.TempItemDatas.Count; i++)
            {
                TempItemData itemData = data.TempItemDatas[i];
                ItemData item = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(itemData.id);
                // checkPossiblePlaceForItem picks the slot; when it returns null the saved item is
                // dropped without notice.
                ButtonGameItem part = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(item);
                if (part != null)
                {
                    part.AddItem(item, itemData.amount);
                    part.item.durabilityValue = itemData.durability;
                    part.item.GetBuffed = itemData.GetBuffed;
                }
            }
        }

        Go.Wait(this, 5.5f, obj =>
        {

            ObjectHero.Instance.SetMorale((int)data.morale);

            // Charge is added and its event raised only for a positive saved value, so a zero
            // charge leaves the bar untouched.
            if (data.chargeValue > 0)
            {
                HeroBar.Instance.AddCharge(data.chargeValue);
                ObjectHero.Instance.ChargeLoadedEvent();
            }
        });

        ObjectHero.Instance.Meat_VALUE = data.currentFood;
        ObjectHero.Instance.starvationStrength = data.starvationStrength;

        GameController.Instance.traderItems = data.traderItems;
        GameController.Instance.amountstraderItems = data.amountstraderItems;

        if (data.Vitals != null)
        {
            Go.Wait(this, 6.0f, obj =>
            {
                  if (data.Vitals.ContainsKey("HP"))
                  {
                    // HP restores both current and base, then raises OnHpChangeEvent so that
                    // listeners update.
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueCurrent = data.Vitals["HP"]._valueCurrent;
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["HP"]._valueBase = data.Vitals["HP"]._valueBase;
                    ObjectHero.Instance.OnHpChangeEvent();
                  }

                if (data.Vitals.ContainsKey("SH"))
                {
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"].BaseValue = data.Vitals["SH"].BaseValue;
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"].CurrentValue = data.Vitals["SH"].CurrentValue;
                    // SH_VAL mirrors the restored SH current value on the hero.
                    ObjectHero.Instance.SH_VAL = ObjectHero.Instance.ObjectData.VitalParameteres.Params["SH"].CurrentValue;
                }

                if (data.Vitals.ContainsKey("AT"))
                {
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueBase = data.Vitals["AT"]._valueBase;
                    // AT's current value is set from the saved base, not the saved current value.
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["AT"]._valueCurrent = data.Vitals["AT"]._valueBase;
                }

                if (data.Vitals.ContainsKey("PHYSPROTECTION"))
                {
                    // For physical protection only the current value is copied into the existing
                    // Vital.
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["PHYSPROTECTION"].CurrentValue = data.Vitals["PHYSPROTECTION"]._valueCurrent;

                }
                if (data.Vitals.ContainsKey("FIREPROTECTION"))
                {
                    // The remaining four protections replace the hero's Vital entry with the
                    // deserialized object.
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["FIREPROTECTION"] = data.Vitals["FIREPROTECTION"];

                }
                if (data.Vitals.ContainsKey("ICEPROTECTION"))
                {
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["ICEPROTECTION"] = data.Vitals["ICEPROTECTION"];

                }
                if (data.Vitals.ContainsKey("SHOCKPROTECTION"))
                {
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["SHOCKPROTECTION"] = data.Vitals["SHOCKPROTECTION"];

                }
                if (data.Vitals.ContainsKey("VENOMPROTECTION"))
                {
                    ObjectHero.Instance.ObjectData.VitalParameteres.Params["VENOMPROTECTION"] = data.Vitals["VENOMPROTECTION"];

                }

                // The AT, HP and SH bars are redrawn once, after all vitals have been written.
                ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));
                ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.hp));
                ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.sh));

            });


        }

        // Each counted stack adds a +1 "sharpStone" AT buff and subscribes a handler that removes
        // a "sharpStone" buff and redraws AT when the hero attacks.
        for (int i = 0; i < data.sharpStoneBuffs; i++)
        {
            ObjectHero.Instance.ReturnVital("AT").AddBuff(new VitalBuff("sharpStone", 1));
            ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));
            ObjectHero.Instance.AttackAction += (a) => {

                ObjectHero.Instance.ReturnVital("AT").RemoveBuff("sharpStone");
                ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));


            };
        }

        if (data.TempItemDatasEquiped != null)
        {
            Go.Wait(this, 6.2f, obj =>
            {
           
                for (int i = 0; i < data.TempItemDatasEquiped.Count; i++)
                {
                    TempItemData itemData = data.TempItemDatasEquiped[i];
                    ItemData item = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(itemData.id);

                    // Artifact items go to the Relic slot and also get ExtraInitializeOnLoad;
                    // left-hand items go to the LeftHand slot. Items of any other use type are not
                    // placed.
                    if (item.dungeonItemUseType == DUNGEONITEMUSETYPE.equipArtifact)
                    {
                        ButtonGameItem part = ControllerItemsMenu.Instance.list_btnEquipItems.Find(btn => btn.equipType == EQUIPTYPE.Relic);
                        // GetBuffed is set before InitializeItemData so that initialization sees
                        // the saved buffed state.
                        item.GetBuffed = itemData.GetBuffed;
                        item.InitializeItemData();
                        item.ExtraInitializeOnLoad();
                        part.AddItem(item, 1);
                        part.item.durabilityValue = itemData.durability;
                    }
                    if (item.dungeonItemUseType == DUNGEONITEMUSETYPE.equipLeft)
                    {
                        ButtonGameItem part = ControllerItemsMenu.Instance.list_btnEquipItems.Find(btn => btn.equipType == EQUIPTYPE.LeftHand);
                        item.GetBuffed = itemData.GetBuffed;
                        item.InitializeItemData();
                        part.AddItem(item, 1);
                        part.item.durabilityValue = itemData.durability;
                    }
                }
            });
        }

    }


    /// <summary>
    /// Deletes this level and hero's saved run if one exists, then sets giveStartRewards back to
    /// true on the current data, which must be non-null.
    /// </summary>
    public void KillGameProgress()
    {
        if (ES2.Exists("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID))
        {
            ES2.Delete("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID + "_" + DataController.CurrentData.current_hero.heroID);
        }

        data.giveStartRewards = true;
    }
}
