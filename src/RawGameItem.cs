/*
 * Abstract base for unique collectible items. It holds each item's name, found flag, sprite and
 * colours, a static registry keyed by string, and a localized description built from the item
 * name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;

public abstract class RawGameItem : IDescribable {
    public string itemName;
    public bool itemFound;
    public string spriteID = string.Empty;
    [JsonIgnore]
    public Color[] colors;

    public static Dictionary<string, RawGameItem> allItems = new Dictionary<string, RawGameItem>();

    public abstract void GetItem(Transform objRaw, System.Action Complete = null);
    public abstract string[] ReturnDescription(HEXCOLORBASE hexColor);

    public string ReturnType() {
        return GetType().Name;
    }

    static public RawGameItem ReturnItem(string id) {
        // The Dictionary indexer throws KeyNotFoundException when id is not registered, rather
        // than returning null.
        return allItems[id];
    }

    public string[] iGetDescription(HEXCOLORBASE hexColor) {
        // The localized text must contain a '#', because the second segment is coloured; text
        // without one fails at index 1.
        string[] _stDesc = ScriptLocalization.Get("items/" + itemName).Split('#');
        _stDesc[1] = _stDesc[1].ReturnStringColored(hexColor);
        return _stDesc;
    }
    public virtual string[] GetDescription() {
        return null;
    }

    public virtual string[] GetStandartDescription(HEXCOLORBASE hexBase, Dictionary<string, float> vals) {
        return null;
    }
}
