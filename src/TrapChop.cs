/*
 * A chained chomper trap tied to a dungeon grid cell. Once opened, it keeps lunging its chopper to
 * random nearby offsets and pulling it back, laying pooled chain links from the platform on the
 * way out and popping them on the way back. StartMovingAround, MoveBack and the two link updaters
 * form a loop driven by tween callbacks, and they share objLinks, stepLink, timerChain and
 * chainHandleDelay. Each block tap counts the timer down, and at zero the trap removes itself. If
 * the block being opened is a neighbour marked in the discover mask, the chopper bites toward the
 * hero, deals damage and then destroys the trap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrapChop : ParentObject {
    
    [SerializeField]
    tk2dTextMesh tmesh_timer;
    [SerializeField]
    List<SpriteRenderer> sprites;
    [SerializeField]
    Stack<Transform> objLinks = new Stack<Transform>();
    [SerializeField]
    Transform obj_chopper;
    [SerializeField]
    Transform obj_platform;
    [SerializeField]
    Animator anim;

    [SerializeField]
    float min_X = 30;
    [SerializeField]
    float max_X = 60;
    [SerializeField]
    float min_Y = 30;
    [SerializeField]
    float max_Y = 60;

    /// <summary>
    /// Taps left before the trap removes itself; DoTimer counts it down and shows it in
    /// tmesh_timer.
    /// </summary>
    int timer = 5;

    int chainAmounts = 0;
    /// <summary>
    /// chainHandleDelay is the number of seconds between spawning or popping links:
    /// 0.2/chainAmounts on the way out and 0.4/chainAmounts on the way back. timerChain adds up
    /// frame time against it, and stepLink is the distance of the next link from the platform.
    /// </summary>
    float chainHandleDelay = 0;
    float timerChain;
    float stepLink;

    /// <summary>
    /// Unit vector from the lunge target back toward the platform; each link after the first is
    /// placed by stepping against it from the platform.
    /// </summary>
    Vector3 direction;
    /// <summary>
    /// isHidden stops MoveBack from restoring sorting layer 1 after the floor ends; isHitting makes
    /// Kill do nothing once a bite has started.
    /// </summary>
    bool isHidden;
    bool isHitting;

    public override void OpenAction()
    {
        base.OpenAction();
        
        // The tip menu opens only the first time, because the flag is saved right after it is
        // shown.
        bool hadTip = DataController.CurrentData.GetGameState("tip_chomper", false);
        if (!hadTip)
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_chomper");
            DataController.CurrentData.SetGameState("tip_chomper", true);
        }

        tmesh_timer.text = timer.ToString();
        StartMovingAround();

        // OnDisable removes these handlers; HitHero and Hide also remove their own handler early.
        Block.GlobalBlockOpenEvent += ChomperWarden;
        GameController.Instance.BlockTap += DoTimer;
        GameController.Instance.EndFloorEvents += Hide;
    }

    void Hide()
    {
        isHidden = true;
        // Links and sprites drop to sorting layer 0, order 40, and isHidden keeps MoveBack from
        // raising the sprites back to layer 1.
        foreach (Transform link in objLinks.ToArray())
        {
            tk2dBaseSprite spr = link.GetComponent<tk2dBaseSprite>();
            spr.renderer.sortingLayerID = 0;
            spr.SortingOrder = 40;
        }
        for (int i = 0; i < sprites.Count; i++)
        {
            if (sprites[i] != null)
            {
                sprites[i].sortingLayerID = 0;
                sprites[i].sortingOrder = 40;
            }
        }

        GameController.Instance.EndFloorEvents -= Hide;
    }

    void StartMovingAround(bool isKilling = false)
    {
        // This branch ends the loop; it runs when MoveBack completes after a bite.
        if (isKilling)
        {
            PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("efx_mobDeath", transform.position - new Vector3(0,10,0), Quaternion.identity);
            foreach (Transform link in objLinks)
            {
                PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(link);
            }
            Destroy(gameObject);
            return;
        }
        float timeToGo = UnityEngine.Random.Range(1, 4.0f);
        // Both axes share one sign, so the chopper lunges only up-right or down-left, and
        // localScale.x turns it to face that way.
        float dir = UnityEngine.Random.value >= 0.5f ? 1 : -1;
        float newX = UnityEngine.Random.Range(min_X, max_X) * dir;
        float newY = UnityEngine.Random.Range(min_Y, max_Y) * dir;
        
        // Links from the previous lunge go back to the pool before a new empty stack is made.
        foreach (Transform link in objLinks)
        {
            PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(link);
        }
        objLinks = new Stack<Transform>();
        stepLink = 0;

        float distanceBetweenPlat = Vector3.Distance(obj_platform.localPosition, obj_platform.localPosition + new Vector3(newX, newY, 0));
        // With the default ranges the offset length lies between about 42.4, for (30,30), and
        // 84.9, for (60,60). Either way distance/60 rounds to 1, so chainHandleDelay is 0.2
        // seconds.
        chainAmounts = Mathf.RoundToInt(distanceBetweenPlat / 60);
        chainHandleDelay = 0.2f / (float)chainAmounts;

        direction = (obj_platform.localPosition - (obj_chopper.localPosition + new Vector3(newX, newY, 0))).normalized;
        
        // After a random 1–4 s wait, the first tween moves the chopper by the offset (relative)
        // over 0.2 s and then hands off to MoveBack. The second tween changes no property; it only
        // calls UpdateChainLinks every frame for 0.3 s after the same wait.
        Go.to(obj_chopper, 0.2f, new GoTweenConfig().onIterationStart((AbstractGoTween _obj) => { obj_chopper.localScale = new Vector3(1 * dir, 1, 1); })
            .onComplete((AbstractGoTween _obj) => { MoveBack(); })
            .localPosition(new Vector3(newX, newY, 0), true)
            .setEaseType(GoEaseType.SineOut)
            .setDelay(timeToGo)
            );

        Go.to(obj_chopper, 0.3f, new GoTweenConfig()
            .onUpdate((AbstractGoTween _obj) => { UpdateChainLinks(); })
            .setDelay(timeToGo)
            );
    }

    void StartMovingToGoal(Vector3 to)
    {
        // Stops any lunge or retract in progress, then rebuilds the chain as StartMovingAround
        // does, but in world space toward the given point.
        Go.killAllTweensWithTarget(obj_chopper);

        foreach (Transform link in objLinks)
        {
            PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(link);
        }

        float dir = 1;
        // The chopper faces left when the target lies left of the platform.
        if (to.x < obj_platform.position.x)
        {
            dir = -1;
        }

        objLinks = new Stack<Transform>();
        stepLink = 0;

        float distanceBetweenPlat = Vector3.Distance(obj_platform.position, to);
        chainAmounts = Mathf.RoundToInt(distanceBetweenPlat / 60);
        chainHandleDelay = 0.2f / (float)chainAmounts;

        direction = (obj_platform.position - to).normalized;
        
        // Non-relative, so the chopper goes to the absolute world position. MoveBack(true) later
        // sends StartMovingAround down its killing branch.
        Go.to(obj_chopper, 0.2f, new GoTweenConfig().onIterationStart((AbstractGoTween _obj) => { obj_chopper.localScale = new Vector3(1 * dir, 1, 1); })
            .onComplete((AbstractGoTween _obj) => { MoveBack(true); })
            .position(to, false)
            .setEaseType(GoEaseType.SineOut)
            .setDelay(0.1f)
            );

        Go.to(obj_chopper, 0.3f, new GoTweenConfig()
            .onUpdate((AbstractGoTween _obj) => { UpdateChainLinks(); })
            .setDelay(0.1f)
            );
    }

    void UpdateChainLinks()
    {
        // Spawns at most one link per call, once timerChain passes chainHandleDelay, so how many
        // links appear during the 0.3 s tween depends on the frame rate.
        timerChain += Time.deltaTime * 1;
        if (timerChain >= chainHandleDelay)
        {
            float newY = stepLink;
            Vector3 newPositon = new Vector3(0,0,0);
            
            // The first link sits on the platform itself. Later links are stepLink units back
            // along direction and 20 units higher: the second at 60, the third at 120.
            if (objLinks.Count == 0)
            {
                newPositon = obj_platform.position;
            }
            else
            {
                newPositon = obj_platform.position - (direction * newY) + new Vector3(0, 20, 0);
            }
            
            timerChain = 0;
            stepLink += 60;

            Transform link = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("chopperLink", newPositon, Quaternion.identity);
            objLinks.Push(link);
            // Only the first link pulses; its scale is tweened relatively and ping-pongs back over
            // two iterations.
            if (objLinks.Count == 1)
            {
                Go.to(link, 0.2f, new GoTweenConfig().setIterations(2, GoLoopType.PingPong)
                .setEaseType(GoEaseType.SineInOut)
                .scale(0.1f, true)
                );
            }
        }
    }

    void KillChainLinks()
    {
        timerChain += Time.deltaTime * 1;
        // Pops one link per delay while retracting; a link that is already inactive is popped
        // without being despawned again.
        if (timerChain >= chainHandleDelay)
        {
            timerChain = 0;
            if (objLinks.Count > 0)
            {
                Transform link = objLinks.Pop();
                if (link.gameObject.activeSelf)
                {
                    PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(link);
                }
            }
        }
    }

    void MoveBack(bool isBiting = false)
    {
        string[] op = { "metal_ball_aggro_01", "metal_ball_aggro_02" };
        SoundManager.PlaySFX(op[UnityEngine.Random.Range(0, op.Length)]);
        SoundManager.PlaySFX("metal_ball_return");
        // Links are popped half as fast as they were laid.
        chainHandleDelay = 0.4f / (float)chainAmounts;
        // Only a normal lunge shakes at its end; a bite skips the shake.
        if (!isBiting)
        {
            Go.to(obj_chopper, 0.2f, new GoTweenConfig()
                .shake(new Vector3(3, 3, 0), GoShakeType.Position, 1, false)
                .setEaseType(GoEaseType.BackIn)
                );
        }
        // Pulls the chopper back to the local origin while popping links each frame. On completion
        // the loop either starts a new lunge or, after a bite, destroys the trap.
        Go.to(obj_chopper, 0.4f, new GoTweenConfig()
            .onComplete((AbstractGoTween _obj) => { StartMovingAround(isBiting); })
            .localPosition(new Vector3(0, 0, 0))
            .setEaseType(GoEaseType.SineIn)
            .setDelay(0.31f)
            .onUpdate((AbstractGoTween _obj) => { KillChainLinks(); })
            .setDelay(0.65f)
            );

        // Sprites return to sorting layer 1 after about 0.41 s unless the floor has ended.
        Go.Wait(this, 0.41f, (obj) => { if(!isHidden)  for (int i = 0; i < sprites.Count; i++) {sprites[i].sortingLayerID = 1; } });
    }

    void ChomperWarden(Block b)
    {
        // Scans the 3×3 cells around the trap's parent: mask cell [i,j] maps to offset (i-1, j-1),
        // so i=0, j=2 on parent (4,2) checks cell (3,3).
        int[,] mask = DungeonLevel.Instance.discoverMask;
        int x = 0, y = 0;
        for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++)
            {
                if (mask[i, j] == 1)
                {
                    x = parent.x + i - 1;
                    y = parent.y + j - 1;
                    // fieldBlocks is indexed [y,x] after a bounds check. A bite starts only when
                    // the block being opened is that neighbour and is not yet in the opened state.
                    if (x < DungeonLevel.XSIZE && x >= 0 && y < DungeonLevel.YSIZE && y >= 0 && Block.fieldBlocks[y, x] != null)
                        if (Block.fieldBlocks[y, x] == b && b.BLOCKSTATE != DUNGEONBLOCKSTATE.opened)
                        { HitHero(); isHitting = true; }
                }
            }
        
    }

    void HitHero()
    {
        // Unsubscribing first means later block openings cannot start a second bite.
        Block.GlobalBlockOpenEvent -= ChomperWarden;

        for (int i = 0; i < sprites.Count; i++)
        {
            sprites[i].sortingOrder = 3;
        }

        // The bite aims at world point (0,-400,0). The Bite trigger at 0.2 s and the damage at 0.3
        // s follow the 0.1 s delay plus the 0.2 s move.
        StartMovingToGoal(new Vector3(0, -400, 0));
        Go.Wait(this, 0.2f, (_obj) =>
        {
            anim.SetTrigger("Bite");
        });

        SoundManager.PlaySFX("metal_ball_attack");
        Go.Wait(this, 0.3f, (_obj) =>
        {
            // Damage scales with depth as ceil(currentFloor / floorAmount × 10), clamped to 3..10.
            // For example, floor 15 of 20 gives 7.5, rounded up to 8, and floor 4 of 20 gives 2,
            // raised to 3.
            int floor = Mathf.Clamp(Mathf.CeilToInt(System.Convert.ToSingle(GameController.Instance.dungeonLevel.currentFloor) / System.Convert.ToSingle(GameController.Instance.dungeonLevel.floorAmount) * 10f), 3, 10);
            int level = floor;
            ObjectHero.Instance.RecieveDamageAction(new AttackData(level, ELEMENT.phys, 0f, new List<MODIFIERTYPE>(), null));
        });
    }

   protected override void OnDisable()
   {
       ClickEvent -= ClickAction;
       Block.GlobalBlockOpenEvent -= ChomperWarden;

       GameController.Instance.BlockTap -= DoTimer;
       GameController.Instance.EndFloorEvents -= Hide;

   }

   void DoTimer()
   {
       // Counts down to -1 and stays there; every tap at or below zero schedules another Kill 0.2
       // s later.
       if (timer != -1)
        timer--;
       tmesh_timer.text = timer.ToString();
       Go.to(tmesh_timer, 0.1f, new GoTweenConfig()
        .vector3Prop("scale", new Vector3(1.2f, 1.2f, 1.2f))
        .setIterations(2, GoLoopType.PingPong)
        .setEaseType(GoEaseType.SineOut));

       if (timer <= 0 )
       {
           Go.Wait(this, 0.2f, (obj) => { Kill(); });
       }
   }

   void Kill()
   {
       // A biting trap is left to destroy itself through MoveBack's killing branch.
       if (isHitting)
           return;

       PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("efx_mobDeath", transform.position - new Vector3(0, 10, 0), Quaternion.identity);
       foreach (Transform link in objLinks)
       {
           PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(link);
       }
       Destroy(gameObject);
   }

}
