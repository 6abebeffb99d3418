/*
 * Defines a world act record with its type and text ids. Each constructed instance adds itself to
 * the shared static WorldActInfos list.
 */
using System.Collections.Generic;

namespace DungelotDataClassLibrary
{
    public class WorldActInfo
    {
        public WORLDTYPE worldType;
        public string ActID;
        public string ActNameID;
        public string ActDescriptionID;

        public WorldActInfo(WORLDTYPE _type, string ActID, string ActName, string ActDescription)
        {
            // The enum field starts at its default, so OR-ing assigns exactly the flags passed in
            // _type.
            worldType |= _type;

            this.ActID = ActID;
            this.ActNameID = ActName;
            this.ActDescriptionID = ActDescription;

            WorldActInfos.Add(this);
        }

        public static List<WorldActInfo> WorldActInfos = new List<WorldActInfo>();
    }
}
