/*
 * Animates one hero stat bar that slides in from off-screen on the left or right, as chosen by
 * fromRight. IniBar sets the text and parks the bar at x = ±425, fully transparent. ShowBar slides
 * it to ±195 and fades it in, and HideBar reverses both; y and z are kept throughout. IniBar must
 * run before ShowBar, because the backing and icon fade in by a relative +1 alpha from the zero it
 * sets.
 */
using UnityEngine;


public class HeroStatBar : MonoBehaviour
{
	[SerializeField]
	tk2dTextMesh text_val;
	[SerializeField]
	tk2dBaseSprite spr_icon;
	[SerializeField]
	tk2dBaseSprite spr_back;
    [SerializeField]
    Transform selfTransform;
	[SerializeField]
	bool fromRight;


	/// <summary>
	/// extraSymbol is empty by default and is appended straight after the value.
	/// </summary>
	public void IniBar(string val,string extraSymbol="")
	{
		this.text_val.text = val+extraSymbol;

		if(fromRight==false)
		{
			selfTransform.localPosition = new Vector3(-425f,selfTransform.localPosition.y,selfTransform.localPosition.z);
		}
		else
		{
			selfTransform.localPosition = new Vector3(425f,selfTransform.localPosition.y,selfTransform.localPosition.z);
		}

		text_val.color = new Color(1,1,1,0f);
		spr_back.color = new Color(1,1,1,0f);
		spr_icon.color = new Color(1,1,1,0f);
	}


	public void ShowBar()
	{
		if(fromRight==false)
		{
			Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(-195f,selfTransform.localPosition.y,selfTransform.localPosition.z)).setEaseType(GoEaseType.Linear));
		}
		else
		{
			Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(195f,selfTransform.localPosition.y,selfTransform.localPosition.z)).setEaseType(GoEaseType.Linear));
		}

		// The text fades to an absolute alpha of 1, while the backing and icon add 1 to their
		// current alpha.
		text_val.color = new Color(1,1,1,0f);
		Go.to(text_val,0.3f,new GoTweenConfig().colorProp("color",new Color(1f,1f,1f,1)).setEaseType(GoEaseType.Linear));
		Go.to(spr_back,0.3f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1),true).setEaseType(GoEaseType.Linear));
		Go.to(spr_icon,0.3f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1),true).setEaseType(GoEaseType.Linear));
	}

	public void HideBar()
	{
		if(fromRight==false)
		{
			Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(-425f,selfTransform.localPosition.y,selfTransform.localPosition.z)).setEaseType(GoEaseType.Linear));
		}
		else
		{
			Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(425f,selfTransform.localPosition.y,selfTransform.localPosition.z)).setEaseType(GoEaseType.Linear));
		}

		// A relative -1 alpha takes fully shown parts back to transparent.
		Go.to(text_val,0.3f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1f),true).setEaseType(GoEaseType.Linear));
		Go.to(spr_back,0.3f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.Linear));
		Go.to(spr_icon,0.3f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.Linear));
	}


}
