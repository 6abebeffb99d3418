/*
 * Stores a pooled effect ID with a spawn probability and, when asked, spawns that effect from the
 * pool_fx pool if a random roll passes.
 */
using PathologicalGames;
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class BlockEffects
{
    public string id;
    float chance;
    public BlockEffects(string id, float chance)
    {
        this.id = id;
        this.chance = chance;
    }


    public void PlayEffect(Vector3 pos)
    {
        if (chance >= UnityEngine.Random.value)
        {
                PoolManager.Pools["pool_fx"].Spawn(id, pos, Quaternion.identity);
        }
    }
}
