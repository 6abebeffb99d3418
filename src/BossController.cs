using UnityEngine;

public class BossController : MonoBehaviour
{
	private static BossController _instance;

	/// <summary>
	/// Protected constructor so the instance comes only through Instance.
	/// </summary>
	protected BossController() {} // guarantee this will be always a singleton only - can't use the constructor!

	public static BossController Instance
	{
		get 
		{ 
			// Created on first access, so reading Instance always yields a controller.
			if (_instance == null) 
			{
				// Create it manually. This happens the first time it is referenced during a game session.
				_instance = new GameObject("BossController").AddComponent<BossController>();
			}

			return _instance;
		}
		set{_instance = value;}
	}

	/// <summary>
	/// Clearing on destroy lets the next access build a fresh controller.
	/// </summary>
	void OnDestroy(){_instance = null;}

	public void INI(){

		GameController.Instance.gameMode = GAMEMODE.bossLevel;
	}

	public void AddPortalEvent(){
		// The portal must be the child of field block [4,2]; another child type there fails the
		// call.
		Block bl = Block.fieldBlocks[4,2];
		bl.childObject.GetComponent<HexPortal>().ActivatePortal();
	}
	



	
	
	private void ContinueINI(){
		
	}
}
