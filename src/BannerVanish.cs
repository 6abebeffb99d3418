/*
 * Slides a banner off and back on in answer to three Messenger events whose names are set in the
 * inspector. vanishWithMove fades every listed sprite and text mesh to transparent over 0.2 s
 * while moving the banner 265 units up over 0.4 s. moveBack waits 0.2 s, fades them back to opaque
 * and moves the banner 265 units down. The listeners exist only while the component is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BannerVanish : MonoBehaviour
{
  [SerializeField]
  private string idEvent;
  [SerializeField]
  private string idEventMove;
  [SerializeField]
  private string idEventMoveBack;
  [SerializeField]
  private List<tk2dSprite> sprList = new List<tk2dSprite>();
  [SerializeField]
  private List<tk2dTextMesh> tMeshList = new List<tk2dTextMesh>();

  private void OnEnable()
  {
    // Event names are read from the serialized fields at enable time, and OnDisable reads them
    // again; changing them while enabled leaves the old names subscribed.
    Messenger.AddListener(this.idEvent, new Callback(this.vanish));
    Messenger.AddListener(this.idEventMove, new Callback(this.vanishWithMove));
    Messenger.AddListener(this.idEventMoveBack, new Callback(this.moveBack));
  }

  private void OnDisable()
  {
    Messenger.RemoveListener(this.idEvent, new Callback(this.vanish));
    Messenger.RemoveListener(this.idEventMove, new Callback(this.vanishWithMove));
    Messenger.RemoveListener(this.idEventMoveBack, new Callback(this.moveBack));
  }

  private void vanish()
  {
  }

  private void vanishWithMove()
  {
    // One config is shared by every fade tween; colorProp is absolute here, so alpha goes to 0
    // whatever it was before.
    GoTweenConfig fadeConfig = new GoTweenConfig().setEaseType(GoEaseType.QuadIn).colorProp("color", new Color(1f, 1f, 1f, 0.0f), false);
    foreach (tk2dSprite sprite in this.sprList)
    {
        GoTween goTween = new GoTween(sprite, 0.2f, fadeConfig, null);
      Go.addTween(goTween);
    }
    using (List<tk2dTextMesh>.Enumerator enumerator = this.tMeshList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        GoTween goTween = new GoTween(enumerator.Current, 0.2f, fadeConfig, null);
        Go.addTween(goTween);
      }
    }
    // Relative position tween: +265 on y from wherever the banner is, so two calls in a row move
    // it 530 up.
    GoTweenConfig moveConfig = new GoTweenConfig().setEaseType(GoEaseType.QuadIn).vector3Prop("position", new Vector3(0.0f, 265f, 0.0f), true);
    GoTween moveTween = new GoTween(this.transform, 0.4f, moveConfig, null);
    Go.addTween(moveTween);
  }

  private void moveBack()
  {
    // The 0.2 s delay makes the 0.2 s fade end together with the 0.4 s move.
    GoTweenConfig fadeConfig = new GoTweenConfig().setEaseType(GoEaseType.QuadIn).setDelay(0.2f).colorProp("color", new Color(1f, 1f, 1f, 1f), false);
    foreach (tk2dSprite sprite in this.sprList)
    {
        GoTween goTween = new GoTween(sprite, 0.2f, fadeConfig, null);
      Go.addTween(goTween);
    }
    using (List<tk2dTextMesh>.Enumerator enumerator = this.tMeshList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        GoTween goTween = new GoTween(enumerator.Current, 0.2f, fadeConfig, null);
        Go.addTween(goTween);
      }
    }
    // Undoes the +265 offset from vanishWithMove, as long as the two calls alternate.
    GoTweenConfig moveConfig = new GoTweenConfig().setEaseType(GoEaseType.QuadIn).vector3Prop("position", new Vector3(0.0f, -265f, 0.0f), true);
    GoTween moveTween = new GoTween(this.transform, 0.4f, moveConfig, null);
    Go.addTween(moveTween);
  }
}
