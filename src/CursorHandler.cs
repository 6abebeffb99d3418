/*
 * Lazily builds a singleton that persists across scene loads and draws a sprite cursor in place of
 * the system cursor. INI, or the first ChangeCursorOn call, spawns the cursor prefab as a child
 * and picks two sprite names from the hero class. Update keeps the sprite on the mouse at a fixed
 * depth. It shows the pressed sprite while a mouse button goes down and the idle sprite on
 * release.
 */
using UnityEngine;

public class CursorHandler : MonoBehaviour {
	private static CursorHandler _instance;
	private Transform transform_cursor;
	private tk2dSprite spr_cursor;
	/// <summary>
	/// Index 0 holds the idle sprite and index 1 the pressed one; both are null until a class is
	/// chosen.
	/// </summary>
	string[] spriteIDs = new string[2];

	/// <summary>
	/// Clearing the field lets the Instance getter build a fresh handler next time.
	/// </summary>
	void OnDisable(){
		_instance = null;
	}

	public static CursorHandler Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("CursorHandler").AddComponent<CursorHandler>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	void Start () {
		
	}

	public void ChangeCursorOn(HEROCLASS h){
		// A hero class not listed here leaves the current sprite names as they are.
		switch(h){
		case HEROCLASS.Paladin:
			spriteIDs = new string[]{"Cursor_Paladin1","Cursor_Paladin3"};
			break;
		case HEROCLASS.Vampire:
			spriteIDs = new string[]{"Cursor_Vampire1","Cursor_Vampire3"};
			break;
		case HEROCLASS.Witch:
			spriteIDs = new string[]{"Cursor_Witch","Cursor_Witch3"};
			break;
		case HEROCLASS.Bard:
			spriteIDs = new string[]{"Cursor_Bard","Cursor_Bard3"};
			break;
		}

		// The cursor object is spawned only when none exists, so later calls just swap the sprite.
		if (spr_cursor == null) {
			Screen.showCursor = false;
			GameObject cursorObj = Instantiate (Resources.Load ("Cursor"), new Vector3 (), Quaternion.identity) as GameObject;
			transform_cursor = cursorObj.transform;
			transform_cursor.gameObject.name = "Cursor";
			transform_cursor.parent = transform;
			spr_cursor = transform_cursor.GetComponent<tk2dSprite> ();

			switch(h){
			case HEROCLASS.Paladin:
				spriteIDs = new string[]{"Cursor_Paladin1","Cursor_Paladin3"};
				break;
			case HEROCLASS.Vampire:
				spriteIDs = new string[]{"Cursor_Vampire1","Cursor_Vampire3"};
				break;
			case HEROCLASS.Witch:
				spriteIDs = new string[]{"Cursor_Witch","Cursor_Witch3"};
				break;
			case HEROCLASS.Bard:
				spriteIDs = new string[]{"Cursor_Bard","Cursor_Bard3"};
				break;
			}

			spr_cursor.SetSprite (spriteIDs[0]);
		}

		spr_cursor.SetSprite (spriteIDs[0]);
	}

	/// <summary>
	/// Unlike ChangeCursorOn, this spawns a new cursor object on every call and points the fields
	/// at it.
	/// </summary>
	public void INI(HEROCLASS h){
		Screen.showCursor = false;
		GameObject cursorObj = Instantiate (Resources.Load ("Cursor"), new Vector3 (), Quaternion.identity) as GameObject;
		transform_cursor = cursorObj.transform;
		transform_cursor.gameObject.name = "Cursor";
		transform_cursor.parent = transform;
		spr_cursor = transform_cursor.GetComponent<tk2dSprite> ();

		switch(h){
		case HEROCLASS.Paladin:
			spriteIDs = new string[]{"Cursor_Paladin1","Cursor_Paladin3"};
			break;
		case HEROCLASS.Vampire:
			spriteIDs = new string[]{"Cursor_Vampire1","Cursor_Vampire3"};
			break;
		case HEROCLASS.Witch:
			spriteIDs = new string[]{"Cursor_Witch","Cursor_Witch3"};
			break;
		case HEROCLASS.Bard:
			spriteIDs = new string[]{"Cursor_Bard","Cursor_Bard3"};
			break;
		}

		spr_cursor.SetSprite (spriteIDs[0]);
	}

	void Update () {
		if (transform_cursor == null) {
			return;
		}
		// Converting to Vector2 drops the camera depth, and Z is then fixed at -860.
		Vector2 cursorPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform_cursor.position = new Vector3(cursorPos.x,cursorPos.y,-860);
		if (Input.GetMouseButtonDown (0)) {
			spr_cursor.SetSprite (spriteIDs[1]);
		} 
		// Releasing either button restores the idle sprite, even while the other button is still
		// held.
		if (Input.GetMouseButtonUp (0)) {
			spr_cursor.SetSprite (spriteIDs[0]);
		}
		if (Input.GetMouseButtonDown (1)) {
			spr_cursor.SetSprite (spriteIDs[1]);
		} 
		if (Input.GetMouseButtonUp (1)) {
			spr_cursor.SetSprite (spriteIDs[0]);
		}
	}
}
