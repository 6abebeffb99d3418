/*
 * Shows an achievement banner built from one localized entry. The entry is split on '#' into name,
 * description and reward text, and a bracketed reward tag such as [GOLD] picks the icon.
 * AchievementCompleted pops the banner in and starts the fade cycle. It then grants the reward and
 * despawns the banner. INI fills the same fields for a static display and animates only when
 * animateDescription is set. AnimateCycle and AnimateCycleNext call each other on completion, so
 * the description and the reward line keep taking turns on screen until their tweens are killed.
 */
using UnityEngine;
using I2.Loc;
using System;

public class AchievementHandler : MonoBehaviour
{
	[SerializeField]
	bool animateDescription=true;
	[SerializeField]
	tk2dTextMesh tMesh_value,tMesh_name,tMesh_descr;
	[SerializeField]
	tk2dBaseSprite spr_iconReward;

	public void AchievementCompleted(Achievement a)
	{
		SoundManager.PlaySFX("new_achievement");
		transform.localScale=new Vector3(1,0,1);
		// Starts at zero height and scales back to full over 0.3 s with a BackOut overshoot, so
		// the banner pops open.
		Go.to (transform,.3f,new GoTweenConfig().scale(new Vector3(1,1,1),false).setEaseType(GoEaseType.BackOut),true);
		string id=string.Empty;
			id=a.id;
		// The entry must hold at least three '#'-separated parts; index 2 is read below.
		var stParts=ScriptLocalization.Get("Achievements/"+id).Split(new char[]{'#'});
		tMesh_name.text=stParts[0];
		// maxChars is set to the string length so the text mesh shows the whole entry.
		tMesh_name.maxChars=tMesh_name.text.Length;
		tMesh_descr.text=stParts[1];
		tMesh_descr.maxChars=tMesh_descr.text.Length;
		var txtF=stParts[2];
		// Lazy match of the first bracketed token, e.g. "+50 [GOLD]" yields "[GOLD]". That token
		// is replaced by three spaces to leave room for the icon sprite.
		var rx = new System.Text.RegularExpressions.Regex(@"\[.*?\]");
		System.Text.RegularExpressions.Match m = rx.Match(txtF);
		var typeReward=m.Value;
		txtF=stParts[2].Replace(typeReward,"   ");
		tMesh_value.text=txtF;
		tMesh_value.maxChars=tMesh_value.text.Length;
		switch(typeReward)
		{
		case "[GOLD]":
			spr_iconReward.SetSprite("coin_med");
			break;
		case "[REDCRYSTAL]":
			spr_iconReward.SetSprite("item_redCrystal");
			break;
		}
		// Reward icon and value start hidden and the description fully visible, because
		// AnimateCycle fades them by relative amounts from these values.
		spr_iconReward.color=new Color(1,1,1,0);
		tMesh_value.color=new Color(tMesh_value.color.r,tMesh_value.color.g,tMesh_value.color.b,0);
		tMesh_descr.color=new Color(tMesh_descr.color.r,tMesh_descr.color.g,tMesh_descr.color.b,1);
		// Earlier tweens are killed so a previous cycle's relative alpha changes do not add to the
		// new one.
		Go.killAllTweensWithTarget(spr_iconReward);
		Go.killAllTweensWithTarget(tMesh_value);
		Go.killAllTweensWithTarget(tMesh_descr);
		// Timeline: the cycle starts at 0.3 s, the reward action runs at 3.8 s and the bar closes
		// at 4 s.
		Go.Wait(this,.3f,(obj)=>{AnimateCycle();});
		Go.Wait (this, 4f, (obj) => {RemoveBar();});
		Go.Wait(a,3.8f,(obj)=>{a.RewardAction(a);});
	}

	void RemoveBar()
	{
		// After the 0.3 s collapse the transform goes back to the "Menus" pool instead of being
		// destroyed.
		Go.to (transform, .3f, new GoTweenConfig ().scale (new Vector3 (1, 0, 1), false).setEaseType (GoEaseType.BackIn).onComplete((obj)=>{
			PathologicalGames.PoolManager.Pools["Menus"].Despawn(transform);
		}), true);
	}

	public void INI(Achievement a)
	{
		string id=string.Empty;
			id=a.id;
		string[] stParts=ScriptLocalization.Get("Achievements/"+id).Split(new char[]{'#'});
		// Any entry not split into exactly three parts gets placeholder texts.
		if(stParts.Length!=3)
		{
			stParts=new string[]{"UNKNOWN NAME","UNKNOWN DESCRIPTION","UNKNOWN REWARD"};
		}
		tMesh_name.text=stParts[0];
		tMesh_name.maxChars=tMesh_name.text.Length;
		tMesh_descr.text=stParts[1];
		tMesh_descr.maxChars=tMesh_descr.text.Length;
		var txtF=stParts[2];
		var rx = new System.Text.RegularExpressions.Regex(@"\[.*?\]");
		System.Text.RegularExpressions.Match m = rx.Match(txtF);
		var typeReward=m.Value;
		// Without a tag the reward text is left as is and no icon sprite is set.
		if(typeReward.Length>0)
			txtF=stParts[2].Replace(typeReward,"   ");
		tMesh_value.text=txtF;
		tMesh_value.maxChars=tMesh_value.text.Length;
		switch(typeReward)
		{
		case "[GOLD]":
			spr_iconReward.SetSprite("coin_med");
			break;
		case "[REDCRYSTAL]":
			spr_iconReward.SetSprite("item_redCrystal");
			break;
		}
		spr_iconReward.color=new Color(1,1,1,0);
		tMesh_value.color=new Color(tMesh_value.color.r,tMesh_value.color.g,tMesh_value.color.b,0);
		tMesh_descr.color=new Color(tMesh_descr.color.r,tMesh_descr.color.g,tMesh_descr.color.b,1);
		if(animateDescription)
		{
			Go.killAllTweensWithTarget(spr_iconReward);
			Go.killAllTweensWithTarget(tMesh_value);
			Go.killAllTweensWithTarget(tMesh_descr);
			AnimateCycle();
		}
	}

	/// <summary>
	/// After 2 s the description fades out, and 0.1 s later the icon and value fade in. On
	/// completion AnimateCycleNext reverses this.
	/// </summary>
	void AnimateCycle()
	{
		Go.to(tMesh_descr,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.SineOut).setDelay(2),true);
		Go.to(spr_iconReward,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1),true).setEaseType(GoEaseType.SineOut).setDelay(2.1f),true);
		Go.to(tMesh_value,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1),true).setEaseType(GoEaseType.SineOut).setDelay(2.1f).onComplete((obj)=>{AnimateCycleNext();}),true);
	}

	/// <summary>
	/// Mirrors AnimateCycle, and its completion calls AnimateCycle again, so the alternation
	/// repeats without end.
	/// </summary>
	void AnimateCycleNext()
	{
		Go.to(spr_iconReward,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.SineOut).setDelay(2),true);
		Go.to(tMesh_value,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.SineOut).setDelay(2),true);
		Go.to(tMesh_descr,.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1),true).setEaseType(GoEaseType.SineOut).setDelay(2.1f).onComplete((obj)=>{AnimateCycle();}),true);
	}
}
