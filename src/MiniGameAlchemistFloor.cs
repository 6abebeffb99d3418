/*
 * Defines the alchemist custom floor, which tracks coins toward a fixed goal and a helped flag. It
 * persists them through AlchemistSaveData as JSON and starts MiniGameAlchemist when initialized.
 */
using UnityEngine;
using Newtonsoft.Json;
public class AlchemistSaveData{
	public int coins;
	public bool isOpened;
}

[System.Serializable]
public class AlchemistFloor : CustomFloorSpec
{
	public int coins_need = 1000;
	private int _current_coins = 0;
	/// <summary>
	/// Values at or above coins_need are clamped: setting 1200 with the default 1000 stores 1000.
	/// </summary>
	public int current_coins{ get{return _current_coins;} set{
			_current_coins = value;
			if (_current_coins >= coins_need){
				_current_coins = coins_need;
			}
		}}

	public bool helped;
	public AlchemistSaveData data ;
	public AlchemistFloor () : base (15f,"AlchemistFloorEvent", DungeonLevel.fieldMaskAlchemist) {
		data = new AlchemistSaveData ();
		CustomFloorSpec.allFloorSpecs.Add (this);
		LoadData ();
	}

	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameAlchemist> ().INITIALIZE (this);
	}


	public void LoadData(){
		DataController d = DataController.CurrentData;
		if (d == null)
			return;
		string jsonData = string.Empty;
		ES2Data _tag = d.GetES2DATA ();
		// Looks in the current save's in-memory tag, then in the save file; data is replaced by
		// the loaded object and the coins pass through the clamp.
		if (_tag != null && _tag.TagExists ("DataStatistics_" + id)) {
			jsonData = _tag.Load<string> ("DataStatistics_" + id);

			data = JsonConvert.DeserializeObject<AlchemistSaveData> (jsonData);
			this.current_coins = data.coins;
			this.helped = data.isOpened;

		} else if (ES2.Exists ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id)) {

			jsonData = ES2.Load<string> ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id);
			data = JsonConvert.DeserializeObject<AlchemistSaveData> (jsonData);
			this.current_coins = data.coins;
			this.helped = data.isOpened;

		}
	}
	/// <summary>
	/// Writes only to the save file path, not to the in-memory tag that LoadData reads first.
	/// </summary>
	public void SaveData(){
		data.coins = current_coins;
		data.isOpened = helped;
		string jsonData = JsonConvert.SerializeObject (data);
		ES2.Save (jsonData, "saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=DataStatistics_" + id);
	}
}
