/*
 * Plays the world map's opening sequence. Start fades the camera in, spawns the current hero,
 * hides the start marker, activates every block and waits one second before PerformMap. PerformMap
 * schedules the curtain animation, the particle layers, a sound and the map controller's start on
 * separate timers. Pressing Q reloads the act scene of the current world.
 */
using UnityEngine;
using PathologicalGames;
using DungelotDataClassLibrary;

public class MapBgHandler : MonoBehaviour {

	[SerializeField]
	private Transform toScale;

	[SerializeField]
	private tk2dBaseSprite trTOP_01;
	[SerializeField]
	private tk2dBaseSprite trTOP_02;

	[SerializeField]
	private tk2dBaseSprite tr_01;
	[SerializeField]
	private tk2dBaseSprite tr_02;
	[SerializeField]
	private tk2dBaseSprite tr_11;
	[SerializeField]
	private tk2dBaseSprite tr_12;

	[SerializeField]
	private Transform tr_tentacles;

	[SerializeField]
	private ParticleSystem ps_stars;
	[SerializeField]
	private ParticleSystem ps_clouds;
	[SerializeField]
	private ParticleSystem ps_clouds2;
	[SerializeField]
	private ParticleSystem ps_skulls;

	[SerializeField]
	private MapEvents mapEvents;

	void Awake()
	{
	}
		
	void Start()
	{
		Messenger.Broadcast<System.Action> ("CameraBlackUnFade", null);
		DungeonObjectManager.Instance.AddMonster (DataController.CurrentData.current_hero.loadResourceID);
		// The start marker is moved far off screen.
		mapEvents.tr_startMap.position = new Vector3 (99999f, 99999f, 0);
		mapEvents.MakeActiveAll ();

		// All later timings are measured from this one-second wait. For example, the stars appear
		// at 1 + 1.2 = 2.2 seconds after Start.
		Go.Wait (this, 1, delegate(AbstractGoTween obj) {
			PerformMap ();
		});
	}

	void PerformMap()
	{
		// The waits below run in parallel, not one after another. The curtains start at 0.4
		// seconds, the clouds and skulls at 1, the stars at 1.2, and the sound and controller
		// start at 2.
		Go.Wait (this, 0.4f, delegate(AbstractGoTween obj) {
			AnimMap ();
		});

		Go.Wait(this, 1.2f, delegate(AbstractGoTween obj) {
			ps_stars.gameObject.SetActive(true);
		});

		Go.Wait (this, 1, delegate(AbstractGoTween obj) {
			ps_clouds.gameObject.SetActive(true);
		});


		Go.Wait (this, 1f, delegate(AbstractGoTween obj) {
			ps_clouds2.gameObject.SetActive(true);
		});

		Go.Wait (this, 1, delegate(AbstractGoTween obj) {
			ps_skulls.gameObject.SetActive(true);
		});

		Go.Wait (this, 2, delegate(AbstractGoTween obj) {
			SoundManager.PlaySFX("block_fly_02");
		});
		Go.Wait (this, 2, delegate(AbstractGoTween obj) {
			ControllerGlobalMap.Instance.ControllerStartMap();
		});
	}


	private void AnimMap()
	{

		SoundManager.PlaySFX("level_curtains");

		// The scale tween is delayed 0.4 seconds, so it begins as the top pieces finish fading in.
		Go.to(toScale, 0.8f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).setDelay(0.4f));


		// The top pieces slide to fixed local x positions, -150 and 120, and fade to opaque white
		// from 0.3 seconds.
		Go.to(trTOP_01.transform, 1, new GoTweenConfig().vector3Prop("localPosition", new Vector3(-150f, 0, 0)).setEaseType(GoEaseType.BackOut));
		Go.to(trTOP_02.transform, 1, new GoTweenConfig().vector3Prop("localPosition", new Vector3(120f, 0, 0)).setEaseType(GoEaseType.BackOut));

		Go.to(trTOP_01, 0.4f, new GoTweenConfig().tk2dColorProp(new Color(1f, 1f, 1f, 1)).setEaseType(GoEaseType.BackOut).setDelay(0.3f));
		Go.to(trTOP_02, 0.4f, new GoTweenConfig().tk2dColorProp(new Color(1f, 1f, 1f, 1)).setEaseType(GoEaseType.BackOut).setDelay(0.3f));

		// The inner pair grows to 1.75 and the outer pair to 2.5. The outer pair starts 0.1
		// seconds later.
		Go.to(tr_01, 0.7f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.75f, 1.75f, 1.75f)).setEaseType(GoEaseType.SpringIn).setDelay(0.1f));
		Go.to(tr_02, 0.7f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.75f, 1.75f, 1.75f)).setEaseType(GoEaseType.SpringIn).setDelay(0.1f));

		Go.to(tr_11, 0.7f, new GoTweenConfig().vector3Prop("scale", new Vector3(2.5f, 2.5f, 2.5f)).setEaseType(GoEaseType.SpringIn).setDelay(0.2f));
		Go.to(tr_12, 0.7f, new GoTweenConfig().vector3Prop("scale", new Vector3(2.5f, 2.5f, 2.5f)).setEaseType(GoEaseType.SpringIn).setDelay(0.2f));

		// The final true makes this relative, so the tentacles rise 300 units from wherever they
		// are.
		Go.to(tr_tentacles, 0.6f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0f, 300f, 0), true).setEaseType(GoEaseType.SpringIn).setDelay(0.3f));
	}







	void Update()
	{

		if (Input.GetKeyDown (KeyCode.Q))
			Application.LoadLevel (WorldActInfo.WorldActInfos.Find (delegate(WorldActInfo _i) {
				return _i.worldType == DataController.CurrentData.currentWorldType;
			}).ActID);


	}
}
