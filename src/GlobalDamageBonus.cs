/*
 * Element damage modifier that adds itself to the caller's list when constructed and removes
 * itself through RemoveBonus, so the list holds the active set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalDamageBonus
{
    public string id;

    public ELEMENT elementType;

    public float ModValue;

    public GlobalDamageBonus(ELEMENT elementType, float ModValue, string id, ref List<GlobalDamageBonus> listBonus)
    {
        this.id = id;
        this.elementType = elementType;
        this.ModValue = ModValue;
        listBonus.Add(this);    
    }

    public void RemoveBonus(ref List<GlobalDamageBonus> listBonus)
    {
        listBonus.Remove(this);
    }
}
