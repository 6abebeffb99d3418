/*
 * Defines the blacksmith custom floor. It registers itself in CustomFloorSpec.allFloorSpecs on
 * construction, restores its counters from storage, saves them back as JSON, and starts the
 * MiniGameBlackSmith component when the floor is initialized.
 */
using UnityEngine;
using Newtonsoft.Json;

public class BlackSmithFloor : CustomFloorSpec
{
	public BlackSmithFloorData data;
	public int maxGoldEarned;
	public int hitsMade;
	public int level ;
	public float[] modLevel = new float[]{1f,2f,3f,4f,5f};
	public float[] modPrice = new float[]{1f,1f,1f,1f,1f,1f};
	public int[] levelUpSum = new int[]{10,50,100,150,300};

	public BlackSmithFloor () : base (10,"BlackSmithFloorEvent", DungeonLevel.fieldMaskBlacksmith) {
		CustomFloorSpec.allFloorSpecs.Add (this);
		data = new BlackSmithFloorData (0, 0);
		LoadData ();
	}
	/// <summary>
	/// Reads the current save's in-memory ES2 tag first and falls back to the save file; when
	/// neither holds the entry, or no save is loaded, the counters keep their defaults.
	/// </summary>
	public void LoadData(){
		DataController d = DataController.CurrentData;
		if (d == null)
			return;
		string jsonData = string.Empty;
		ES2Data _tag = d.GetES2DATA ();
		if (_tag != null && _tag.TagExists ("DataStatistics_" + id)) 
		{
			jsonData = _tag.Load<string> ("DataStatistics_" + id);
			BlackSmithFloorData loadData = JsonConvert.DeserializeObject<BlackSmithFloorData>(jsonData);
			this.maxGoldEarned = loadData.maxGoldEarned;
			this.hitsMade = loadData.hitsMade;
			this.level = loadData.level;
			data.level = level;
		}
		
		else if(ES2.Exists ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id)){
			
			jsonData = ES2.Load<string> ("saveFile_" + d.id + ".rw?tag=DataStatistics_" + id);
			BlackSmithFloorData loadData = JsonConvert.DeserializeObject<BlackSmithFloorData>(jsonData);
			this.maxGoldEarned = loadData.maxGoldEarned;
			this.hitsMade = loadData.hitsMade;
			this.level = loadData.level;
			data.level = level;
			
		}
		
	}
	/// <summary>
	/// Copies the live counters into data before serializing, so data reflects them only after a
	/// save; a current save must exist to build the file path.
	/// </summary>
	public void SaveData(){
		data.maxGoldEarned = maxGoldEarned;
		data.hitsMade = hitsMade;
		data.level = level;
		string jsonData = JsonConvert.SerializeObject(data);
		ES2.Save(jsonData,"saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=DataStatistics_" + id);
	}
	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameBlackSmith> ().INITIALIZE (this);
	}
}
