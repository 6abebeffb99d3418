/*
 * Defines an item that cannot drop, is shown with the showArtifact item type, and is kept out of
 * the item pool.
 */
using UnityEngine;

public class Artifact : ItemData
{
    public Artifact()
    {
        id = "Artifact";
        ChanceToDrop = 0f;
        dungeonItemType = DUNGEONITEMTYPE.showArtifact;

        Load();

        GlobalAction = ArtifactEvent;

        dontAllowInPool = true;
    }

    private void ArtifactEvent()
    {
        
    }



    public void ArtifactINI(string id)
    {
        
    }
}
