/*
 * Full-screen flash and fade overlay that survives scene loads and is driven by Messenger events
 * registered in OnEnable. Every fade goes through CameraFadeHandler, which tweens only bg_flash's
 * alpha, keeps the overlay on the main camera and then runs the caller's callback. The variants
 * differ in start color, sorting layer and duration, and the unfade variants hide the overlay when
 * their time runs out. ShowLevelLoading spawns a monster dummy with localized loading text and a
 * random tip, animates dots for a few seconds, then removes them and unfades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraFlash : MonoBehaviour {
	[SerializeField] tk2dBaseSprite bg_flash;
	[SerializeField] tk2dTextMesh tmesh_loading;
	[SerializeField] tk2dTextMesh tmesh_tip;
	[SerializeField] Transform parent_mobPlace;

	/// <summary>
	/// Set by the latest Awake, so the most recently created instance wins.
	/// </summary>
	static public CameraFlash Instance; 

	GameObject obj_dummy;

	void Awake(){
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit() {
		Instance = null;
	}

	public void OnEnable(){
		Messenger.AddListener<System.Action,float>("CameraBlackFadeValueMenu",CameraBlackFadeValueMenu);
		Messenger.AddListener<System.Action,float>("CameraBlackFadeValue",CameraBlackFadeValue);
		Messenger.AddListener<System.Action>("CameraBlackFade",CameraBlackFade);
		Messenger.AddListener<System.Action>("CameraBlackUnFade",CameraBlackUnFade);
		Messenger.AddListener<System.Action,float>("CameraBlackUnFadeTime",CameraBlackUnFadeTime);

		Messenger.AddListener<float>("CameraWhiteBlink",CameraWhiteBlink);
		Messenger.AddListener<System.Action>("ShowLevelLoading",ShowLevelLoading);
	}

	/// <summary>
	/// Must mirror the registrations in OnEnable with matching signatures.
	/// </summary>
	public void OnDisable(){
		Messenger.RemoveListener<System.Action,float>("CameraBlackFadeValueMenu",CameraBlackFadeValueMenu);
		Messenger.RemoveListener<System.Action,float>("CameraBlackFadeValue",CameraBlackFadeValue);
		Messenger.RemoveListener<System.Action>("CameraBlackFade",CameraBlackFade);
		Messenger.RemoveListener<System.Action>("CameraBlackUnFade",CameraBlackUnFade);
		Messenger.RemoveListener<System.Action>("ShowLevelLoading",ShowLevelLoading);
		Messenger.RemoveListener<System.Action,float>("CameraBlackUnFadeTime",CameraBlackUnFadeTime);

		Messenger.RemoveListener<float>("CameraWhiteBlink",CameraWhiteBlink);
	}

	/// <summary>
	/// Weighted random pick that returns index i with chance probs[i]/total. For example, weights
	/// {1,3} give total 4; a roll of 2.5 is not below 1, drops to 1.5, is below 3, and returns 1.
	/// It falls back to the last index if the roll passes every weight, which gives -1 for an empty
	/// list.
	/// </summary>
	int returnRandom(List<float> probs)
	{
	    // Sum all the probabilities together
	    float total = 0;
	    for(int i = 0; i < probs.Count; i++)
	    {
	        total += probs[i];
	    }
	    // Choose a random number in the range 0 - total (i.e. the range of your probability values)
	    var randomNumber = (float)GlobalController._r.NextDouble() * total;
	    // Find in which range this random value falls by subtracting the range of each 
	    // item from the random number until you get the value that matches
	    for (int i = 0; i < probs.Count; i++)
	    {
	        if(randomNumber < probs[i])
	        {
	            return i;
	        }
	        else
	        {
	            randomNumber = randomNumber - probs[i];
	        }
	    }
	    return probs.Count -1;
	}

	/// <summary>
	/// Shows opaque white above the GUI and holds it for t seconds. It then fades out over 0.2 s,
	/// after which CameraFadeHandler resets the color to black.
	/// </summary>
	void CameraWhiteBlink(float t){
		bg_flash.renderer.sortingLayerName = "efx_aboveGui";
		bg_flash.SortingOrder = 10;
		bg_flash.gameObject.SetActive(true);
		bg_flash.color = new Color(1f,1f,1f,1f);
		Go.Wait(this,t,obj=>{
			CameraFadeHandler(0f,GoEaseType.QuadOut,null,0.2f);
		});
	}

	void ShowLevelLoading(System.Action act){
		
		GameObject obj = null;
		// 80% of the time a random fitting monster is spawned; otherwise the fixed resource is
		// used.
		if(Random.value <= 0.8f){

			// A monster fits when its dungeons name the current world type, its base level is not
			// -1 and is at most the dungeon's monster level, and its appear_time for that world is
			// positive.
			List<MonsterSpec> lspec =  MonsterSpec.monster_specsList.FindAll(_mspec=>_mspec.dungeons.Contains(DataController.CurrentData.currentWorldType.ToString()) 
			                                         		                       && _mspec.base_level <= DataController.CurrentData.currentDungeonData.monsterLevel
			                                         		                       && _mspec.base_level != -1
			                                         		                       && _mspec.appear_time[(int)DataController.CurrentData.currentWorldType] > 0);
			
			MonsterSpec mspec = lspec.PushRandomFromList();
			string m_name = mspec.id;

			// The resource name is the monster's id.
			obj = Instantiate(Resources.Load(m_name), transform.position + new Vector3(0f,-80f,0f),Quaternion.identity) as GameObject;
		}else{
			obj = Instantiate(Resources.Load("ZombieCow"), transform.position + new Vector3(0f,-80f,0f),Quaternion.identity) as GameObject;
		}

		obj.name = "Cow_ZombieDummy";

		if(obj.GetComponent<LayerBehaviourMonster>()!=null){
			obj.GetComponent<LayerBehaviourMonster>().ChangeLayer(5,41);	
		}
		

		obj.transform.parent = parent_mobPlace;
		obj.transform.localPosition = new Vector3(0,60,0);
		// Kept so the coroutine can destroy it when loading ends.
		obj_dummy = obj;

		tmesh_loading.gameObject.SetActive(true);
		tmesh_tip.gameObject.SetActive(true);
		tmesh_loading.text = I2.Loc.ScriptLocalization.Get("words/words_loading");
		
		// The tip is chosen after 0.1 s from keys tip0 to tip26, because the integer Random.Range
		// excludes its maximum. maxChars is set to the text length so the tip is not cut.
		Go.Wait(this,0.1f,_obj=>{
			tmesh_tip.text = I2.Loc.ScriptLocalization.Get("tips/tip" + Random.Range(0,27));	
			tmesh_tip.maxChars = tmesh_tip.text.Length;
		});

		StartCoroutine(coShowLevelLoading(act));

			
	}

	/// <summary>
	/// t grows by 0.1 per pass and each pass waits 0.4 s, so there are about ten passes and roughly
	/// four seconds.
	/// </summary>
	IEnumerator coShowLevelLoading(System.Action act){
		float t = 0f;

		string[] _dots = new string[]{"",".","..","...","...."};
		string _text = tmesh_loading.text + "\n";
		string _baseText = _text;

		int dID = 0;
		while(t<1f){
			
			t+=0.1f;
			// dID cycles from 0 to 4 and resets at 5, so each pass shows zero to four dots.
			dID = Mathf.Clamp(dID,0,5);
			_text+=_dots[dID];
			tmesh_loading.text = _text;

			yield return new WaitForSeconds(0.4f);

			dID++;
			if(dID==5){
				dID = 0;
			}
			
			// The text is rebuilt from the base each pass, so dots replace one another instead of
			// piling up.
			_text = _baseText;

		}
		
		Destroy(obj_dummy);

		tmesh_loading.gameObject.SetActive(false);
		tmesh_tip.gameObject.SetActive(false);

		CameraBlackUnFade(act);
	}

	/// <summary>
	/// Fades to the given alpha on the select_target layer, keeping bg_flash's current color.
	/// </summary>
	void CameraBlackFadeValueMenu(System.Action act, float val){
		bg_flash.gameObject.SetActive(true);
		bg_flash.renderer.sortingLayerName = "select_target";
		bg_flash.SortingOrder = 10;
		CameraFadeHandler(val,GoEaseType.QuadEaseOut,act);
	}

	/// <summary>
	/// Keeps the current layer and color.
	/// </summary>
	void CameraBlackFadeValue(System.Action act, float val){
		bg_flash.gameObject.SetActive(true);
		CameraFadeHandler(val,GoEaseType.QuadEaseOut,act);
	}

	void CameraBlackFade(System.Action act){
		// The overlay is set fully black at once and then tweened to 1, so act runs after 0.4 s
		// with the screen already opaque.
		bg_flash.color = new Color(0f,0f,0f,1f);
		bg_flash.renderer.sortingLayerName = "efx_aboveGui";
		bg_flash.SortingOrder = 10;
		bg_flash.gameObject.SetActive(true);
		CameraFadeHandler(1f,GoEaseType.QuadIn,act);
	}

	void CameraBlackUnFade(System.Action act){
		bg_flash.color = new Color(0f,0f,0f,bg_flash.color.a);
		CameraFadeHandler(0f,GoEaseType.QuadOut,act);
		// This 0.41 s tween has no properties, just outlasts the 0.4 s fade, and hides the overlay
		// after it reaches zero.
		Go.to(gameObject,0.41f,new GoTweenConfig()
			.onComplete(obj=>{
				bg_flash.gameObject.SetActive(false);
		}));
	}

	void CameraBlackUnFadeTime(System.Action act, float time){
		bg_flash.color = new Color(0f,0f,0f,bg_flash.color.a);
		CameraFadeHandler(0f,GoEaseType.QuadOut,act,time);
		// Hides the overlay exactly when the custom fade time ends.
		Go.to(gameObject,time,new GoTweenConfig()
			.onComplete(obj=>{
				bg_flash.gameObject.SetActive(false);
		}));
	}

	/// <summary>
	/// Tweens only the alpha to "to". After "timer" seconds the color is reset to black at alpha "to", so
	/// a white flash turns black for the next fade.
	/// </summary>
	void CameraFadeHandler(float to, GoEaseType EaseType, System.Action act, float timer = 0.4f){
		// Lets onComplete call act without a null check.
		if(act==null){
			act = ()=>{};
		}



		var config = new GoTweenConfig()
		          .setEaseType(EaseType)
		          .onUpdate (obj => {
						// Keeps the overlay on the camera's x and y every frame, with z forced to
						// 0.
						transform.position = new Vector3 (
							Camera.main.transform.position.x, 
							Camera.main.transform.position.y, 
							0);
					})
				  .onComplete(obj=>{
						act();
				   })
				  .colorProp("color",new Color(bg_flash.color.r,bg_flash.color.g,bg_flash.color.b, to), false)
				  .setIsTo();

		var tween = new GoTween(bg_flash,timer,config);
		tween.autoRemoveOnComplete = true;
		Go.addTween(tween);

		Go.Wait(this,timer,obj=>{
			bg_flash.color = new Color(0f,0f,0f,to);
		});

	}

	/// <summary>
	/// Follows the camera's x and y for val seconds, one step per frame, keeping its own z.
	/// </summary>
	public IEnumerator CoFollowCamera(float val){
		while(val > 0f) {
			transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,transform.position.z);
			val -= Time.deltaTime * 1f;
			yield return 0;
		}
	}

}
