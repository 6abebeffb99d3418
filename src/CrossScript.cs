/*
 * Shrinks the cross sprite to nothing in 0.1 seconds, then returns it to the DungeonMisc pool.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class CrossScript : MonoBehaviour
{

    [SerializeField] private tk2dSprite spr;

    public void End()
    {        
        var config = new GoTweenConfig()
         .setEaseType(GoEaseType.QuadIn)
             .onComplete( (Go_obj)=>{
            DestroyCross();
        })
                .vector3Prop("scale", new Vector3(0f, 0f, 0f), false);
        var t = new GoTween(spr, 0.1f, config);
        Go.addTween(t);
    }

    public void DestroyCross()
    {
        PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(transform);
        // Restores full scale so the pooled instance shows normally when spawned again.
        spr.scale = new Vector3(1,1,1);
    }
}
