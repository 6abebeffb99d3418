/*
 * On open, turns its parent block into a chasm; on setup, marks that block undiscoverable.
 */
using UnityEngine;

public class BlockChasm : ParentObject {

    public override void OpenAction() {
        base.OpenAction();
        parent.MakeChasm();
    }

    public override void InitialAction(string id = "") {
        base.InitialAction(id);
        parent.isDiscoverable = false;
    }
}
