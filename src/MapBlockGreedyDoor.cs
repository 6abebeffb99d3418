/*
 * A map door tile reacts to a left click. It stores itself as selectedDungeon and its _id as
 * MapBlockTowerIDSelected on GlobalController. Then it opens "greedyDoorMenu" with greedyDoorID
 * under the key "dID".
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MapBlockGreedyDoor : MapBlock
{
    public int greedyDoorID;
    protected override void Awake()
    {
        base.Awake();
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0)) // if left button pressed...
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                GameObject obj = hit.collider.gameObject;

                if (obj == gameObject)
                {
                    Click();
                }
            }
        }
    }

    void Click()
    {
        GreedyDoorClickedAction();
    }

    void GreedyDoorClickedAction()
    {
        // These are set before AddMenu, so they are already in place when the menu is added.
        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = _id;

        Hashtable param = new Hashtable();
        param.Add("dID", greedyDoorID);

        AdvanceSingleton<GlobalController>.Instance.AddMenu("greedyDoorMenu", param, true, "Menus");
    }

}
