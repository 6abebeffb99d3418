/*
 * Keeps a static registry of dungeon event definitions. Each definition pairs an event name with a
 * sprite and colours, so event icons can look one up by name and show its localized, coloured
 * description.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using I2.Loc;

public class DungeonEventData : IDescribable {

    public string EventName;
    public Color[] colors;
    static public List<DungeonEventData> DataList = new List<DungeonEventData>();
    public string spriteID = string.Empty;

    public DungeonEventData(string EventName, string spriteID, Color[] colors) {
        this.EventName = EventName;
        this.spriteID = spriteID;
        this.colors = colors;
        DataList.Add(this);
    }

    /// <summary>
    /// Returns the first entry whose EventName equals id, so with duplicate names the earliest
    /// registered wins; returns null when none match.
    /// </summary>
    static public DungeonEventData ReturnItem(string id) {
        return DataList.Find(obj => obj.EventName == id);
    }

    public string[] iGetDescription(HEXCOLORBASE hexColor) {
        string[] _stDesc = ScriptLocalization.Get("DungeonEvents/" + EventName).Split('#');
        _stDesc[1] = _stDesc[1].ReturnStringColored(hexColor);
        return _stDesc;
    }
    public string[] GetDescription() {
        return null;
    }

    public string[] GetStandartDescription(HEXCOLORBASE hexColor, Dictionary<string, float> vals) {
        return null;
    }
}
