/*
 * Menu where the hero donates gold to the alchemist floor in fixed amounts of 50 or 100. Each
 * investment takes the fee from the hero's gold if there is enough, adds it to the floor's coin
 * count and redraws the progress bar. It then checks for the reward: this saves the floor data,
 * and when the count equals the goal it marks the floor helped, adds the AlchemistHelp buff and
 * component, and exits with the minigame's coin reaction. INI must run first so that floor_spec is
 * set.
 */
using UnityEngine;
using System.Collections;

public class MenuAlchemist : Menu_base
{
    [SerializeField]
    tk2dTextMesh tmesh_coinsAmount;

	[SerializeField]
	tk2dSlicedSprite progressBar;

	const int smallFee = 50;
	const int bigFee = 100;

	AlchemistFloor floor_spec;

	bool showedDialog = false;

	string[] no_sounds = new string[]{"Alchemist/alchemist_deny_01", "Alchemist/alchemist_deny_02", "Alchemist/alchemist_deny_03"};
    
	protected override void INI (Hashtable h)
	{
		// The floor spec is matched by exact runtime type; if no spec matches, floor_spec is null.
		floor_spec = CustomFloorSpec.allFloorSpecs.Find((f)=>f.GetType() == typeof(AlchemistFloor)) as AlchemistFloor;

		RenderBar (false);
	}

	bool CheckAndPay(int amount)
	{
		// Paying fails without any change when gold is below the fee; an exact amount is accepted
		// and leaves 0.
		if (ObjectHero.Instance.Gold_VALUE < amount) 
		{
			return false;
		} 
		else 
		{
			ObjectHero.Instance.Gold_VALUE -= amount;
			return true;
		}
	}

	void InvestSmall()
	{
		if (CheckAndPay (smallFee))
		{
			floor_spec.current_coins += smallFee;

			RenderBar ();

			// Only the first successful donation in this menu instance shows the thanks quote.
			if(!showedDialog)
				ShowDialog("Dialogs/AlchemistQuote2");

			showedDialog = true;
		} 
		else 
		{
			ShowDialog("Dialogs/AlchemistQuote4");
            // Integer Random.Range(0, 3) yields 0..2, one of the three deny clips.
            SoundManager.PlaySFX(no_sounds[Random.Range(0, 3)]);
        }

		CheckReward ();
	}

	void InvestBig()
	{
		if (CheckAndPay (bigFee))
		{
			floor_spec.current_coins += bigFee;

			RenderBar ();

			if(!showedDialog)
				ShowDialog("Dialogs/AlchemistQuote2");

			showedDialog = true;
		} 
		else 
		{
			ShowDialog("Dialogs/AlchemistQuote4");
            SoundManager.PlaySFX(no_sounds[Random.Range(0, 3)]);
        }

		CheckReward ();

	}

	void CheckReward()
	{
		floor_spec.SaveData ();

		// Only exact equality triggers the reward, for example a goal of 150 reached by 100 plus
		// 50.
		if (floor_spec.current_coins == floor_spec.coins_need) 
		{
			floor_spec.helped = true;
			DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Add ("AlchemistHelp");

			GameController.Instance.gameObject.AddComponent<AlchemistHelp>();

			// Uses MiniGameAlchemist.Instance, so the alchemist minigame must still be enabled
			// here.
			endAction = MiniGameAlchemist.Instance.CollectedCoinsReaction;

			Exit ();
		} 
	}

	void ShowDialog(string id)
	{
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(240f, 720f, 0), Quaternion.identity) as GameObject;

		Vector2[] path = new Vector2[]{new Vector2(340, 120)};

		blob.GetComponent<BlobController> ().INI (new string[]{I2.Loc.ScriptLocalization.Get(id)}, path, new Vector3 (-20, 380, -310), BLOBPOINTER.down, 5);

		blob.GetComponent<BlobController> ().EndByTime (2f);

	}

	void RenderBar(bool isAnimated = true)
	{
		tmesh_coinsAmount.text = floor_spec.current_coins + " / " + floor_spec.coins_need;

		// The width is the donated share of 320, height 45: 50 of 200 coins gives 80.
		Vector2 size = new Vector2 (((float)floor_spec.current_coins) / ((float)floor_spec.coins_need) * 320, 45);


		if(isAnimated)
		{
			Go.to (progressBar, 0.2f, new GoTweenConfig ()
				.vector2Prop ("dimensions", size)
				.setEaseType (GoEaseType.SineOut));

			Go.to (tmesh_coinsAmount.transform, 0.1f, new GoTweenConfig ()
				.scale (0.1f, true)
				.setEaseType (GoEaseType.SineInOut)
				.setIterations (2, GoLoopType.PingPong)
			);
		}
		else
		{
			// INI passes false, so the bar opens at its current width without animation.
			progressBar.dimensions = size;
		}
	}
}
