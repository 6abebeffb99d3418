/*
 * Event arguments naming which of three hero stats to redraw.
 */
using UnityEngine;
using System;

public class UiBarEventArgs : EventArgs
{

	public enum UTYPE
	{
        hp,
        at,
        sh
    }

    public UTYPE uType;

    public UiBarEventArgs(UTYPE uType)
    {
        this.uType = uType;
    }
}
