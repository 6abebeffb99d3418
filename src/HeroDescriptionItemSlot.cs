/*
 * Holds only a private three-value direction enum, with no behaviour.
 */
using UnityEngine;


public class HeroDescriptionItemSlot : MonoBehaviour
{
	enum MOVETO
	{
		left,
		center,
		right
	}
}
