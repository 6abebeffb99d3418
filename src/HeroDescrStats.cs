/*
 * Lays out the hero's stat strips and animates the stats panel in and out. ShowUp gives every
 * strip its row index and stripe flag before initialising any of them, then pops the panel in.
 * Hide shrinks it and slides it off to the right.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroDescrStats : MonoBehaviour
{
    [SerializeField]
    Transform selfTransform;


	[SerializeField]
	List<HeroStatStrip> StatStrips = new List<HeroStatStrip>();


	public void ShowUp()
	{
		for(int i=0;i<this.StatStrips.Count;i++)
		{
			// Even rows (0, 2, 4…) get the background stripe.
			if(i%2==0)
			{
				this.StatStrips[i].odd = 1;
			}
			else
			{
				this.StatStrips[i].odd = 0;
			}
			this.StatStrips[i].id = i;
		}

		for(int i=0;i<this.StatStrips.Count;i++)
		{
			this.StatStrips[i].INI();
		}
		

		selfTransform.localScale = new Vector3(0f,0f,0f);
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().scale(1f).setEaseType(GoEaseType.SpringOut).setDelay(0.1f));
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().localPosition(new Vector3(170f,140f,0f)).setEaseType(GoEaseType.BackOut));
	}


	public void Hide()
	{
		Go.to(this.selfTransform,0.3f,new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BounceIn));
		Go.to(this.selfTransform,0.2f,new GoTweenConfig().localPosition(new Vector3(480f,140f,0f)).setEaseType(GoEaseType.BackOut).setDelay(0.1f));
	}


}
