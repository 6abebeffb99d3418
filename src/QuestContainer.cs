/*
 * Holds a string id, a float chance exposed read-write as item_chance, and an optional condition
 * delegate, all set by the constructor.
 */
using UnityEngine;

public class QuestContainer : Icountable
{
    public string id;
    private float _item_chance;
    public QuestConditionDelegate ConditionEvent;
    public QuestContainer(string id, float chance, QuestConditionDelegate ConditionEvent = null)
    {
        this.id = id;
        this._item_chance = chance;
        this.ConditionEvent = ConditionEvent;
    }

    public float item_chance { get { return _item_chance; } set { _item_chance = value; } }
}
