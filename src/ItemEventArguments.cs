/*
 * Event payload that carries either an item or a skill; each constructor sets only its own field
 * and leaves the other at its default value.
 */
using System;

public class ItemEventArguments : EventArgs
{
    public ItemData itemdata;
    public Skill skillData;

    public ItemEventArguments(ItemData data)
    {
        itemdata = data;
    }

    public ItemEventArguments(Skill data)
    {
        skillData = data;
    }
}
