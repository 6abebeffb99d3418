using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif


[Serializable]
public class ISD_Lib  {
	
	public string Name;
	public bool IsOptional = false;
	public bool IsOpen = true;

}
