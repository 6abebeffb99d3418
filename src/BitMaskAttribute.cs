/*
 * Property attribute that stores a type given at construction, for an editor drawer to read.
 */
using UnityEngine;

public class BitMaskAttribute : PropertyAttribute {
	public System.Type propType;
	public BitMaskAttribute(System.Type aType) {
		propType = aType;
	}
}
