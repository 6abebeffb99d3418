// Stand-in for the Unity editor (UnityEditor): src/ names the namespace only (SydeLin/EnumFlagsFieldAttribute.cs; the ISD_* files only under UNITY_EDITOR) and calls nothing in it; this is the editor's drawer base that a PropertyAttribute pairs with, with no members.
namespace UnityEditor
{
	public abstract class PropertyDrawer { }
}
