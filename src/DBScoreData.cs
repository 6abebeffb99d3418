/*
 * Builds a score row's display name. It marks the local player's row when the seed and name match,
 * and tints even rows.
 */
using UnityEngine;

public class DBScoreData
{
    public string name;
    public int rowID;
    public int randomIDSeed;

    public DBScoreData(string name, int rowID, int randomIDSeed)
    {
        this.rowID = rowID;
        this.randomIDSeed = randomIDSeed;
        if(randomIDSeed == GlobalData.Instance.RandomIDSeed && GlobalData.Instance.nameID == name)
        {
            name += "  (you)";
        }
        string tmpName = name;
        // Even rows, for example rowID 4, are wrapped in a grey color tag followed by a white one.
        if (rowID % 2 == 0)
        {
            name = "<#c2c2c2FF>" +tmpName + "<#FFFFFFFF>";
                
        }
        this.name = name;
        

    }
}
