/*
 * Base for floor minigames. INITIALIZE is the override point. The helpers spawn prefabs from
 * Resources: a FloorNotify banner for a localization id, and a DialogBlob speech bubble over a
 * given object, with #HERONAME replaced by the current hero's localized name.
 */
using UnityEngine;
using I2.Loc;

public class MiniGameBase : MonoBehaviour
{

    public virtual void INITIALIZE(CustomFloorSpec floorSpec)
    {

    }

    protected void ShowLeib(string id, float time = 1.5f, System.Action NotifyEndEvent = null)
    {
        GameObject obj = Instantiate(Resources.Load("FloorNotify"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        obj.GetComponent<FloorNotify>().Show(id, time, NotifyEndEvent);
    }

    public virtual void SetQuote(string id, GameObject obj)
    {
        string s1 = ScriptLocalization.Get(id);
        string s2 = s1.Replace("#HERONAME", I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID));

        GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Vector2[] path = new Vector2[] { new Vector2(350, 140) };

        // The bubble is placed 20 left of and 150 above the object.
        blob.GetComponent<BlobController>().INI(new string[] { s2 }, path, obj.transform.position - new Vector3(20, -150, 0), BLOBPOINTER.down, 0);

        blob.GetComponent<BlobController>().EndByTime(2.75f);
    }
}
