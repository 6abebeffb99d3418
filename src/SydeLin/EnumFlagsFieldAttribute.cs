/*
 * Property attribute with no data, used only to mark a field.
 */
using UnityEditor;
using UnityEngine;

namespace SydeLin
{
	public class EnumFlagsFieldAttribute : PropertyAttribute
	{
		public EnumFlagsFieldAttribute() { }
	}
}
