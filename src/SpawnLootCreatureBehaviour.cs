/*
 * Spawns loot where a creature's block was when the creature is destroyed. On open, Initialize
 * appends default entries to the list for the monster's type. On destruction, SpawnItem checks
 * that the block is opened and then schedules SpawnItemProceed once, after timeToSpawn. That
 * method picks a random entry from the type's list, or a fallback ash block, and sets the block
 * type. RawItemCreation then loads and places the container prefab, links it to the same block and
 * fills it with an item chosen by monster type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpawnLootCreatureBehaviour : CoreBehaviour {

    [SerializeField]
    float timeToSpawn = 0.01f;

    [SerializeField]
    bool spawnOnlyBoss;

    [SerializeField]
    private List<SpawnLootContainer> NormalLoot = new List<SpawnLootContainer>();

    [SerializeField]
    private List<SpawnLootContainer> EliteLoot = new List<SpawnLootContainer>();

    [SerializeField]
    private List<SpawnLootContainer> BossLoot = new List<SpawnLootContainer>();

    public bool spawnOnlyFromEditor;

    [SerializeField]
    public float offsetY = 0f;

    bool isSpawned;

    protected override void CustomAwake()
    {
        base.CustomAwake();
        GetComponent<ObjectCore>().GetDestroyed += SpawnItem;
        CoreParent.OpenAction += Initialize;
    }

    void Initialize(EventArgs _args)
    {
        MONSTERTYPE type = GetComponent<ObjectMonster>().monsterType;

        // With spawnOnlyBoss set, normal monsters get no default entries; if their list is then
        // empty, SpawnItemProceed falls back to an ash block.
        if (spawnOnlyBoss && type != MONSTERTYPE.boss && type != MONSTERTYPE.elite)
            return;

        if (type == MONSTERTYPE.normal)
        {
            // spawnOnlyFromEditor limits the list to entries set in the inspector.
            if (!spawnOnlyFromEditor) {

                NormalLoot.Add(new SpawnLootContainer("block_ash", string.Empty, 110));

                // Outside the two undead levels, a Sera entry is added with the hero's LootLuck as
                // its chance. The elemental stone entry uses LootLuck minus 5, so luck 20 gives
                // 15.
                if(GameController.Instance.dungeonLevel.nameID != "undead_1" && GameController.Instance.dungeonLevel.nameID != "undead_2")
                NormalLoot.Add(new SpawnLootContainer("block_item", "Sera", ObjectHero.Instance.ObjectData.VitalParameteres.Params["LootLuck"].CurrentValue));

                NormalLoot.Add(new SpawnLootContainer("block_item", "ElementalStone", ObjectHero.Instance.ObjectData.VitalParameteres.Params["LootLuck"].CurrentValue - 5));
            }
            
        }

        else if (type == MONSTERTYPE.elite) {
             
            EliteLoot.Add(new SpawnLootContainer("chestEliteBlue", "$EliteReward", 100));
                        }
        else if (type == MONSTERTYPE.boss) {
            BossLoot.Add(new SpawnLootContainer("chestElite", "$levelReward", 100));
        }
    }

    public void SpawnItem (ObjectCore c)
    {
		// isSpawned makes the spawn happen once, even if the destroyed event fires again.
		if (isSpawned)
			return;
		
		// Loot appears only when the creature's block is opened; otherwise nothing spawns and
		// isSpawned stays false.
		if (c.GetComponent<ParentObject> ().parent.BLOCKSTATE != DUNGEONBLOCKSTATE.opened)
			return;
        
       // The flag is set before the delayed call, so a repeat event within timeToSpawn is ignored.
       isSpawned = true;
        Go.Wait(this, timeToSpawn, obj => SpawnItemProceed(c));
    }

    void SpawnItemProceed(ObjectCore c)
    {
        MONSTERTYPE type = GetComponent<ObjectMonster>().monsterType;

        SpawnLootContainer container = null;
        
        // An empty list leaves container null.
        switch (type)
        {
            case MONSTERTYPE.normal:
                if(NormalLoot.Count>0)
                container = NormalLoot.ReturnRandomGeneric<SpawnLootContainer>();
                break;

            case MONSTERTYPE.elite:
                if (EliteLoot.Count > 0)
                    container = EliteLoot.ReturnRandomGeneric<SpawnLootContainer>();
                break;

            case MONSTERTYPE.boss:
                if(BossLoot.Count>0)
                container = BossLoot.ReturnRandomGeneric<SpawnLootContainer>();
                break;
        }


        // With no entry, an ash block is spawned and the block is marked empty. A chosen entry
        // marks it misc, unless its container is block_ash, which the check below sets back to
        // empty.
        if (container == null)
        {
            container = new SpawnLootContainer("block_ash", string.Empty, 50);
            GetComponent<ParentObject>().parent.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
        }
        else
        {
            GetComponent<ParentObject>().parent.BLOCKTYPE = DUNGEONBLOCKTYPE.misc;
        }
        if(container.containerID == "block_ash")
            GetComponent<ParentObject>().parent.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;

        RawItemCreation(container, type);
    }

    private void RawItemCreation(SpawnLootContainer container, MONSTERTYPE type)
    {
        // The prefab is loaded from Resources by containerID and placed at the block's position.
        GameObject Obj = Instantiate(Resources.Load(container.containerID), GetComponent<ParentObject>().parent.transform.position + new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        ParentObject p = Obj.GetComponent<ParentObject>();

        // The spawned object shares the creature's block and draws one order above the block's
        // current layer order.
        p.parent = GetComponent<ParentObject>().parent;

		Obj.GetComponent<LayerOrderManager> ().ChangeLayer (0, p.parent.currentLayerOrder + 1);
        
        p.InitialAction(string.Empty);

        if (type == MONSTERTYPE.normal)
        {
            // Normal loot gets an item only when itemID is non-empty, so ash entries with an empty
            // item id stay empty.
            if (container.itemID != null && container.itemID != string.Empty)
            {
                Icontainable i = Obj.GetComponent<ParentObject>() as Icontainable;

                string itemId = container.itemID;

               
                if (itemId == "ElementalStone")
                {
                    // The tip menu opens only the first time; a saved game state records that it
                    // was shown.
                    bool elemShow = DataController.CurrentData.GetGameState("tip_elementalStones",false);
                    if (!elemShow)
                    {
                        AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_elementalStones",null);
                        DataController.CurrentData.SetGameState("tip_elementalStones", true);
                    }
                    

                    ObjectMonster o = GetComponent<ObjectMonster>();
                    ObjectDataCreature data = o.ReturnObjectData() as ObjectDataCreature;

                    ELEMENT resType = data.damageElement;
                    // The stone matches the creature's damage element, so fire gives StoneFire; an
                    // element not listed keeps ElementalStone.
                    switch (resType)
                    {
                         case ELEMENT.phys:
                            itemId = "StoneSharp"; 
                            break;

                         case ELEMENT.fire:
                            itemId = "StoneFire";
                            break;

                        case ELEMENT.shock:
                            itemId = "StoneShock";
                            break;

                        case ELEMENT.ice:
                            itemId = "StoneIce";
                            break;

                        case ELEMENT.venom:
                            itemId = "StonePoison";
                            break;
                    }
                }

                i.GetItem(itemId);
            }
                
        }
        else if (type == MONSTERTYPE.elite)
        {
            Icontainable i = Obj.GetComponent<ParentObject>() as Icontainable;
            
            // Elite containers get an artifact for the current world type, ignoring the entry's
            // itemID.
            string itemId = ItemDataDescription.ReturnArtifact(GameController.Instance.dungeonLevel.worldType);

            i.GetItem(itemId);
        }

        else if (type == MONSTERTYPE.boss)
        {
            Icontainable i = Obj.GetComponent<ParentObject>() as Icontainable;
            
            // Boss containers get the current dungeon level's reward.
            string itemId = DungeonLevel.Instance.reward;

            i.GetItem(itemId);
        }
    }
}
