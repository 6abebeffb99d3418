/*
 * Info panel for the level-up book that slides in from the right. ShowUp fills the name and
 * description, sizes the background to the description height plus 70, and places the panel on a
 * row chosen by floor. It then tweens x from 800 to 320 and fades the first two sprites and texts
 * to full alpha. HideUp reverses this on the stored row, and the book's shadow is lit on show and
 * faded on hide. isShowing is cleared only after a short delay.
 */
using UnityEngine;

public class TrainingInfoBar : MonoBehaviour {

    [SerializeField]
    private tk2dTextMesh[] tMesh_txts;

    [SerializeField]
    private tk2dBaseSprite[] sprs;

    [SerializeField]
    private tk2dSlicedSprite sprBG;

    [SerializeField]
    private Transform _transform;

    private int floor;

    public bool isShowing;

    public void ShowUp(string valName, string valDescr, int floor) {
        MenuLevelUpBook.Instance.LitShadow();
        isShowing = true;
        tMesh_txts[0].text = valName;
        tMesh_txts[1].text = valDescr;

        var currentMesh = tMesh_txts[1].GetEstimatedMeshBoundsForString(valDescr);
        sprBG.dimensions = new Vector2(sprBG.dimensions.x, currentMesh.size.y + 70);
        this.floor = floor;
        // The row's y is -120 - 120 * floor, so floor 0 gives -120 and floor 2 gives -360.
        _transform.localPosition = new Vector3(800, -120 + floor * -120, -10);
        Go.to(_transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(320, -120 + floor * -120, -10)).setEaseType(GoEaseType.ExpoOut));

        // Only the first two entries of sprs and tMesh_txts are animated, so both arrays need at
        // least two.
        for (var i = 0; i < 2; i++) {
            Go.to(sprs[i], 0.5f, new GoTweenConfig().colorProp("color", new Color(sprs[i].color.r, sprs[i].color.g, sprs[i].color.b, 1.0f)).setEaseType(GoEaseType.ExpoOut));
            Go.to(tMesh_txts[i], 0.5f, new GoTweenConfig().colorProp("color", new Color(tMesh_txts[i].color.r, tMesh_txts[i].color.g, tMesh_txts[i].color.b, 1.0f)).setEaseType(GoEaseType.ExpoOut));
        }
    }

    void ShowUpHandler(string valName, string valDescr, int floor, System.Action<TrainingInfoBar> act) {}

    public void HideUp() {
        // Killing running tweens first keeps an unfinished show animation from competing with the
        // hide tweens.
        Go.killAllTweensWithTarget(_transform);
        for (var i = 0; i < 2; i++) {
            Go.killAllTweensWithTarget(sprs[i]);
            Go.killAllTweensWithTarget(tMesh_txts[i]);
        }
        Go.to(_transform, 0.25f, new GoTweenConfig().localPosition(new Vector3(800, -120 + floor * -120, -10)).setEaseType(GoEaseType.QuartOut));
        for (var i = 0; i < 2; i++) {
            // The trailing true makes the colour tween relative, so adding -1 alpha takes a fully
            // opaque element to 0.
            Go.to(sprs[i], 0.25f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1.0f), true).setEaseType(GoEaseType.ExpoOut));
            Go.to(tMesh_txts[i], 0.25f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1.0f), true).setEaseType(GoEaseType.ExpoOut));
        }
        MenuLevelUpBook.Instance.FadeShadow();
        // isShowing stays true for 0.3 s, just past the 0.25 s hide tweens.
        Go.Wait(this, 0.3f, _obj => { isShowing = false; });
    }
}
