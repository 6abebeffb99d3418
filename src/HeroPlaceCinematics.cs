/*
 * Plays the hero's landing cinematic when the "StartFallCinematic_Hero" message arrives. It
 * subscribes only while enabled. It drops the current HeroDummy to a set height and grows the
 * shadow. At the 0.4 s landing it shakes the camera and spawns a rock-hit effect, and at 0.65 s it
 * may cast a spell with a voice line.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using I2.Loc;
using PathologicalGames;

public class HeroPlaceCinematics : MonoBehaviour {


    [SerializeField]
    Transform transform_hero;
    [SerializeField]
    tk2dBaseSprite sprite_shadow;
    [SerializeField]
    float ypos = -75;

  
    

    void OnEnable() {
        Messenger.AddListener("StartFallCinematic_Hero", StartFallCinematic);
    }
    void OnDisable() {
        Messenger.RemoveListener("StartFallCinematic_Hero", StartFallCinematic);
    }

	/// <summary>
	/// Requires HeroDummy.Instance to be set. The fall uses QuadIn, so it speeds up, and it lasts
	/// exactly as long as the 0.4 s delay before the shake and effect.
	/// </summary>
	public void StartFallCinematic () {

        transform_hero = HeroDummy.Instance.transform;
        HeroDummy.Instance.SetDrawLayer(2, 2);
        SoundManager.PlaySFX("hero_jump");

        Go.to(transform_hero, 0.4f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(25, ypos, -50), false).setEaseType(GoEaseType.QuadIn));
        Go.to(sprite_shadow, 0.4f, new GoTweenConfig().vector3Prop("scale", new Vector3(1.3f, 1.3f,1), false).setEaseType(GoEaseType.SineIn));
        Go.Wait(this, 0.4f, (sobj)=> {
            // Integer Range with a maximum of 21 gives whole offsets from -20 to 20 on x and y.
            Go.to(Camera.main.transform, 0.34f, new GoTweenConfig().shake(new Vector3(UnityEngine.Random.Range(-20, 21), UnityEngine.Random.Range(-20, 21), 0), GoShakeType.Position, 1, false).setEaseType(GoEaseType.SineIn));
        });

        // Invoke looks up UseEfx by name, so renaming that method silently stops the effect.
        Invoke("UseEfx", 0.4f);

        Go.Wait(this, 0.65f, (obj)=> {

            Speak();
        
        });
	}



    void Speak() {
        
        // Half the time the hero plays the spell trigger and a random "Dungeon1" quote; otherwise
        // nothing happens.
        if (UnityEngine.Random.value < 0.5f)
           

        {

            HeroDummy.Instance.AnimationTrigger("spell");


            string rndID = DataController.CurrentData.current_hero.GetRandomQuoteID("Dungeon1");

            SoundManager.PlaySFX(rndID);



        }



    }

    void UseEfx() {

        // Takes a pooled instance, so its position and rotation are set again on every spawn.
        Transform instEfx = PoolManager.Pools["DungeonMisc_pool"].Spawn("CFX2_GroundRockHit Gray");
        instEfx.position = new Vector3(0, -380, -300);
        instEfx.localEulerAngles = new Vector3(300, 0, 0);

    }

   

    void Phrase() {

        List<string> dialogs = new List<string>();
        HeroSpec currentHero = DataController.CurrentData.current_hero;

        // The localized text holds several lines separated by '#'. One of them is picked at
        // random; the integer Range maximum is exclusive, so every index is valid.
        dialogs = ScriptLocalization.Get("Dialogs/" + currentHero.heroID + "_replics").Split('#').ToList<string>();


        GameObject _BlobPhrase = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Vector2[] size = { new Vector2(340, 120) };

        _BlobPhrase.GetComponent<BlobController>().INI(new string[]{ dialogs[UnityEngine.Random.Range(0, dialogs.Count)] }, size, new Vector3(0, -180, -310), BLOBPOINTER.down, 0, "gui");

        _BlobPhrase.GetComponent<BlobController>().EndByTime(1f);
        HeroDummy.Instance.PlayAnimation("attack");
    }
}
