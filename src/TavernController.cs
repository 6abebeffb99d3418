/*
 * Runs the tavern game mode as a lazily created singleton. INI switches the mode to tavern. It
 * then either shows the spoils-selling menu, when some item button holds an item marked for sale,
 * or runs publicINI after one second. It also hooks KillTavern to the door at field block [2,2]
 * and closes that door. publicINI spawns the hideout chest once, guarded by HideOutReward, saves
 * progress and opens the door after 1.5 s. Passing through the door waits one second, resets the
 * flag, returns to dungeon mode and destroys the controller.
 */
using UnityEngine;

public class TavernController : MonoBehaviour {
    private static TavernController _instance;

    public static TavernController Instance {
        get {
            // Reading Instance when none exists creates a new GameObject carrying this component,
            // so the getter never returns null.
            if (_instance == null)
                _instance = new GameObject().AddComponent<TavernController>();
            return _instance;
        }
    }

    private void Awake() {}

    public void INI() {
        GameController.Instance.gameMode = GAMEMODE.tavern;
        if (CheckSPoils() == false) {
            Go.Wait(this.gameObject, 1, _obj => { publicINI(); });
        } else {
            ShowSpoilsMenu();
        }
        var door = Block.fieldBlocks[2, 2];
        // KillTavern is subscribed to the door's event here, so leaving through that door is what
        // ends the tavern.
        door.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillTavern;
        door.childObject.GetComponent<BlockStart>().SetDoorToClose();
    }

    private void ShowSpoilsMenu() {
        var ob = Instantiate(Resources.Load("SpoilsSell"), new Vector3(0, 0, -50), Quaternion.identity) as GameObject;
        ob.GetComponent<SpoilsSellHandler>().INI(this);
    }

    private bool CheckSPoils() {
        var item =
            ControllerItemsMenu.Instance.list_btnItems.Find((ButtonGameItem _i) => {
                return (_i.item != null) && (_i.item.isForSell == true);
            });
        if (item == null) return false;
        return true;
    }

    public void publicINI() {
        // HideOutReward keeps the chest to one spawn until KillTavernEnd resets the flag; progress
        // is saved only after the flag has been set.
        if (!GameController.Instance.HideOutReward) {
            var block = Block.fieldBlocks[3, 3];
            // The chest is placed 70 units above block [3,3]. It is registered as the block's
            // child object, parented to the block and added as a temp object.
            var hideoutChest = Instantiate(Resources.Load("chestBlueTavern"), block.transform.position + new Vector3(0, 70, 0), Quaternion.identity) as GameObject;
            block.childObject = hideoutChest.GetComponent<ParentObject>();
            block.childObject.InitialAction(string.Empty);
            hideoutChest.transform.parent = block.transform;
            block.AddTempObject(hideoutChest);
            GameController.Instance.HideOutReward = true;

            AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgress();
        }
        Go.Wait(this, 1.5f, _obj => { OpenDoors(); });
    }

    private void OpenDoors() {
        var door = Block.fieldBlocks[2, 2];
        door.childObject.GetComponent<BlockStart>().MakeDoorOpen();
    }

    private void KillTavern() {
        Go.Wait(this, 1f, _obj => { KillTavernEnd(); });
    }

    private void KillTavernEnd() {
        GameController.Instance.HideOutReward = false;
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        // Clearing _instance before Destroy makes the next Instance access build a fresh
        // controller.
        _instance = null;
        Destroy(this.gameObject);
    }

    private void ApplicationOnQuit() {
        _instance = null;
    }

}
