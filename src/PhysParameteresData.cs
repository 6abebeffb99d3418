/*
 * Holds an entity's element, damage type, named Vital parameters and trait ids, with helpers that
 * read, add to and look up those parameters by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhysParameteresData
{

	public ELEMENT element;
	public DAMAGETYPE damageType;

	public Dictionary<string, Vital> Params = new Dictionary<string, Vital>();
	
	public List <string> traitsIds = new List<string> ();
	public List<string> RandomTraitsIds = new List<string>();

	public PhysParameteresData()
	{
		
	}

	/// <summary>
	/// Picks one field of the Vital stored under id; an id missing from Params throws from the
	/// dictionary indexer. With isPointed the value is read as a percentage, so 25 becomes 0.25.
	/// </summary>
	public virtual float ReturnSpecialValue (string id, VITALVALUETYPE vitalValue, bool isPointed = false)
	{
		float valueReturned = 0;

		switch (vitalValue) 
		{
		case VITALVALUETYPE.adjustedBaseValue:
			valueReturned = Params [id].adjustedBaseValue;
			break;
		case VITALVALUETYPE.baseValue:
			valueReturned = Params [id].BaseValue;
			break;
		case VITALVALUETYPE.currentValue:
			valueReturned = Params [id].CurrentValue;
			break;
		}

		if (isPointed) 
		{
			valueReturned *= 0.01f;
        }
        return valueReturned;
	}

	/// <summary>
	/// Adds val to the chosen field rather than replacing it. adjustedBaseValue and any other type
	/// leave the Vital unchanged.
	/// </summary>
	public void SetSpecialValue (string id, VITALVALUETYPE vitalValue, float val)
	{
		switch (vitalValue) 
		{
			case VITALVALUETYPE.baseValue:
				
				Params [id].BaseValue += val;	
				break;
			case VITALVALUETYPE.currentValue:
				
				Params [id].CurrentValue += val;	
				break;
		}

	}

    /// <summary>
    /// A missing id is logged and yields default(Vital) instead of throwing.
    /// </summary>
    public Vital ReturnVital(string id)
    {
        if (Params.ContainsKey(id))
        {
            return Params[id];
        }

        Debug.Log(id);
        return default(Vital);
    }

    /// <summary>
    /// Matches the exact string against traitsIds only; RandomTraitsIds is not searched.
    /// </summary>
    public bool CheckTraitExistance(string id)
    {
        if(traitsIds.Find(bj=>bj == id) != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
