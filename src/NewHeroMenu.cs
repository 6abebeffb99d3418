/*
 * Presents a newly unlocked hero. INI finds the hero's spec by the heroID in the hashtable, spawns
 * a display copy of its model under tHeroPlace, and fills in a localized bio for three hero
 * classes. It then staggers the particle effect, a speech dialog and a pulsing button on timers.
 */
using UnityEngine;
using System.Collections;
using System;
using I2.Loc;
using Object = UnityEngine.Object;

public class NewHeroMenu : Menu_base
{
	#region -----SERIALIZE FIELDS-----

	[SerializeField]
	private ParticleSystem ps;


	[SerializeField]
	private tk2dTextMesh tMesh_descr;


	[SerializeField]
	private Transform tHeroPlace;

	#endregion

	#region -----PRIVATE FIELDS-----

	private CreatureDummy d;
	private Animator playerHeroAnim;

	#endregion

	#region -----PUBLIC FIELDS------

	[SerializeField]
	private GameObject objButton;
    #endregion

    private string heroID;
    private HeroSpec spec;

	protected override void INI(Hashtable h)
	{
        base.INI(h);

        heroID = (string)h["heroID"];
        // Find returns the first spec whose heroID equals the string passed in.
        spec = HeroSpec.heroSpecs.Find((hs) => { return (hs.heroID == heroID); });

		// Subtracting (-10, 45, 1) puts the model 10 units right of, 45 below and 1 behind the
		// placeholder; for example, a placeholder at (0,0,0) spawns it at (10,-45,-1).
		GameObject g = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(spec.loadResourceID), tHeroPlace.position - new Vector3(-10f, 45f, 1f), Quaternion.identity) as GameObject;
		g.transform.parent = tHeroPlace;
		g.GetComponent<ObjectHero>().isShallow = true;
		// The collider's tag is blanked, so tag comparisons against this display model no longer
		// match.
		g.collider.tag = string.Empty;
		d = g.AddComponent<CreatureDummy>();
		d.SetDrawLayer(4, 4);
		// The Animator is kept so that ShowMenu can pass it to the dialog together with the
		// "spell" argument.
		playerHeroAnim = g.GetComponentInChildren<Animator>();

        string heroName = ScriptLocalization.Get("Hero/Name_" + spec.heroID);
        // Any class other than the three below leaves the bio empty, and maxChars then becomes 0.
        string heroDescr = string.Empty;

        if (spec.heroclass == HEROCLASS.Vampire)
            heroDescr = ScriptLocalization.Get("gameDialogs/vampire_bio");
        else if (spec.heroclass == HEROCLASS.Witch)
            heroDescr = ScriptLocalization.Get("gameDialogs/witch_bio");
        else if (spec.heroclass == HEROCLASS.Bard)
            heroDescr = ScriptLocalization.Get("gameDialogs/bard_bio");

		tMesh_descr.text = heroDescr;
		// maxChars is set to the text length so that the whole string fits before Commit rebuilds
		// the mesh.
		tMesh_descr.maxChars = tMesh_descr.text.Length;
		tMesh_descr.Commit();

		// Counted from INI, the particles appear at 0.4 s, the dialog at 0.7 s and the button at
		// 1.0 s.
		Go.Wait(this, 0.4f, (obj) =>
		                                	{
		                                		ShowMenu();
		                                	});
		

	}

	private void ShowMenu()
	{
		ps.gameObject.SetActive(true);
		Go.Wait(this, 0.3f, (obj) =>
		                                	{
		                                		MapEvents.Instance.ShowDialog("descr/descr_HeroUnlockHi", 
			1f, tHeroPlace.position + new Vector3(-10, 170, -100), this.playerHeroAnim, "spell", 5, "gui");	
		                                	});
		

		Go.Wait(this, 0.6f, (obj) =>
		                                	{
		                                		objButton.SetActive(true);
                                                // The button scales by a relative 0.2 over 0.1 s,
                                                // and two ping-pong iterations take it out and back
                                                // again.
                                                Go.to(objButton.transform, 0.1f, new GoTweenConfig()
                                                    .scale(0.2f, true)
                                                    .setEaseType(GoEaseType.BackInOut)
                                                    .setIterations(2, GoLoopType.PingPong), true);

		                                	});
	}
}
