/*
 * Base class with a virtual, empty CoEnable for subclasses to override.
 */
using System.Collections;
using UnityEngine;
using I2.Loc;

public class StartMenuHandler : MonoBehaviour
{
	public virtual void CoEnable(Hashtable hash)
	{
	}
}
