/*
 * Runs optional per-floor dungeon events. Awake maps each event ID to a handler and, for three
 * IDs, a setup callback, and it builds the display data. AddEvent takes an ID or draws one at
 * random, shows an informer icon and adds the handler to GameController.GameEventInformerCallBack.
 * Any setup callback for that ID runs at once. The handler, or for stones its setup callback, then
 * takes the handler back off that callback, applies its effect, adds a status icon and subscribes
 * an end method to EndFloorEvents. The end method undoes the effect and removes the icon. Status
 * icons are kept in a list and laid out in a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;


public class DungeonEventsManager : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared to null in OnDisable.
    /// </summary>
    public static DungeonEventsManager Instance;
    /// <summary>
    /// Event ID to the handler that AddEvent adds to the informer callback. Any ID given to
    /// AddEvent must be a key here, or the indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameCallback> EventsDicitionary = new Dictionary<string, GameCallback>();
    /// <summary>
    /// Setup callbacks that AddEvent runs right away, right after it subscribes the handler. Only
    /// the stones, blacksmith and overlord IDs have one.
    /// </summary>
    private Dictionary<string, GameCallback> IniEventsDictionary = new Dictionary<string, GameCallback>();
    /// <summary>
    /// Status icons in display order. An icon's index sets its x position in RenderIcons.
    /// </summary>
    public List<IconDescription> icons = new List<IconDescription>();
    public List<GlobalDamageBonus> GlobalDamageBonusList = new List<GlobalDamageBonus>();
    /// <summary>
    /// Cleanup closures that take dragon gas damage bonuses off GlobalDamageBonusList at floor end.
    /// </summary>
    List<GameCallback> delegates = new List<GameCallback>();

    /// <summary>
    /// Counts turns while the heal pool is active. HealPoolEventEnd does not reset it.
    /// </summary>
    private int healPoolSteps = 0;
    /// <summary>
    /// Kept parallel to DragonGasEfxs: the effect at index i belongs to the block at index i, so
    /// the two must be added to and removed from together.
    /// </summary>
    List<Block> DragonGasBlocks = new List<Block>();
    List<CFX_AutoDestructShuriken> DragonGasEfxs=new List<CFX_AutoDestructShuriken>();
   
    /// <summary>
    /// Returns 1 plus the sum of ModValue over every bonus for that element. For example, one fire
    /// entry of 0.5 gives 1.5 for fire, and an element with no entries gives 1.
    /// </summary>
    public float GetGlobalDamageBonus(ELEMENT elemType)
    {
       
        List<GlobalDamageBonus>list=GlobalDamageBonusList.FindAll(it => it.elementType == elemType);
        float out_value = 1f;
        for (int i = 0; i < list.Count; i++)
        {
            out_value += list[i].ModValue;
        }
        return out_value;
    }
    void OnEnable()
    {
        Instance = this;
        // Clearing on enable keeps bonuses from an earlier enable from carrying over.
        GlobalDamageBonusList.Clear();
    }
    void OnDisable() { Instance = null; }
    public void Awake()
    {
        // Dictionary.Add throws on a duplicate key, so these registrations must run only once per
        // instance.
        EventsDicitionary.Add("dEvent_dark", new GameCallback(DarkDungeonEvent));
        EventsDicitionary.Add("dEvent_stones", new GameCallback(StoneFallEvent));
        EventsDicitionary.Add("dEvent_dragonGas", new GameCallback(DragonGasEvent));
        EventsDicitionary.Add("dEvent_ancientCoins", new GameCallback(AncientCoinsEvent));
        EventsDicitionary.Add("dEvent_antiMage", new GameCallback(AntiMageEvent));
        EventsDicitionary.Add("dEvent_evilBlacksmith", new GameCallback(EvilBlacksmithEvent));
        EventsDicitionary.Add("dEvent_healPool", new GameCallback(HealPoolEvent));
        EventsDicitionary.Add("dEvent_BlackOverlord", new GameCallback(BlackOverlordEvent));

        IniEventsDictionary.Add("dEvent_stones", new GameCallback(IniStoneFallEvent));
        IniEventsDictionary.Add("dEvent_evilBlacksmith", new GameCallback(IniEvilBlacksmithEvent));
        IniEventsDictionary.Add("dEvent_BlackOverlord", new GameCallback(IniBlackOverlordEvent));

        // The DungeonEventData objects below are not stored here; ReturnItem later finds them by
        // ID, and the list is cleared before they are created.
        DungeonEventData.DataList.Clear();

        new DungeonEventData("dEvent_dark", "dTrait_deepDark", new Color[] { new Color(0.8039216f, 0.6117647f, 1f, 1f), new Color(0.3333333f, 0.3176471f, 1f, 1f) });
        new DungeonEventData("dEvent_stones", "dTrait_stoneGolem", new Color[] { new Color(0.8039216f, 0.8039216f, 0.8039216f, 1f), new Color(0.5921569f, 0.5921569f, 0.5921569f, 1f) });
        new DungeonEventData("dEvent_dragonGas", "dTrait_dragonGas", new Color[] { new Color(0.8039216f, 1f, 0.2627451f, 1f), new Color(0.2156863f, 0.8039216f, 0f, 1f) });
        new DungeonEventData("dEvent_ancientCoins", "dTrait_treasures", new Color[] { new Color(1f, 0.75f, 0f, 1f), new Color(1f, 0.6f, 0f, 1f) });
        new DungeonEventData("dEvent_antiMage", "dTrait_mana", new Color[] { new Color(0.8039216f, 0.6117647f, 1f, 1f), new Color(0.3333333f, 0.3176471f, 1f, 1f) });
        new DungeonEventData("dEvent_evilBlacksmith", "dTrait_goblinSmith", new Color[] { new Color(0.8039216f, 0.6117647f, 1f, 1f), new Color(0.3333333f, 0.3176471f, 1f, 1f) });
        new DungeonEventData("dEvent_healPool", "dTrait_healPool", new Color[] { new Color(0.8039216f, 1f, 0.2627451f, 1f), new Color(0.2156863f, 0.8039216f, 0f, 1f) });
        new DungeonEventData("dEvent_BlackOverlord", "dTrait_blackblood", new Color[] { new Color(0.8039216f, 0.6117647f, 1f, 1f), new Color(0.3333333f, 0.3176471f, 1f, 1f) });

        // These two IDs get display data but no handler, so they can be shown with AddOtherIcon.
        // Passing them to AddEvent would fail the handler lookup.
        new DungeonEventData("descr_blessingHP", "Heart1", new Color[] { new Color(0.8039216f, 1f, 0.2627451f, 1f), new Color(0.2156863f, 0.8039216f, 0f, 1f) });
        new DungeonEventData("descr_blessingAT", "Sword1", new Color[] { new Color(0.8039216f, 1f, 0.2627451f, 1f), new Color(0.2156863f, 0.8039216f, 0f, 1f) });
    }
    /// <summary>
    /// Adds a given event, but only on a normal floor; a null ID is ignored. The handler is only
    /// subscribed here and runs when GameController invokes GameEventInformerCallBack, while a
    /// setup callback runs before this method returns.
    /// </summary>
    public void AddEvent(string id)
    {
        if (GameController.Instance.dungeonLevel.floor.floorType != DUNGEONFLOORTYPE.normal) return;
        if (id == null) return;
        SoundManager.PlaySFX("new_event_icon");
        GameController.Instance.GameEventInformerCallBack += this.EventsDicitionary[id];
        DungeonEventData data = DungeonEventData.ReturnItem(id);
        Hashtable data_hash = new Hashtable();
        // The informer icon starts at zero scale and reaches the LightInformer menu under the
        // hashtable key "item".
        GameObject eventIcon = (GameObject)Instantiate(Resources.Load("EventIcon"), new Vector3(0f, 60f, 0f), Quaternion.identity);
        eventIcon.transform.localScale = new Vector3(0f, 0f, 0f);
        eventIcon.GetComponent<IconDescription>().INI(data, data.colors, data.spriteID, string.Empty);
        data_hash.Add("item", eventIcon);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", data_hash, true, "Menus");
        if (IniEventsDictionary.ContainsKey(id))
        {
            IniEventsDictionary[id]();
        }
    }

    /// <summary>
    /// Same flow as AddEvent(id), with the ID drawn by the dungeon level. Random.value lies in
    /// [0,1], and the method returns when it is 0.65 or less, so an event is added about 35% of the
    /// time.
    /// </summary>
    public void AddEvent()
    {
        if (Random.value <= 0.65f)
        {
            return;
        }
        if (GameController.Instance.dungeonLevel.floor.floorType != DUNGEONFLOORTYPE.normal)
        {
            return;
        }
        string eventName = GameController.Instance.dungeonLevel.ReturnEventID();
        // A null ID from ReturnEventID means there is no event to add.
        if (eventName == null) return;
        SoundManager.PlaySFX("new_event_icon");
        GameController.Instance.GameEventInformerCallBack += this.EventsDicitionary[eventName];
        DungeonEventData data = DungeonEventData.ReturnItem(eventName);
        Hashtable data_hash = new Hashtable();
        GameObject eventIcon = (GameObject)Instantiate(Resources.Load("EventIcon"), new Vector3(0f, 60f, 0f), Quaternion.identity);
        eventIcon.transform.localScale = new Vector3(0f, 0f, 0f);
        eventIcon.GetComponent<IconDescription>().INI(data, data.colors, data.spriteID, string.Empty);
        data_hash.Add("item", eventIcon);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", data_hash, true, "Menus");
        if (IniEventsDictionary.ContainsKey(eventName))
        {
            IniEventsDictionary[eventName]();
        }
    }

    /// <summary>
    /// AddEvent calls this right after subscribing StoneFallEvent, so the removal here cancels that
    /// subscription and this method adds the icon itself. From then on, every opened object is
    /// passed to StoneFallTrapEvent until floor end.
    /// </summary>
    void IniStoneFallEvent()
    {
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_stones"];
        GameController.Instance.EndFloorEvents += this.StoneFallEventEnd;
        ObjectCore.OpenActionGlobal += this.StoneFallTrapEvent;
        AddIcon("dEvent_stones");
    }
    void StoneFallEvent()
    {
        AddIcon("dEvent_stones");

    }
    /// <summary>
    /// Acts only on objects that are ObjectMonster. It spawns the stone effect 40 units below the
    /// monster and 10 nearer on z. Damage is fixed now at ceil(25% of HP_VALUE): HP 10 gives 2.5,
    /// which rounds up to 3. The damage lands 0.48 s later.
    /// </summary>
    void StoneFallTrapEvent(ObjectCore c)
    {
        ObjectMonster trap = null;
        float valDmg;

        if (c.GetComponent<ObjectMonster>() != null)
        {
            trap = (ObjectMonster)c;
        }
        if (trap == null)
        {
            return;
        }
       
        Transform T = trap.transform;
        PoolManager.Pools["pool_fx"].Spawn("StoneFall", new Vector3(T.position.x, T.position.y - 40, T.position.z - 10), Quaternion.identity);
        valDmg = Mathf.Ceil(trap.HP_VALUE * 0.25f);
        Go.Wait(this, 0.48f, objStones => SendDamageStone(trap, valDmg));
    }
    void SendDamageStone(ObjectMonster m, float val) {
        // The monster may have been destroyed during the delay. Unity's overloaded null check
        // catches that.
        if (m == null) return;
        try
        {
            // Piercing physical damage. Any exception thrown by GetDamage is logged instead of
            // propagating.
            m.GetDamage(new AttackData(val, ELEMENT.phys, 0f, new List<MODIFIERTYPE>() { MODIFIERTYPE.Piercing}, null));
        }catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
        
    }
    void StoneFallEventEnd()
    {
        GameController.Instance.EndFloorEvents -= this.StoneFallEventEnd;
        ObjectCore.OpenActionGlobal -= this.StoneFallTrapEvent;
        RemoveIcon("dEvent_stones");
    }
    // Event Eternal Darkness
    /// <summary>
    /// Hero view Reduce
    /// </summary>
    void DarkDungeonEvent()
    {
        // The overlay is named so DarkDungeonEventKill can find it with GameObject.Find. Its alpha
        // tweens to 0.5 over 1 s.
        GameObject event2 = (GameObject)Instantiate(Resources.Load("DeepDungeonShadow"), new Vector3(0f, -390f, -10.0f), Quaternion.identity);
        EasySprite_Circle_Fade fader=event2.GetComponent<EasySprite_Circle_Fade>();
        event2.name = "darkdungeonfade";
        Go.to(fader, 1f, new GoTweenConfig()
              .floatProp("Alpha", 0.5f)
              .setEaseType(GoEaseType.ExpoOut));
    
        AddIcon("dEvent_dark");
        GameController.Instance.EndFloorEvents += this.DarkDungeonEventKill;
        // The -20 accuracy buff is keyed "dEvent_dark", which is the key DarkDungeonEventKill
        // removes it by.
        VitalBuff buff = new VitalBuff("dEvent_dark", -20f);
        ObjectHero.Instance.ReturnVital("ACCURACY").AddBuff(buff);
        // Using a lantern ends the darkness before floor end.
        GameController.Instance.GameEventItemUsed += this.DarkDungeonLanterUsed;
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_dark"];
    }

    /// <summary>
    /// Reacts only to the item whose id is "Lantern"; every other item is ignored.
    /// </summary>
    void DarkDungeonLanterUsed(ItemData item)
    {
        if (item.id != "Lantern") return;
        DarkDungeonEventKill();
    }

    /// <summary>
    /// Both triggers are unsubscribed first, so a lantern and floor end do not both run this. The
    /// overlay fades to 0 over 1 s and is destroyed at 1.01 s, just after the fade finishes.
    /// </summary>
    void DarkDungeonEventKill()
    {
        GameController.Instance.EndFloorEvents -= this.DarkDungeonEventKill;
        GameController.Instance.GameEventItemUsed -= this.DarkDungeonLanterUsed;
        GameObject darkness = GameObject.Find("darkdungeonfade");
        EasySprite_Circle_Fade fader = darkness.GetComponent<EasySprite_Circle_Fade>();
        if (fader != null)
        {
            Go.to(fader, 1f, new GoTweenConfig().floatProp("Alpha", 0f).setEaseType(GoEaseType.ExpoOut));
        }
        Go.Wait(this, 1.01f, objFade => Destroy(fader.gameObject));
        RemoveIcon("dEvent_dark");
        ObjectHero.Instance.ReturnVital("ACCURACY").TryToRemoveBuff("dEvent_dark");
    }
    /// <summary>
    /// Adds a fire bonus of 0.5, which raises GetGlobalDamageBonus(fire) to 1.5 if it is the only
    /// fire entry. The closure that removes it is stored in delegates, and every stored closure is
    /// subscribed to EndFloorEvents.
    /// </summary>
    void DragonGasEvent()
    {
        /**DragonGas**/
        GlobalDamageBonus gasBonus = new GlobalDamageBonus(ELEMENT.fire, 0.5f, "eADG", ref GlobalDamageBonusList);
        delegates.Add(delegate() { gasBonus.RemoveBonus(ref GlobalDamageBonusList); });
        GameController.Instance.EndFloorEvents += this.DragonGasEventEnd;
        for (int i = 0; i < this.delegates.Count; i++)
        {
            GameController.Instance.EndFloorEvents += this.delegates[i];
        }
        
        /**DragonGas**/
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_dragonGas"];
        AddIcon("dEvent_dragonGas");
        // Range(4, 6) on ints excludes 6, so 4 or 5 random blocks are picked. Already opened
        // blocks are then filtered out, so fewer may be gassed.
        DragonGasBlocks = Block.allBlocks.GetRandomList(UnityEngine.Random.Range(4, 6)).FindAll(_b=>_b.BLOCKSTATE!= DUNGEONBLOCKSTATE.opened);
        for (int i = 0; i < DragonGasBlocks.Count; i++)
        {
            Transform T = DragonGasBlocks[i].transform;
            // The gas effect spawns 30 units above the block. Opening a gassed block triggers
            // DragonGasBlight, and the block is marked poisoned.
            Transform gas = PoolManager.Pools["pool_fx"].Spawn("passivePoison", new Vector3(T.position.x, T.position.y + 30, T.position.z - 10), Quaternion.identity);
            DragonGasEfxs.Add(gas.GetComponent<CFX_AutoDestructShuriken>());
            DragonGasBlocks[i].BlockOpenEvent += this.DragonGasBlight;
            DragonGasBlocks[i].typeBlockEffectList.Add(TYPEBLOCKEFFECT.poisoned);
        }
        // Every block opening re-checks the gassed blocks.
        GameController.Instance.OpenBlockEvents += this.DragonGasBlockCheck;
    }

    /// <summary>
    /// For each gassed block that is opened and still poisoned, this removes the mark, stops the
    /// effect at the same index, drops both list entries and unhooks the blight. A block whose
    /// CheckAllOpenedBlocksFromGas returns true gets the same cleanup 0.01 s later. That cleanup
    /// looks the block up again with IndexOf and returns if it is no longer listed.
    /// </summary>
    void DragonGasBlockCheck(Block b)
    {
        for (int i = 0; i < DragonGasBlocks.ToArray().Length; i++)
        {
            Block _block = DragonGasBlocks[i];
            bool blockIsClearOfGas = _block.CheckAllOpenedBlocksFromGas();
            int index = i;
            if (_block.typeBlockEffectList.Contains(TYPEBLOCKEFFECT.poisoned) && _block.BLOCKSTATE == DUNGEONBLOCKSTATE.opened)
            {
                _block.typeBlockEffectList.Remove(TYPEBLOCKEFFECT.poisoned);
                CFX_AutoDestructShuriken v = DragonGasEfxs[index];
                v.ManualStop();
                DragonGasBlocks.Remove(_block);
                DragonGasEfxs.Remove(v);
                _block.BlockOpenEvent -= DragonGasBlight;
            }
            if (blockIsClearOfGas)
            {
                Go.Wait(this, 0.01f, wai => {
                    _block.typeBlockEffectList.Remove(TYPEBLOCKEFFECT.poisoned);
                    try
                    {
                        int gasIndex = DragonGasBlocks.IndexOf(_block);
                        if (gasIndex < 0) return;
                        CFX_AutoDestructShuriken v = DragonGasEfxs[gasIndex];
                        v.ManualStop();
                        DragonGasBlocks.Remove(_block);
                        DragonGasEfxs.Remove(v);
                        _block.BlockOpenEvent -= DragonGasBlight;
                    }
                    catch (System.NullReferenceException e)
                    {
                        Debug.Log("exception" + e.Message);
                    }
                });
            }
        }
    }
    /// <summary>
    /// Opening a gassed block gives the hero the Blight effect and removes 2 HP.
    /// </summary>
    void DragonGasBlight()
    {
        ObjectHero.Instance.AddEffect("Blight", 100, 4);
        ObjectHero.Instance.HP_VAL -= 2;
    }
    /// <summary>
    /// Takes off every stored bonus-removal closure, this method and the block check. It then
    /// unhooks the blight from the remaining gassed blocks, stops their effects and empties both
    /// lists.
    /// </summary>
    void DragonGasEventEnd()
    {
        this.delegates.ToList().ForEach(delegate(GameCallback ev)
        {
            GameController.Instance.EndFloorEvents -= ev;
        });
        GameController.Instance.EndFloorEvents -= DragonGasEventEnd;
        GameController.Instance.OpenBlockEvents -= DragonGasBlockCheck;
        for (int i = 0; i < DragonGasBlocks.Count; i++)
        {
            DragonGasBlocks[i].BlockOpenEvent -= DragonGasBlight;
        }
        DragonGasBlocks.Clear();
        for (int i = 0; i < DragonGasEfxs.Count; i++)
        {
            DragonGasEfxs[i].ManualStop();
        }
        DragonGasEfxs.Clear(); 
        RemoveIcon("dEvent_dragonGas");
    }

    void AncientCoinsEvent()
    {
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_ancientCoins"];
        AddIcon("dEvent_ancientCoins");
        GameController.Instance.EndFloorEvents += this.AncientCoinsEventEnd;
        // A +9 GoldBonus buff keyed "AncientCoins", which is the key AncientCoinsEventEnd removes
        // it by.
        ObjectHero.Instance.ObjectData.VitalParameteres.Params["GoldBonus"].AddBuff(new VitalBuff("AncientCoins", 9f));
    }

    void AncientCoinsEventEnd()
    {
        GameController.Instance.EndFloorEvents -= this.AncientCoinsEventEnd;
        ObjectHero.Instance.ObjectData.VitalParameteres.Params["GoldBonus"].RemoveBuff("AncientCoins");
        RemoveIcon("dEvent_ancientCoins");
    }
    /// <summary>
    /// Healing Pool
    /// </summary>
    void HealPoolTimer()
    {
        // On every fifth counted turn (steps 5, 10, ...), a heal effect plays and the hero gains 1
        // or 2 HP, since the int Range excludes 3.
        healPoolSteps++;
        if (healPoolSteps % 5 == 0)
        {
            GlobalController.SpawnEffect("pool_fx", "eff_healBuff", ObjectHero.Instance.CenterPointTransform.position,Quaternion.identity);
            ObjectHero.Instance.HP_VAL += UnityEngine.Random.Range(1, 3);
        }
    }

    void HealPoolEvent()
    {
        GameController.Instance.EndFloorEvents += this.HealPoolEventEnd;
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_healPool"];
        AddIcon("dEvent_healPool");
        // HealPoolTimer runs on every turn until floor end.
        GameController.Instance.TurnEvent += this.HealPoolTimer;
    }

    void HealPoolEventEnd()
    {
        GameController.Instance.EndFloorEvents -= this.HealPoolEventEnd;
        GameController.Instance.TurnEvent -= this.HealPoolTimer;
        RemoveIcon("dEvent_healPool");
    }

    void IniEvilBlacksmithEvent()
    {
        // The subscriptions happen in setup, so monsters are buffed as soon as the event is added;
        // the handler only adds the icon.
        GameController.Instance.EndFloorEvents += this.EvilBlacksmithEventEnd;
        ObjectCore.OpenActionGlobal += this.AddBlackSmithBuff;
    }

    void EvilBlacksmithEvent()
    {
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_evilBlacksmith"];
        AddIcon("dEvent_evilBlacksmith");
    }

    void IniBlackOverlordEvent()
    {
        GameController.Instance.EndFloorEvents += this.BlackOverlordEventEnd;
        ObjectCore.OpenActionGlobal += this.AddBlackOverlordEventStuff;
    }

    void BlackOverlordEvent()
    {
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_BlackOverlord"];
        AddIcon("dEvent_BlackOverlord");
    }

    /// <summary>
    /// Each opened object that is an ObjectMonster gets a 2 HP buff keyed "BlackOverlord" and a
    /// Buff1 effect; other objects are ignored.
    /// </summary>
    void AddBlackOverlordEventStuff(ObjectCore c)
    {
        ObjectMonster o = c as ObjectMonster;
        if (o == null) return;
        o.HPBuffHandler(2f, "BlackOverlord", ObjectCore.BUFFHANDLER.add);
        Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Buff1", "pool_fx", o.CenterPointTransform.position, Quaternion.identity));
    }

    /// <summary>
    /// Each opened object that is an ObjectMonster gets a 1 attack buff keyed "RAGE" and a Buff1
    /// effect.
    /// </summary>
    void AddBlackSmithBuff(ObjectCore c)
    {
        ObjectMonster o = c as ObjectMonster;
        if (o == null) return;
        o.ATBuffHandler(1f, "RAGE", ObjectCore.BUFFHANDLER.add);
        Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Buff1", "pool_fx", o.CenterPointTransform.position, Quaternion.identity));
    }

    void BlackOverlordEventEnd()
    {
        ObjectCore.OpenActionGlobal -= this.AddBlackOverlordEventStuff;
        GameController.Instance.EndFloorEvents -= this.BlackOverlordEventEnd;
        RemoveIcon("dEvent_BlackOverlord");
    }

    void EvilBlacksmithEventEnd()
    {
        ObjectCore.OpenActionGlobal -= this.AddBlackSmithBuff;
        GameController.Instance.EndFloorEvents -= this.EvilBlacksmithEventEnd;
        RemoveIcon("dEvent_evilBlacksmith");
    }

    void AntiMageEvent()
    {
        GameController.Instance.GameEventInformerCallBack -= this.EventsDicitionary["dEvent_antiMage"];
        AddIcon("dEvent_antiMage");
        GameController.Instance.EndFloorEvents += this.AntiMageEventEnd;
        // Locks the spell book and adds Silence to the hero's status list until floor end.
        HeroGui.use.LockBook();
        ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Silence);
    }

    void AntiMageEventEnd()
    {
        GameController.Instance.EndFloorEvents -= this.AntiMageEventEnd;
        // Silence is removed only if it is still present.
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Silence) == true)
        {
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Silence);
        }
        HeroGui.use.UnlockBook();
        RemoveIcon("dEvent_antiMage");
    }
    // Icon part
    public void AddOtherIcon(string id)
    {
        // Same as AddIcon but public. The ID passed to INI is what RemoveIcon matches on.
        DungeonEventData data = DungeonEventData.ReturnItem(id);
        GameObject event2 = (GameObject)Instantiate(Resources.Load("EventIcon"), new Vector3(0f, 85f, 0f), Quaternion.identity);
        event2.transform.localScale = new Vector3(0f, 0f, 0f);
        this.icons.Add(event2.GetComponent<IconDescription>());
        this.icons[this.icons.Count - 1].INI(data, data.colors, data.spriteID, id, true);
        this.RenderIcons(this.icons[this.icons.Count - 1]);
    }
    /// <summary>
    /// Creates the icon at zero scale, appends it and re-lays out the row, and the new icon pops
    /// up.
    /// </summary>
    void AddIcon(string id)
    {
        DungeonEventData data = DungeonEventData.ReturnItem(id);

        GameObject event2 = (GameObject)Instantiate(Resources.Load("EventIcon"), new Vector3(0f, 85f, 0f), Quaternion.identity);
        event2.transform.localScale = new Vector3(0f, 0f, 0f);
        this.icons.Add(event2.GetComponent<IconDescription>());
        this.icons[this.icons.Count - 1].INI(data, data.colors, data.spriteID, id, true);
        this.RenderIcons(this.icons[this.icons.Count - 1]);
    }

    /// <summary>
    /// Places icon i at x = -268 + 85·i and y = 440; the third icon (i = 2) lands at x = -98. Only
    /// a newly added icon gets PopUp and SetOrder.
    /// </summary>
    void RenderIcons(IconDescription newIcon = null)
    {
        for (int i = 0; i < this.icons.Count; i++)
        {
            this.icons[i].transform.position = new Vector3((float)(-268 + i * 85), 440f, -2f);
        }
        if (newIcon != null)
        {
            newIcon.PopUp();
            newIcon.SetOrder(4, -3);
        }
    }

    void RemoveIcon(string id)
    {
        // FindLast removes the most recently added icon with this ID. The icons after it shift
        // left on re-layout. If no icon matches, nothing happens.
        IconDescription ic = this.icons.FindLast(it => it.ID == id);
        if (ic != null)
        {
            ic.UnPopUp();
            this.icons.Remove(ic);
            this.RenderIcons();
        }
    }
}
