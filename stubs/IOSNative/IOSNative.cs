// Stand-in for the iOS native plug-in (IOSNativeSettings, IOSNativeUtility, IOSNativePopUpManager, IOSSocialManager,
// ISN_Result, ISD_PlistValueTypes): no device here, so popups and shares are only logged and remembered.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSNativeSettings
{
	public static IOSNativeSettings Instance = new IOSNativeSettings();

	public bool DisablePluginLogs;
}

public static class IOSNativeUtility
{
	// There is no native preloader on this platform to hide.
	public static void HidePreloader()
	{
	}
}

public static class IOSNativePopUpManager
{
	public static List<string> Shown = new List<string>();

	public static void showMessage(string title, string message)
	{
		Shown.Add(title + ": " + message);
		Debug.Log("[iOS popup] " + title + ": " + message);
	}
}

public class ISN_Error
{
	public int Code;
	public string Description;

	public ISN_Error(int code, string description)
	{
		Code = code;
		Description = description;
	}
}

public class ISN_Result
{
	public ISN_Error Error;

	public ISN_Result(ISN_Error error)
	{
		Error = error;
	}

	public bool IsSucceeded { get { return Error == null; } }
}

// Kinds of value a plist entry holds, after ISD_VariableListed's value fields.
public enum ISD_PlistValueTypes
{
	String,
	Integer,
	Float,
	Boolean
}

public class IOSSocialManager : MonoBehaviour
{
	public static event Action<ISN_Result> OnFacebookPostResult = delegate { };
	public static event Action<ISN_Result> OnTwitterPostResult = delegate { };
	public static event Action<ISN_Result> OnInstagramPostResult = delegate { };
	public static event Action<ISN_Result> OnMailResult = delegate { };

	public string LastSharedText;
	public Texture2D LastSharedImage;

	// The share sheet needs a device; the request is remembered and nothing is posted.
	public void ShareMedia(string text, Texture2D image)
	{
		LastSharedText = text;
		LastSharedImage = image;
		Debug.Log("[iOS share] no share sheet on this platform: " + text);
	}
}
