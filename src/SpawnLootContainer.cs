/*
 * Serializable loot entry naming a resource to spawn, an optional item id and a chance that
 * defaults to 50. The property reads and writes the serialized chance field.
 */
using UnityEngine;

[System.Serializable]
public class SpawnLootContainer : Icountable
{
    [SerializeField]
    private float _item_chance;

    public string containerID;

    public string itemID;

    public SpawnLootContainer(string containerID, string itemID, float chance = 50)
    {
        this.containerID = containerID;
        this.itemID = itemID;
        item_chance = chance;
    }

    public float item_chance
    {
        get { return _item_chance; }
        set { _item_chance = value; }
    }
}
