/*
 * Recolors a fixed list of text meshes when the tip menu opens, and can take an endAction callback
 * from the INI table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MenuTip : Menu_base {
    [SerializeField]
    public List<tk2dTextMesh> tmesh_list;
    [SerializeField]
    HEXCOLORBASE colorBase;
    protected override void INI(Hashtable h) {
        if (h != null) {
            // Replaces the current endAction with the one passed in; a null table keeps the
            // current one.
            endAction = (System.Action)h["endAction"];
        }
        ParseText(colorBase);
    }

    protected override void ParseText(HEXCOLORBASE hexColor) {
        Dictionary<string, string> outDict = new Dictionary<string, string>();
        if (hexColor == HEXCOLORBASE.dark) outDict = GlobalController.HexColorsDark;
        else if (hexColor == HEXCOLORBASE.light) outDict = GlobalController.HexColorsLight;

        for (int i = 0; i < tmesh_list.Count; i++) {
            string str = tmesh_list[i].text;

            string s = str;

            // Keys come from the light table and are looked up in outDict, so the dark table needs
            // every light key; each key found in the text is replaced by its color value.
            foreach (var _key in GlobalController.HexColorsLight.Keys) {
                s = s.Replace(_key, outDict[_key]);
            }

            tmesh_list[i].text = s;
        }
    }
}
