using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Floor spec for the escaping mushroom; it adds itself to allFloorSpecs and keeps, per player,
/// whether the mushroom tip is still to be shown.
/// </summary>
public class MushroomFloor : CustomFloorSpec
{
	public bool isTutorialEnabled = true;

	public MushroomFloor () : base (15f,"MushroomFloorEvent", DungeonLevel.MushroomFloorEvent) {
		CustomFloorSpec.allFloorSpecs.Add (this);
		LoadData ();
	}

	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameMushroom> ().INITIALIZE (this);
	}

	/// <summary>
	/// Reads the flag from the loaded ES2 data tag or else from the per-player save file, under the
	/// same tag SaveData writes; does nothing when no player data is current.
	/// </summary>
	public void LoadData(){
		DataController d = DataController.CurrentData;
		if (d == null)
			return;
		ES2Data _tag = d.GetES2DATA ();
		if (_tag != null && _tag.TagExists ("DataStatistics_" + id)) {
			isTutorialEnabled = JsonConvert.DeserializeObject<bool> (_tag.Load<string> ("DataStatistics_" + id));
		} else if (ES2.Exists ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id)) {
			isTutorialEnabled = JsonConvert.DeserializeObject<bool> (ES2.Load<string> ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id));
		}
	}

	public void SaveData(){
		string jsonData = JsonConvert.SerializeObject (isTutorialEnabled);
		ES2.Save (jsonData, "saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=DataStatistics_" + id);
	}
}
