/*
 * Flat amount added to a Vital, keyed by id, and the one-argument constructor uses the id
 * "generic".
 */
using UnityEngine;
using PathologicalGames;

public class VitalBuff {
	//fields
	public string id;
	public float val;
	//constructor
	public VitalBuff() { }
	public VitalBuff(string id, float val) {
		this.id = id;
		this.val = val;
	}
    public VitalBuff(float val)
    {
        this.id = "generic";
        this.val = val;
    }
}
