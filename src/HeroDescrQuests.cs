/*
 * Fills the quest panel of the hero description. It shows the active achievements in slots, a rank
 * and "finished / total" count built from all achievements, and a progress bar and percentage for
 * the current world only. It then pops the panel onto the screen. A world label and a progress
 * label take turns fading in and out in an endless tween loop, which ShowUp restarts each time it
 * runs. Hide shrinks the panel and slides it away.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class HeroDescrQuests : MonoBehaviour
{
    [SerializeField]
    Transform selfTransform;
	[SerializeField]
	tk2dTextMesh tMesh_rank;
	[SerializeField]
	tk2dTextMesh tMesh_WorldLeib;
	[SerializeField]
	tk2dTextMesh tMesh_WorldLeibProgress;
	[SerializeField]
	tk2dTextMesh tMesh_rankVal;
	[SerializeField]
	tk2dSlicedSprite spr_progress;


	/// <summary>
	/// One slot per active achievement. It must hold at least as many entries as
	/// AchievementManager's active list, because RenderQuests indexes it by that list's count.
	/// </summary>
	[SerializeField]
	List<AchievementHandler> activeSlots = new List<AchievementHandler>();



	public void ShowUp()
	{

		RenderQuests();
		// These world-specific counts include only achievements whose requirements pass for the
		// current world type; they drive the progress bar and the percent label.
		int total = DataController.CurrentData.gameStatistics.data.GetAchievementList().FindAll(a=>a.CheckAchievementRequirements(GameController.Instance.dungeonLevel.worldType)==true).Count;
		int finished = DataController.CurrentData.gameStatistics.data.GetAchievementList().FindAll(a=>(a.CheckAchievementRequirements(GameController.Instance.dungeonLevel.worldType)==true && a.isFinished==true)).Count;
		
		// These counts cover every achievement regardless of world; they drive the rank and the
		// "finished / total" text.
		int total_ = DataController.CurrentData.gameStatistics.data.GetAchievementList().Count;
		int finished_ = DataController.CurrentData.gameStatistics.data.GetAchievementList().FindAll(a=>a.isFinished==true).Count;

		// The rank index is the finished share times the rank count, rounded, minus one, then
		// clamped to the valid range. For example, 5 of 20 with 8 ranks gives 0.25*8=2, so index
		// 1; none finished gives -1, clamped to 0; all finished gives 7.
		tMesh_rank.text = DataController.CurrentData.gameStatistics.data.GetRankData(Mathf.Clamp(Mathf.RoundToInt(Convert.ToSingle(finished_)/Convert.ToSingle(total_) * DataController.CurrentData.gameStatistics.data.RanksData.Count)-1,0,DataController.CurrentData.gameStatistics.data.RanksData.Count-1));
		// Sizes maxChars to the rank name so the whole string is drawn.
		tMesh_rank.maxChars = tMesh_rank.text.Length; 

		
		tMesh_rankVal.text = finished_+" / "+total_;

		float percent = Convert.ToSingle(finished)/Convert.ToSingle(total);
		// Bar width goes up to 198 and never below 4: half done gives 99, nothing done gives 4.
		float progressValue = Mathf.Clamp(percent*198f,4f,198f);
		spr_progress.dimensions = new Vector2(progressValue,30f);
		spr_progress.Build();
		// Reuses progressValue as a whole percentage for the label, so 0.5 becomes 50 and shows as
		// "50%".
		progressValue = Mathf.RoundToInt(percent*100); 
		
		// Starts the cycle with the world name fully visible and the progress label at zero alpha;
		// the progress label copies the world label's RGB. The relative fades in AnimateCycle
		// depend on these exact 1 and 0 starting alphas.
		tMesh_WorldLeib.color = new Color(tMesh_WorldLeib.color.r,tMesh_WorldLeib.color.g,tMesh_WorldLeib.color.b,1f);
		tMesh_WorldLeibProgress.color = new Color(tMesh_WorldLeib.color.r,tMesh_WorldLeib.color.g,tMesh_WorldLeib.color.b,0f);
		tMesh_WorldLeib.text = I2.Loc.ScriptLocalization.Get("acts/" + GameController.Instance.dungeonLevel.worldType+"_short");
		tMesh_WorldLeibProgress.text = I2.Loc.ScriptLocalization.Get("words/words_actProgress") +": "+progressValue+"%";
		// Running tweens are killed before a new cycle starts, so repeated ShowUp calls don't
		// stack extra loops on the labels.
		Go.killAllTweensWithTarget(tMesh_WorldLeib);
		Go.killAllTweensWithTarget(tMesh_WorldLeibProgress);
		AnimateCycle();


		// The panel grows from zero scale after 0.1 s while sliding to its on-screen spot.
		selfTransform.localScale = new Vector3(0f,0f,0f);
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().scale(1f).setEaseType(GoEaseType.SpringOut).setDelay(0.1f));
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(-172f,140f,0f)).setEaseType(GoEaseType.BackOut));
	}



	/// <summary>
	/// Hides every slot, then shows and fills one slot per active achievement in list order. A null
	/// or empty list leaves all slots hidden.
	/// </summary>
	void RenderQuests()
	{

		for(int i=0;i<this.activeSlots.Count;i++)
		{
			this.activeSlots[i].gameObject.SetActive(false);
		}
		
		if(AchievementManager.Instance.ActiveAchievements != null)
		{
			if(AchievementManager.Instance.ActiveAchievements.Count > 0)
			{
				for(int i=0;i<AchievementManager.Instance.ActiveAchievements.Count;i++)
				{
					this.activeSlots[i].gameObject.SetActive(true);
					this.activeSlots[i].INI(AchievementManager.Instance.ActiveAchievements[i]);
				}
			}
		}

	}


	public void Hide()
	{
		Go.killAllTweensWithTarget(tMesh_WorldLeib);
		// Shrinks the panel and, after 0.1 s, slides it off to the left.
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BounceIn));
		Go.to(this.selfTransform,0.2f,new GoTweenConfig().localPosition(new Vector3(-480f,140f,0f)).setEaseType(GoEaseType.BackOut).setDelay(0.1f));
	}


	/// <summary>
	/// After 2 s the world label's alpha drops by 1, and 0.1 s later the progress label's rises by
	/// 1. When that completes, AnimateCycleNext does the reverse and calls back here, so the labels
	/// swap about every 2.3 s.
	/// </summary>
	void AnimateCycle()
	{
		Go.to(tMesh_WorldLeib,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1f),true).setEaseType(GoEaseType.Linear).setDelay(2f));
		Go.to(tMesh_WorldLeibProgress,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1f),true).setEaseType(GoEaseType.Linear).setDelay(2.1f).onComplete(obj=>{AnimateCycleNext();}));
	}

	void AnimateCycleNext()
	{
		Go.to(tMesh_WorldLeibProgress,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1f),true).setEaseType(GoEaseType.Linear).setDelay(2f));
		Go.to(tMesh_WorldLeib,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,1f),true).setEaseType(GoEaseType.Linear).setDelay(2.1f).onComplete(obj=>{AnimateCycle();}));
	}




}
