/*
 * Base-value fraction for a Vital, and the one-argument constructor leaves id null.
 */
using UnityEngine;

public class VitalModifier { 
	public string id; 
	public float val;
	public VitalModifier(string id, float val) { 
		this.id = id;this.val = val;
	}
	public VitalModifier(float val) { 
		this.val = val;
	}
}
