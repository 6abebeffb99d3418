/*
 * Selectable stat bar that shows a value, with at most one bar selected at a time through the
 * shared static selected field. On each left-click, every enabled bar looks for colliders on the
 * configured layers within 50 units of the cursor, takes the one whose transform is nearest and
 * calls Click on its BarScript. Click deselects the previous bar and pops in the selector of the
 * new one.
 */
using UnityEngine;
using System;

public class BarScript : MonoBehaviour
{
  [SerializeField]
  private LayerMask mask;
  [SerializeField]
  private string loc_id;
  [SerializeField]
  private I2.Loc.Localize loc;
  [SerializeField]
  private tk2dTextMesh tMesh_val;
  [SerializeField]
  private GameObject obj_selecter;
  /// <summary>
  /// Shared by all bars, and cleared whenever any bar is disabled.
  /// </summary>
  public static BarScript selected;

  private void Awake()
  {
    if (this.obj_selecter != null)
      this.obj_selecter.SetActive(false);
  }

  public void SetValue(float val, string extra)
  {
    // Value and suffix are joined as they are, e.g. 12.5 with "%" gives "12.5%".
    this.tMesh_val.text = val.ToString() + extra;
  }

  private void Update()
  {
    if (!Input.GetMouseButtonDown(0))
      return;
    Vector2 point = (Vector2) Camera.main.ScreenToWorldPoint(Input.mousePosition);
    // Every enabled BarScript runs this same query, so one click reaches Click on the nearest bar
    // once per enabled instance.
    Collider2D nearest = this.ReturnNearest(Physics2D.OverlapCircleAll(point, 50f, (int) this.mask), (Vector3) point);
    if (!(nearest != null))
      return;
      nearest.GetComponent<BarScript>().Click();
  }

  private Collider2D ReturnNearest(Collider2D[] hits, Vector3 mPos)
  {
    Collider2D collider2D = null;
    // Compares squared distances, so no square roots are needed; an empty hit array returns null,
    // and ties keep the first hit.
    float nearestSqrDistance = float.PositiveInfinity;
    foreach (Collider2D hit in hits)
    {
      Vector3 vector3 = hit.transform.position - mPos;
      float sqrMagnitude = vector3.sqrMagnitude;
      if (sqrMagnitude < nearestSqrDistance)
      {
        collider2D = hit;
        nearestSqrDistance = sqrMagnitude;
      }
    }
    return collider2D;
  }

  public void Click()
  {
    if (BarScript.selected == null)
    {
      BarScript.selected = this;
      BarScript.selected.ActivateSelection();
    }
    else
    {
        // Also runs when the clicked bar is already selected, which turns its selector off and on
        // again and restarts the pop.
        BarScript.selected.DeactivateSelection();
      BarScript.selected = this;
      BarScript.selected.ActivateSelection();
    }
  }

  private void OnDisable()
  {
    BarScript.selected = null;
  }

  public void DeactivateSelection()
  {
    if (!(this.obj_selecter != null))
      return;
    this.obj_selecter.SetActive(false);
  }

  public void ActivateSelection()
  {
    if (!(this.obj_selecter != null))
      return;
    this.obj_selecter.SetActive(true);
    // The selector starts at 1.2 scale and shrinks to 1 over 0.2 s, giving a short pop.
    this.obj_selecter.GetComponent<tk2dBaseSprite>().scale = new Vector3(1.2f, 1.2f, 1.2f);
    GoTweenConfig goTweenConfig = new GoTweenConfig().setEaseType(GoEaseType.SineOut).vector3Prop("scale", new Vector3(1f, 1f, 1f), false);
    GoTween goTween = new GoTween(this.obj_selecter.GetComponent<tk2dBaseSprite>(), 0.2f, goTweenConfig, null);
    Go.addTween((AbstractGoTween) goTween);
  }
}
