/*
 * Shows a pooled floating number or a dodge label, tweens it upward, fades it out, then despawns
 * itself into the DungeonMisc_pool pool.
 */
using UnityEngine;
using PathologicalGames;

public class ValueDamage : MonoBehaviour {
    [SerializeField]
    private tk2dTextMesh tMesh;
	
    public void SetValue(float val, Color col, bool isDodged = false) {  
        // Pooled instances are reused, so the text is reset here because the previous rise left it
        // at (0, 100, 0).
        tMesh.transform.localPosition = new Vector3(0, 0, 0);
        if (!isDodged) {
		    // Convert.ToInt32 rounds halves to the even integer, e.g. 2.5 shows 2.
		    tMesh.text = System.Convert.ToInt32(val).ToString();
            tMesh.scale = new Vector3(0.75f, 0.9f, 1);
        }
        else {
            tMesh.text = "DODGED";
            tMesh.scale = new Vector3(0.50f, 0.6f, 1);
        }

        tMesh.color = col;
        MakeAction();
    }

    private void MakeAction() {
        
        var sq = new GoTweenChain();

        var move = new GoTween(tMesh.transform, .25f, new GoTweenConfig().localPosition(new Vector3(0, 100, 0)).setEaseType(GoEaseType.QuadOut));
        // The chain plays this after the move, so the fade starts 0.25s plus a 0.6s delay after
        // spawning.
        var fade = new GoTween(tMesh, .3f, new GoTweenConfig().colorProp("color", new Color(tMesh.color.r, tMesh.color.g, tMesh.color.b, 0), false).setDelay(.6f).setEaseType(GoEaseType.QuadIn));

        sq.append(move);
        sq.append(fade);
        sq.setOnCompleteHandler(Complete);
        sq.play();
    }
    private void Complete(AbstractGoTween g) {
        g.destroy();
        
        PoolManager.Pools["DungeonMisc_pool"].Despawn(this.transform);
        
    }
}
