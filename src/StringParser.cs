/*
 * Returns copies of text in which tokens are replaced, either from parallel id and value lists or
 * from a colour dictionary in GlobalController chosen by HEXCOLORBASE.
 */
using UnityEngine;
using System.Collections.Generic;

    public static class StringParser
    {

	/// <summary>
	/// ids[i] is replaced by vals[i] in list order, so the output of an earlier replacement can be
	/// matched again. For example, "a" with ids ["a","b"] and vals ["b","c"] gives "c".
	/// </summary>
	public static string ReturnStringValueById(string text, List<string> ids, List<string> vals){
			string rString = text;
		for (int i = 0; i < ids.Count; i++) {
			rString = rString.Replace(ids[i],vals[i]);
		}
		
		return rString;
	}
        /// <summary>
        /// A value matching no branch leaves the empty dictionary, so text comes back unchanged.
        /// </summary>
        public static string ReturnStringColored(string text, HEXCOLORBASE hexColor)
        {
            var tempDict = new Dictionary<string, string>();

            if (hexColor == HEXCOLORBASE.dark)
            {
                tempDict = GlobalController.HexColorsDark;
            }else if(hexColor == HEXCOLORBASE.light)
            {
                tempDict = GlobalController.HexColorsLight;
            }
            if (hexColor == HEXCOLORBASE.lightMed)
            {
                tempDict = GlobalController.HexColorsLightDark;
            }
            
            if (hexColor == HEXCOLORBASE.lightMonochrome)
            {
                tempDict = GlobalController.HexColorsLightMomochrome;
            }
           

            string rString =text;

            foreach(var key in tempDict.Keys)
            {
                rString = rString.Replace(key, tempDict[key]);
            }

            return rString;
        }
	/// <summary>
	/// Only dark and light select a dictionary here. Any other value returns text unchanged.
	/// </summary>
	public static string ReturnStringVals(string text, HEXCOLORBASE hexColor){
		var tempDict = new Dictionary<string, string> ();
			
		if (hexColor == HEXCOLORBASE.dark) {
			tempDict = GlobalController.HexColorsDark;
		} else if (hexColor==HEXCOLORBASE.light){
			tempDict = GlobalController.HexColorsLight;
		}
		
		
		string rString = text;
		
		foreach (var key in tempDict.Keys) {
			rString = rString.Replace (key, tempDict [key]);
		}
		
		return rString;
	}
}
