/*
 * Shows a modal panel for an obtained item. Each of the three Messenger handlers looks the id up
 * in RawGameItem.allItems, puts its name and description in the text meshes, spawns a pooled icon
 * near a position and tweens it into place. Then the dark background, description and banner are
 * revealed. Once the banner's scale tween completes, a left click fades the panel out, hands the
 * icon to the item, and finally despawns it and notifies the chest and map. State lives in
 * instance fields, so a new show before the hide finishes overwrites the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class GetObjectInformer : MonoBehaviour
{
	/// <summary>
	/// The background is tweened to alpha 0.75 on reveal and deactivated on hide; the banner stays
	/// active until the hide sequence ends.
	/// </summary>
	[SerializeField] tk2dBaseSprite bg_blackSpr;
	[SerializeField] GameObject object_banner;
	[SerializeField] tk2dTextMesh tMesh_leibName;
	[SerializeField] tk2dTextMesh tMesh_description;
	
	/// <summary>
	/// The icon spawned by the latest show. Hide, GetItem and the despawn all act on whatever this
	/// holds at that moment.
	/// </summary>
	public Transform Obj;

	/// <summary>
	/// Set only by ShowObjectInformer and cleared once the chest has been saved and broadcast,
	/// so the later position-based shows do not touch it.
	/// </summary>
	MapBlockChest mapBlockChest;

	RawGameItem item ;
	public string _rawID;

	/// <summary>
	/// Index 0 is the name and index 1 the description; the reveal step reads these again later.
	/// </summary>
	string[] rawData;
void Awake() {
	}

	void OnEnable() {
		// The handler signatures must match the broadcast argument types; the same three are
		// removed in OnDisable so a disabled informer ignores them.
		Messenger.AddListener<string, MapBlockChest>("ShowObjectInformer", ShowObjectInformer);
		Messenger.AddListener<string, Vector3>("ShowObjectInformerOnPos", ShowObjectInformerOnPos);
		Messenger.AddListener<string, Vector3>("ShowObjectInformerOnPoss", ShowObjectInformerOnPoss);
	}
	void OnDisable() {
		Messenger.RemoveListener<string, MapBlockChest>("ShowObjectInformer", ShowObjectInformer);
		Messenger.RemoveListener<string, Vector3>("ShowObjectInformerOnPoss", ShowObjectInformerOnPoss);
		Messenger.RemoveListener<string, Vector3>("ShowObjectInformerOnPos", ShowObjectInformerOnPos);
	}
	/// <summary>
	/// Unlike ShowObjectInformerOnPos, this prefers the description of the item returned by
	/// GlobalController.ReturnNewItem when that is non-null, and it leaves _rawID unchanged.
	/// </summary>
	void ShowObjectInformerOnPoss(string id, Vector3 pos){
		item = RawGameItem.allItems[id];
		ItemData _mineItem= GlobalController.Instance.ReturnNewItem(item.itemName);
		if(_mineItem!=null){
			rawData = _mineItem.ReturnDescription(HEXCOLORBASE.dark);
		}else{
			rawData = item.ReturnDescription(HEXCOLORBASE.dark);
		}
		tMesh_leibName.text = rawData[0];
		// maxChars equals the text length, so the whole string fits.
		tMesh_leibName.maxChars = tMesh_leibName.text.Length;
		tMesh_description.text = rawData[1];
		tMesh_description.maxChars = rawData[1].Length;
		Obj =  PoolManager.Pools["Objects"].Spawn("dummyItem");
		string sprName = string.Empty;
		// With an empty spriteID the name is built from the id, e.g. id "sword" gives
		// "item_sword".
		if(item.spriteID!=string.Empty){
			sprName = item.spriteID;
		}else{
			sprName = "item_"+id;
		}
		Obj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["icons"],sprName );
		Obj.transform.position = pos + new Vector3(0, 10, -200f);
		Obj.transform.parent = null;
		// Starting from zero scale lets the tween grow the icon to 1 over 0.7s.
		Obj.transform.localScale = new Vector3(0f, 0f, 0f);

		Go.to(Obj, 0.7f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.SineOut));
		Obj.localEulerAnglesTo(0.7f, new Vector3(0, 0, 360f));
		Go.to (Obj, 0.7f, new GoTweenConfig ().localPosition (new Vector3 (0f, 50f, -280f)).setEaseType (GoEaseType.SineOut).onComplete(comp=>{

		}));
		// The panel reveal starts 0.4s in, while the 0.7s flight is still running.
		Go.Wait (this,0.4f,_w=>{
			cocShowObhectInformerHandler();
		});

	}
	void ShowObjectInformerOnPos(string id, Vector3 pos){
		
		// Only this path sets _rawID, which the end of the hide checks.
		_rawID = id;
		
		item = RawGameItem.allItems[id];
		rawData = item.ReturnDescription(HEXCOLORBASE.dark);
		
		tMesh_leibName.text = rawData[0];
		tMesh_leibName.maxChars = tMesh_leibName.text.Length;
		tMesh_description.text = rawData[1];
		tMesh_description.maxChars = rawData[1].Length;
		Obj =  PoolManager.Pools["Objects"].Spawn("dummyItem");
		string sprName = string.Empty;
		if(item.spriteID!=string.Empty){
			sprName = item.spriteID;
		}else{
			sprName = "item_"+id;
		}
		Obj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["icons"], sprName);
		Obj.transform.position = pos + new Vector3(0, 10, -200f);
		Obj.transform.parent = null;
		Obj.transform.localScale = new Vector3(0f, 0f, 0f);
		
		Go.to(Obj, 0.7f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.SineOut));
		Obj.localEulerAnglesTo(0.7f, new Vector3(0, 0, 360f));
		Go.to (Obj, 0.7f, new GoTweenConfig ().localPosition (new Vector3 (0f, 50f, -280f)).setEaseType (GoEaseType.SineOut).onComplete(comp=>{
			
		}));
		Go.Wait (this,0.4f,_w=>{
			cocShowObhectInformerHandler();
		});
		
	}
	void ShowObjectInformer(string id, MapBlockChest mapBlockChest) {
		
		item = RawGameItem.allItems[id];
		rawData = item.ReturnDescription(HEXCOLORBASE.dark);

		// Kept until the hide sequence saves and broadcasts it.
		this.mapBlockChest = mapBlockChest;
		
		tMesh_leibName.text = rawData[0];
		tMesh_leibName.maxChars = tMesh_leibName.text.Length;
		tMesh_description.text = rawData[1];
		tMesh_description.maxChars = rawData[1].Length;
		Obj =  PoolManager.Pools["Objects"].Spawn("dummyItem");
		string sprName = string.Empty;
		if(item.spriteID!=string.Empty){
			sprName = item.spriteID;
		}else{
			sprName = "item_"+id;
		}
		Obj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["icons"], sprName);
		Obj.transform.position = mapBlockChest.transform.position + new Vector3(0, 10, -200f);
		Obj.transform.parent = null;
		Obj.transform.localScale = new Vector3(0f, 0f, 0f);
		// With the relative flag the icon rises 100 units over 0.5s.
		Obj.localPositionTo (0.5f, new Vector3 (0f, 100f, 0f), true);
		Go.to (Obj, 0.4f, new GoTweenConfig ().scale (1f).setEaseType (GoEaseType.SineOut));
		
		// Runs with the default timer of 1.
		StartCoroutine(coShowObhectInformerHandler());
	}
	
	/// <summary>
	/// Reveal used by the position-based shows; it rewrites the texts from rawData before scaling
	/// the panel in.
	/// </summary>
	void cocShowObhectInformerHandler()
	{
		bg_blackSpr.gameObject.SetActive(true);
		tMesh_description.gameObject.SetActive(true);
		object_banner.gameObject.SetActive(true);

		tMesh_leibName.text = rawData[0];
		tMesh_leibName.maxChars = tMesh_leibName.text.Length;
		tMesh_description.text = rawData[1];
		tMesh_description.maxChars = rawData[1].Length;

		Go.to(bg_blackSpr, 0.3f, new GoTweenConfig().tk2dAlpha(bg_blackSpr.color, 0.75f).setEaseType(GoEaseType.SineOut));
		Go.to(tMesh_description.transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
		// Click polling starts only after the banner finishes scaling, so clicks during the reveal
		// are ignored.
		Go.to(object_banner.transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).onComplete(obj =>
		                                                                                                          {
			UpdateHandler();
		}));
		SoundManager.PlaySFX("positive_outcome");

		Go.Wait (this,0.4f,obj=>{
			ItemOnPlaceHandler();
		});
	}
	IEnumerator coShowObhectInformerHandler(float timer = 1f)
	{
		// With timer 1: a 0.65s wait, a 0.5s spin and move, a 0.5s wait, the reveal, then the
		// pulse 0.1s later.
		yield return new WaitForSeconds(timer*0.65f);

		Obj.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360f));
		Obj.positionTo(0.5f, new Vector3(0, 50f, -280f));

		yield return new WaitForSeconds(timer*0.5f);
		SoundManager.PlaySFX("positive_outcome");
		
		bg_blackSpr.gameObject.SetActive(true);
		tMesh_description.gameObject.SetActive(true);
		object_banner.gameObject.SetActive(true);
		
		Go.to(bg_blackSpr, 0.3f, new GoTweenConfig().tk2dAlpha(bg_blackSpr.color, 0.75f).setEaseType(GoEaseType.SineOut));
		Go.to(tMesh_description.transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
		Go.to(object_banner.transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).onComplete(obj =>
		                                                                                                          {
			UpdateHandler();
		}));
		
		yield return new WaitForSeconds(0.1f);

		ItemOnPlaceHandler();
	}

	/// <summary>
	/// Scales the icon to 1.15 and back: two PingPong iterations of 0.15s each, so 0.3s in all. The
	/// tween then removes itself.
	/// </summary>
	void ItemOnPlaceHandler()
	{
		GoTweenConfig config = new GoTweenConfig().
			vector3Prop("localScale", new Vector3(1.15f, 1.15f, 1.15f)).
				setEaseType(GoEaseType.SineInOut).
				setIterations(2, GoLoopType.PingPong).
				setIsTo();
		GoTween tween = new GoTween( Obj, 0.15f, config );
		tween.autoRemoveOnComplete = true;
		Go.addTween( tween );
	}
	void UpdateHandler() {
		StartCoroutine(coUpdate());
	}

	/// <summary>
	/// Checks once per frame. The first left-button press starts the hide and ends the loop.
	/// </summary>
	IEnumerator coUpdate()
	{
		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				HideObjectInformer();
				yield break;
			}
			yield return 0;
		}
	}

	void HideObjectInformer()
	{
		// HideObjectInformerHandler is the callback of the background fade, so the rest of the
		// hide waits for it.
		TweenHandler.ChangeAlpha(bg_blackSpr, 0f, 0.25f, 0.15f, false, GoEaseType.SineOut,HideObjectInformerHandler);
		TweenHandler.ChangeScale(tMesh_description.transform, 0f, 0.1f, 0f, false, GoEaseType.BackOut);
		TweenHandler.ChangeScale(object_banner.transform, 0f, 0.25f, 0f, false, GoEaseType.BackOut);
	}

	void HideObjectInformerHandler(AbstractGoTween t)
	{
		bg_blackSpr.gameObject.SetActive(false);
		tMesh_description.gameObject.SetActive(false);

		// The icon is handed to the item here; 0.5s later the end step returns it to the pool.
		item.GetItem(Obj);
		Go.Wait (this,0.5f,obj=>{
			HideObjectInformerHandlerEnd();
		});

		
	}
	void HideObjectInformerHandlerEnd()
	{
		object_banner.gameObject.SetActive(false);

		// Only the chest path sets this field. The broadcast goes out only if the event already
		// has an entry in the event table.
		if(mapBlockChest != null)
		{
			mapBlockChest.SaveBlockData();
			if(Messenger.eventTable.ContainsKey("chestCellEvent_openLands"))
				Messenger.Broadcast("chestCellEvent_openLands", mapBlockChest);
			mapBlockChest = null;
		}
		// Объект закрыл окошко свойств
		if(ControllerGlobalMap.Instance!=null){
			ControllerGlobalMap.Instance.MapEventsHandler("GObjInf",this);
		}
		// Returns the icon to the "Objects" pool it was spawned from.
		PoolManager.Pools["Objects"].Despawn(Obj);
		// _rawID is never cleared, so it matches only if the last value set through
		// ShowObjectInformerOnPos was this id.
		if(_rawID=="MansionPharaonHead"){
			MapEvents.Instance.ShowFinalGameOver();
		}
	}
}
