/*
 * Keeps a static list of enabled receivers: each adds itself on enable and removes itself on
 * disable. The signal delegates start as empty handlers, so invoking them with no subscribers does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkillReciever : MonoBehaviour
{
	


	public System.Action<EventArgs> selfSignalAction = delegate (EventArgs args) {
		
	};

	public System.Action selfSignalOpenAction = delegate () {

	};

	public System.Action selfSignalCloseAction = delegate () {

	};

	public enum SKILLRECIEVERACTION
	{
		openup,
		closeup,
		hit
	}

	public static List<SkillReciever> SkillRecievers = new List<SkillReciever> ();

	void OnEnable(){

		SkillRecievers.Add (this);

	}

	void OnDisable(){

		SkillRecievers.Remove (this);
	}
}
