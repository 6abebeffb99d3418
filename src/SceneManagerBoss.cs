/*
 * Runs a boss encounter. INI schedules the intro with timed waits, then unblocks input and starts
 * spawning elements, showing the tutorial first if the boss_tutorial state is set. CoSpawnElements
 * keeps spawning pooled elements at two points, with a pace set by stage. BossHitButton calls the
 * three event methods. hitsCounter is a combo that raises hero damage, resets when the boss
 * attacks and is pushed to the HP bar. WinBossHandler stops spawning and opens the portal floor.
 */
using System.Collections;
using System; 
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public delegate void SceneManagerBossDelegate();

public class SceneManagerBoss : MonoBehaviour {

	[SerializeField]private List<Transform> spawnPoints = new List<Transform>();
	[SerializeField]private List<GameObject> joysticks = new List<GameObject>();
    /// <summary>
    /// Spawn intervals in seconds, indexed by stage, so stage must stay between 0 and 2.
    /// </summary>
    float[] timers = {1.3f, 1f, 0.85f};
    public int stage;

    float _hitsCounter;

    public float hitsCounter
    {
        set
        {
            _hitsCounter = value;
            // Every write updates the HP bar, so BossObjectScript must already be set by INI.
            BossObjectScript.BossHpBarHandler.UpdateMod(_hitsCounter);            
        }

        get
        {
            return _hitsCounter;
        }

    }

    public static SceneManagerBoss Instance;
    /// <summary>
    /// Starting with empty delegates lets the events be raised without null checks. OnDisable
    /// resets them, which drops every subscriber.
    /// </summary>
    public static event SceneManagerBossDelegate StartEvent = delegate { };
    public static event SceneManagerBossDelegate FinishEvent = delegate { };
    	
