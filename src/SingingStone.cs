/*
 * Stone in the singing-stones minigame that reports its colour to MiniGameSingingStones and then
 * plays its own animation and sound. ClickAction invokes SingingStoneClickEvent, and InitialAction
 * has to run first to attach ClickStone to it.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class SingingStone : ParentObject {
	/// <summary>
	/// Order matters: ClickStone sends the cast value, so blue 0, green 1, red 2, yellow 3.
	/// SingStone uses the member name as the Animator trigger.
	/// </summary>
	public enum STONECOLOR{
		blue,
		green,
		red,
		yellow
	}
	public STONECOLOR stoneColor;
	[SerializeField]
	private List<SpriteRenderer> sprites = new List<SpriteRenderer>();
	[SerializeField]
	private Animator _animation;
	[SerializeField]
	public string sfx;
	
	public ObjectCallBack SingingStoneClickEvent = delegate() {
	};
	
	public void ChangeLayerOrder(int layerNum)
	{
	 	for (int i = 0; i < sprites.Count; i++)
		{
			sprites[i].renderer.sortingOrder = layerNum;
		}
	}
	
	public override void InitialAction (string id = "")
	{
		// Each call adds one more subscription, so ClickStone runs once per earlier InitialAction
		// call.
		SingingStoneClickEvent += this.ClickStone;
	}
	
		public override void ClickAction ()
	{
		SingingStoneClickEvent();
	}
	
    public void ClickStone()
    {
        if (MiniGameSingingStones.Instance == null)
            return;
        // A destroyed Unity object compares equal to null, so this stops the handler running on a
        // removed stone.
        if (this == null)
            return;
        if (MiniGameSingingStones.Instance.allowToClick)
        {
            // The click is reported before the stone sings, and only while the minigame allows
            // clicks.
            MiniGameSingingStones.Instance.StoneClicked((int)stoneColor);
            SingStone();
            
        }
    }

	public void SingStone()
	{
		if (this == null)
			return;
        _animation.SetTrigger(stoneColor.ToString());
		SoundManager.PlaySFX(sfx);
	}
	
	

}
