using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif


[Serializable]
public class ISD_VariableListed {

	public bool IsOpen = true;
	public ISD_PlistValueTypes Type;

	public string DictKey = string.Empty;
	public string StringValue = string.Empty;
	public int IntegerValue = 0;
	public float FloatValue =  0f;
	public bool BooleanValue = true;

}
