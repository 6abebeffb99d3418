using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif


[Serializable]
public class ISD_Framework  {

	public string Name;
	public bool IsOptional = false;
	public bool IsOpen = true;

}
