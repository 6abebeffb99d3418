/*
 * Holds global settings that do not belong to any save slot, serialized to JSON with Newtonsoft
 * and stored by ES2 under one tagged key. The static Instance is the shared copy. Load either
 * replaces it with a deserialized object and copies selected fields into this one, or makes this
 * object the instance when nothing is saved. Setting musicPower or soundPower also updates the
 * matching mute flag and SoundManager, and Load pushes the saved volumes and mutes to
 * SoundManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using DG.Tweening;

public class GlobalData
{
	public bool isShowcase							= false;

	public bool isMusicMute     					= false;
	public bool isSoundMute     					= false;
	public int previousRunProgression				= 0;
	public bool uploadedBetaKeys					= false;
    public List<string> betaKeys                    = new List<string>();

	public int keysNeed                             = 1;

	public bool TwitchAutoConnect                   = false;
	public string TwitchUser                        = null;
	public string TwitchOauth                       = null;
	public string TwitchChannel                     = null;


	/// <summary>
	/// A value of -1 means no seed yet. Save and Load replace it with an integer from 1 to 999998.
	/// </summary>
	public int RandomIDSeed							= -1;
	public string nameID							= string.Empty;


	public bool isAlternativeUI     				= false;
    public bool isFullScreen                        = false;

	public LANGS CurrentLanguage       				= 0;

	private int _musicPower = 10; //should be devided on 10 before using
	[JsonProperty(Order = -2)] // written first, so a saved mute is read after it
	public  int musicPower
	{
		get { return _musicPower; }
		set 
		{
			_musicPower = value;
			// Zero power counts as mute and any other value unmutes. This also runs when JSON
			// assigns the property during Load.
			if (_musicPower == 0)
				isMusicMute = true;
			else
				isMusicMute = false;

			SoundManager.MuteMusic(isMusicMute);
		}
	}

	private int _soundPower = 10; //should be devided on 10 before using
	[JsonProperty(Order = -2)] // written first, so a saved mute is read after it
	public  int soundPower
	{
		get { return _soundPower; }
		set 
		{
			_soundPower = value;
			if (_soundPower == 0)
				isSoundMute = true;
			else
				isSoundMute = false;
			
			SoundManager.MuteSFX(isSoundMute);
		}
	}

	public static GlobalData Instance;

	public void Save()
	{
        if (RandomIDSeed == -1)
            RandomIDSeed = UnityEngine.Random.Range(1, 999999);

        // The whole object, including its public fields and both power properties, becomes one
        // JSON string.
        string jsonData         = JsonConvert.SerializeObject(this);
        ES2.Save(jsonData,      string.Format("global.rw?tag=DataGlobalStatistics"));
	}

	public void Load()
	{        
        // if existed
        if (ES2.Exists("global.rw?tag=DataGlobalStatistics"))
        {
            string jsonData             = ES2.Load<string>("global.rw?tag=DataGlobalStatistics");
            // Instance now points at the deserialized object rather than this one, so this object
            // only receives the fields copied below.
            GlobalData.Instance         = JsonConvert.DeserializeObject<GlobalData>(jsonData);

            isAlternativeUI         = GlobalData.Instance.isAlternativeUI;
            betaKeys                = new List<string>(GlobalData.Instance.betaKeys);
            uploadedBetaKeys        = GlobalData.Instance.uploadedBetaKeys;

            RandomIDSeed            = GlobalData.Instance.RandomIDSeed;
            nameID                  = GlobalData.Instance.nameID;

            TwitchAutoConnect       = GlobalData.Instance.TwitchAutoConnect;
            TwitchUser              = GlobalData.Instance.TwitchUser;
            TwitchOauth             = GlobalData.Instance.TwitchOauth;
            TwitchChannel           = GlobalData.Instance.TwitchUser;

            keysNeed                = GlobalData.Instance.keysNeed;

            // alternative UI version always true
            isAlternativeUI         = true;
            AdvanceSingleton<GlobalController>.Instance.isAlternativeGui = GlobalData.Instance.isAlternativeUI;

            // Power times 10 times 0.01 equals power divided by 10, so a power of 7 becomes a
            // volume of 0.7.
            SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
            SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 10 * 0.01f);

            SoundManager.MuteMusic(GlobalData.Instance.isMusicMute);
            SoundManager.MuteSFX(GlobalData.Instance.isSoundMute);
        }
        else
        {
            // Without a save, this object becomes the instance and keeps its defaults.
            GlobalData.Instance = this;

            if (RandomIDSeed == -1)
                RandomIDSeed         = UnityEngine.Random.Range(1, 999999);
        }
	}
}
