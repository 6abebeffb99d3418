/*
 * Runs when its creature is destroyed with special abilities allowed. It marks the closed blocks
 * around the creature's parent that match monsterBlockMask1, spawning one efx_miasma effect per
 * block. Opening a marked block stops that block's effect, costs the hero 2 HP and applies Blight.
 * Each TurnEvent counts toward maxTurns, and reaching it clears every effect. Floor end detaches
 * all three handlers and clears them too.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class MiasmaTrait : MonoBehaviour {

    int currentTurn = 0;
    int maxTurns = 3;

    /// <summary>
    /// Index-aligned with Effects: entry i here belongs to effect i there, so any removal must hit
    /// both lists at the same index.
    /// </summary>
    List<Block> blocksMiasma;
    List<CFX_AutoDestructShuriken> Effects = new List<CFX_AutoDestructShuriken>();

    void Awake()
    {
        GetComponent<ObjectCore>().GetDestroyed += ToxicPuk;
    }

    void ToxicPuk(ObjectCore c)
    {
        if (!c.AllowSpecialAbilities()) return;
        blocksMiasma = c.GetComponent<ParentObject>().parent.ReturnClosedBlocksByMask(GlobalController.monsterBlockMask1);
        for (int i = 0; i < blocksMiasma.Count; ++i)
        {
            var efx = Instantiate(Resources.Load("efx_miasma"), blocksMiasma[i].transform.position, Quaternion.identity) as GameObject;

            Effects.Add(efx.GetComponent<CFX_AutoDestructShuriken>());
        }
        // Handlers are attached only after both lists are filled, since CheckIfMiasma and
        // KillAllMiasmas read them.
        GameController.Instance.TurnEvent += MakeTurn;
        GameController.Instance.EndFloorEvents += ClearMiasmas;
        GameController.Instance.OpenBlockEvents += CheckIfMiasma;
    }

    void CheckIfMiasma(Block b)
    {
        if (!blocksMiasma.Contains(b)) return;
        Block openBlock = blocksMiasma.Find(_b => _b.id == b.id);
        for (int i = 0; i < blocksMiasma.ToArray().Length; i++)
        {
            if (openBlock == blocksMiasma[i])
            {
                int c = i;
                // Stops the effect first, then removes both entries at the same index to keep the
                // lists aligned.
                Effects[c].StopAndWait();
                blocksMiasma.RemoveAt(c);
                Effects.RemoveAt(c);
                ObjectHero.Instance.HP_VAL -= 2;
                ObjectHero.Instance.AddEffect("Blight", 100, 4);
            }
        }
    }

    void PukHandler()
    {
    }

    void ClearMiasmas()
    {
        GameController.Instance.TurnEvent -= MakeTurn;
        GameController.Instance.EndFloorEvents -= ClearMiasmas;
        GameController.Instance.OpenBlockEvents -= CheckIfMiasma;

        KillAllMiasmas();
    }

    void MakeTurn()
    {
        currentTurn += 1;
        // With maxTurns 3, the third TurnEvent clears the miasma. Only the turn handler is
        // detached here; the block and floor handlers stay until ClearMiasmas.
        if (currentTurn >= maxTurns)
        {
            GameController.Instance.TurnEvent -= MakeTurn;
            KillAllMiasmas();
        }
    }

    void KillAllMiasmas()
    {
        for (int i = 0; i < blocksMiasma.ToArray().Length; i++)
        {
            Effects[i].StopAndWait();
        }
        // Both lists are emptied, so a later block opening finds nothing and returns at the
        // Contains check.
        blocksMiasma.Clear();
        Effects.Clear();
    }

    void DecreaseHealth(Block b)
    {
        int index = 0;

        for (int i = 0; i < blocksMiasma.Count; i++)
        {
            if (b != blocksMiasma[i]) continue;
            index = i;
            break;
        }

        if (Effects.Count < index)
        {
            Effects[index].StopAndWait();
            blocksMiasma.RemoveAt(index);
            Effects.RemoveAt(index);
            ObjectHero.Instance.HP_VAL -= 2;
            ObjectHero.Instance.AddEffect("Blight", 100, 4);
        }
    }
}
