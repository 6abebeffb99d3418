using System.Collections.Generic;

/// <summary>
/// Data of a fighting creature. The plain stat fields are the values set on the prefab; ObjectMonster
/// turns them into vitals when it is initialized.
/// </summary>
[System.Serializable]
public class ObjectDataCreature : ObjectData
{
    /// <summary>
    /// One element resistance as the monster tip shows it: val is the chance in percent to resist
    /// a hit of that element, hidden until the creature has been hit with it.
    /// </summary>
    [System.Serializable]
    public class ElementValue
    {
        public float val;
        public bool isHidden = true;
    }

    public string creature_id;
    public MONSTERNAME creatureName;
    public RACE race;
    public ELEMENT damageElement = ELEMENT.phys;

    public bool isKilled;
    public bool isFiend;
    public bool needDescription = true;

    public float HP = 1;
    public float AT = 1;
    public float CRIT = 0;
    public float ACCURACY = 100;
    public float Dodge = 0;
    public float PHYSBLOCK = 0;
    public float ELEMENTBLOCK = 0;

    public ElementValue FireElement = new ElementValue();
    public ElementValue IceElement = new ElementValue();
    public ElementValue PoisonElement = new ElementValue();
    public ElementValue ShockElement = new ElementValue();

    /// <summary>
    /// The trait ids set on the prefab; ObjectMonster applies them when it is initialized.
    /// </summary>
    public List<string> traitsIds = new List<string>();

    public List<string> ReturnTraits()
    {
        return traitsIds;
    }
}