    public BaseBossGameObject BossObjectScript;
    public bool SpawnElements = true;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
        StartEvent = delegate { };
        FinishEvent = delegate { };
    }



    void ActivateJoysticks()
	{
		for(var i=0;i<joysticks.Count;i++)
			joysticks[i].SetActive(true);
	}

    IEnumerator CoSpawnElements()
	{
		while(true)
		{
            // This branch makes no spawn.
            if (!SpawnElements)
            {
                yield return 0;
            }
				else if(UnityEngine.Random.value <= 0.05f)
				{
						PoolManager.Pools["Objects"].Spawn("BossElement", spawnPoints[0].position, Quaternion.identity).GetComponent<BossElement>().INI();
						PoolManager.Pools["Objects"].Spawn("BossElement", spawnPoints[1].position, Quaternion.identity).GetComponent<BossElement>().INI();
				}
				else
				if (UnityEngine.Random.value <= 0.5f)
				{
						PoolManager.Pools["Objects"].Spawn("BossElement", spawnPoints[0].position, Quaternion.identity).GetComponent<BossElement>().INI();
				}
				else
				{
						PoolManager.Pools["Objects"].Spawn("BossElement", spawnPoints[1].position, Quaternion.identity).GetComponent<BossElement>().INI();
				}
				// Reached after every branch, including the paused one. At stage 1 spawns come 1 s
				// apart.
				yield return new WaitForSeconds(timers[stage]);
		}
	}

    public void HeroAttackEvent()
    {
        HeroDummy.Instance.AnimationTrigger("Attacking_event");

		bool isCritical = false;
        float damageVal = 1f;

		// Damage is 1 + hitsCounter × 0.01, rounded. Mathf.Round sends .5 to the even number, so
		// 49 hits give 1, 50 give 2, 150 give 2 (2.5) and 151 give 3.
		var coef = hitsCounter * 0.01f;
		damageVal += 1 * coef;
		float finalDamage = Mathf.Round(damageVal);

        // Damage lands after 0.1 s, but the combo rises right away, so fast taps each use the
        // value current at their tap.
        Go.Wait(this, 0.1f, delegate
        {
			BossObjectScript.GetDamage(finalDamage, isCritical);
        });

        hitsCounter++;
    }

    public void BossAttackEvent()
    {
        // A boss attack breaks the combo before it lands.
        hitsCounter = 0;
        BossObjectScript.Attack();
    }

    public void HealHeroEvent()
    {
        HeroDummy.Instance.AnimationTrigger("spell");
        PoolManager.Pools["pool_fx"].Spawn("effect_itemUse", HeroDummy.Instance.transform.position + new Vector3(-10f, 100f, -50f), Quaternion.identity);
        HeroDummy.Instance.BlinkHero();
        // Heals 5% of base HP, so a base of 80 gives +4.
        var iniVal = ObjectHero.Instance.ReturnVital("HP").BaseValue * 0.05f;
        ObjectHero.Instance.HP_VAL +=iniVal;
    }

    public void WinBossHandler()
    {
        // Unsubscribe so the win sequence runs only once.
        GameController.Instance.KillBossEvent -= WinBossHandler;
        SpawnElements = false;
        FinishEvent();
        Transform UpperGui = GameObject.FindGameObjectWithTag("guiUpBar").transform;

        // Timeline: after 0.5 s the top bar slides down, after 0.9 s the portal floor is
        // generated, after 1.2 s it opens, and after 1.7 s the portal on field block [2,2] is
        // activated.
        Go.Wait(this, 0.5f, delegate (AbstractGoTween objF3)
        {
            Go.to(UpperGui, 0.5f, new GoTweenConfig().localPosition(new Vector3(0, -150, 0), true).setEaseType(GoEaseType.SineOut));
        });

        Go.Wait(this, 0.9f, delegate (AbstractGoTween waitobj)
        {
            GameController.Instance.dungeonLevel.GenerateCustomFloor(DungeonLevel.fieldMaskBossPortal);
        });

        Go.Wait(this, 1.2f, delegate (AbstractGoTween waitobj)
        {
                GameController.Instance.OpenFloorManual(DungeonLevel.fieldMaskBossPortal);
		});

        if (!GlobalController.Instance.isPax)
        {
            Go.Wait(this, 1.7f, delegate (AbstractGoTween waitobj)
            {
                Block.fieldBlocks[2, 2].childObject.GetComponent<HexPortal>().ActivatePortal();
            });
        }else
        {
            Go.Wait(this, 1.7f, delegate (AbstractGoTween waitobj)
            {
                Block.fieldBlocks[2, 2].childObject.GetComponent<HexPortal>().ActivatePortalEndlessMode();
            });
        }
    }

    public void INI(GameObject obj, float initializeHpBarTime = 4f, float appearBoss = 1.6f)
    {
        GameController.Instance.gameMode = GAMEMODE.bossLevel;

        // Item and skill buttons stay blocked for the intro and are unblocked in the last wait
        // below.
        ControllerItemsMenu.Instance.isButtonBlocked = true;
        ControllerSkills.Instance.isButtonBlocked = true;

        Transform UpperGui = GameObject.FindGameObjectWithTag("guiUpBar").transform;
        
        obj.gameObject.SetActive(true);
        // Must be assigned before the scheduled waits and the hitsCounter setter use it.
        BossObjectScript = obj.GetComponentInChildren<BaseBossGameObject>();
        GameController.Instance.KillBossEvent += WinBossHandler;
        BossObjectScript.SetPlace();

        Go.Wait(this, 0.2f, delegate (AbstractGoTween objF)
        {
            BossObjectScript.SetShadow();
        });

        // With the defaults, the shadow appears at 0.2 s, the bar slides up at 0.6 s, the boss
        // appears at 1.6 s, the HP bar starts at 4 s, the quote plays at 5.5 s, and input opens at
        // 7 s.
        Go.Wait(this, appearBoss, delegate (AbstractGoTween objF2)
        {
            BossObjectScript.Appear();
        });

        Go.Wait(this, 0.6f, delegate (AbstractGoTween objF3)
        {
            Go.to(UpperGui, 0.5f, new GoTweenConfig().localPosition(new Vector3(0, 150, 0), true).setEaseType(GoEaseType.SineOut));
        });


        Go.Wait(this, initializeHpBarTime, delegate (AbstractGoTween objF4)
        {
            BossObjectScript.InitializeHealthBar();
        });

        Go.Wait(this, initializeHpBarTime+1.5f, delegate (AbstractGoTween objF5)
        {
            HeroDummy.Instance.PlayTextQuote("Dialogs/dialog_heroStumblesBoss", "Attacking_event");
        });

        Go.Wait(this, initializeHpBarTime+3f, delegate (AbstractGoTween _obj)
        {
            InputBossCow.Instance.SetAttackAllowance();
            ControllerItemsMenu.Instance.isButtonBlocked = false;
            ControllerSkills.Instance.isButtonBlocked = false;
            CheckTutorial();
        });

        // Raised immediately, before any of the scheduled waits run.
        StartEvent();
    }

    void CheckTutorial()
    {
        // The state defaults to true, so the tutorial shows on the first encounter and is then
        // switched off. StartSpawnElements is passed to the tutorial as its callback.
        if(DataController.CurrentData.GetGameState("boss_tutorial", true))
        {
            GameObject tuttl =  Instantiate(Resources.Load("BossTutorial"), new Vector3(0, 0, -10), Quaternion.identity) as GameObject;
            tuttl.GetComponent<BossTutorial>().INI(StartSpawnElements);
            DataController.CurrentData.SetGameState("boss_tutorial", false);
        } else
        {
            Go.Wait(this, 0.5f, delegate (AbstractGoTween objF6)
            {
                StartCoroutine(CoSpawnElements());
            });
        }
    }

    void StartSpawnElements()
    {
        // Spawning starts 1 s after the callback.
        Go.Wait(this, 1f, delegate (AbstractGoTween objF6)
        {
            StartCoroutine(CoSpawnElements());
        });
    }
}
