using System.Collections.Generic;

/// <summary>
/// Data behind an ObjectCore: its named vitals and the statuses it carries at the moment.
/// </summary>
[System.Serializable]
public class ObjectData
{
    public PhysParameteresData VitalParameteres = new PhysParameteresData();

    public List<MODIFIERTYPE> EffectStatusList = new List<MODIFIERTYPE>();
}
