/*
 * Describes one unlockable item: its world and item type, availability, discovery, drop chance and
 * a progress count toward required. A condition attached through SetAction raises progress, and
 * when progress first reaches required the item becomes available and its condition is
 * unsubscribed. ReturnArtifact picks a random available item for a world, and MergeManual copies
 * saved state onto an existing entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


public class ItemDataDescription : Icountable, Imergebale
{
	[JsonIgnore]
	ItemDataDescriptionCondition action;

	string _id;

	public WORLDTYPE worldType;
	public DUNGEONITEMTYPE itemType;
	public bool isAvailable = false;
	public bool isDiscovered = false;

	int _progress = 0;
	public int required;//count required to unlock

	float _item_chance;

	public ItemDataDescription ()
	{
		
	}

	/// <summary>
	/// Building an entry also appends it to parentList, so a caller fills a list just by
	/// constructing items against it.
	/// </summary>
	public ItemDataDescription (string id, bool isAvailable, float chance, WORLDTYPE worldTYPE, DUNGEONITEMTYPE itemType, int required, ref List<ItemDataDescription> parentList)
	{
		this.id = id;
		this.worldType = worldTYPE;
		this.itemType = itemType;
		this.isAvailable = isAvailable;
		this.required = required;
		this.item_chance = chance;

		parentList.Add (this);
	}

	#region Icountable implementation

	public string id {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}

	//Imergebale

	public string ImergableID {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}

	#endregion

	public int progress {
		get {
			return _progress;
		}
		set {
			if (_progress != value) {
				// Unlocking fires only on the step that crosses from below required, so later
				// increments do not unregister the condition again.
				bool wasBelow = _progress < required;
				_progress = value;
				// Unlocks when progress reaches or steps past required, such as required 5 and
				// progress going 4 to 7.
				if (wasBelow && _progress >= required) {
					isAvailable = true;
					if (action != null)
						action.UnregisterDataCondition ();
				}

			}
		}
	}

	public float item_chance {
		get {
			return _item_chance;
		}
		set {
			_item_chance = value;
		}
	}

	public ItemDataDescription SetAction (ItemDataDescriptionCondition action)
	{
		this.action = action;
		this.action.SetData (this);

		return this;
	}

	public ItemDataDescriptionCondition GetConditionAction ()
	{
		return action;
	}

	public void AddEvents ()
	{
		
	}

	public static string ReturnArtifact (WORLDTYPE worldTYPE)
	{
		List<ItemDataDescription> artifacts = DataController.CurrentData.gameStatistics.data.GetItemsData ().FindAll (obj => {
			// worldType is treated as flags: an item matches when it contains every bit of the
			// requested world.
			return (obj.worldType & worldTYPE) == worldTYPE && obj.isAvailable == true;
		});

		ItemDataDescription ret = artifacts.ReturnRandomGeneric ();
		// Picking an artifact also marks it discovered as a side effect.
		ret.isDiscovered = true;
		return ret.id;
	}

	public bool CheckID (string id)
	{
		if (this.id == id) {
			return true;
		} else {
			return false;
		}
	}

	//Imergebale

	public void MergeManual<T> (T _a)
	{
		ItemDataDescription t = _a as ItemDataDescription;

		this.isAvailable = t.isAvailable;
		this.isDiscovered = t.isDiscovered;
		// Writing _progress directly skips the setter, so merging saved progress never triggers
		// the unlock or unregister step.
		this._progress = t.progress;
	}
}
