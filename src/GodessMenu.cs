using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The goddess's choice of blessings: a tap on one of the icons selects it, lit in full colour,
/// and greys the others. Reached through use while the menu is enabled.
/// </summary>
public class GodessMenu : MonoBehaviour
{
	public static GodessMenu use;

	[SerializeField]
	private List<IconGodessBuff> icons = new List<IconGodessBuff>();

	public IconGodessBuff selectedBlessing;

	void OnEnable()
	{
		use = this;
	}

	void OnDisable()
	{
		use = null;
	}

	public void SelectBlessing(IconGodessBuff icon)
	{
		selectedBlessing = icon;
		for (int i = 0; i < icons.Count; i++)
		{
			icons[i].UnCheck();
		}
		icon.Check();
	}
}
