using UnityEngine;

/// <summary>
/// Base of the bars UiMonsterBehaviour shows with a monster. It keeps the base HP the bar measures
/// against; drawing is left to the subclasses, and DestroyBar removes the bar.
/// </summary>
public class MonsterUiBar : MonoBehaviour
{
    protected float baseValue_hp;

    public virtual void INI(float baseValue_hp, float baseValue_at, MONSTERTYPE type, ELEMENT elem = 0)
    {
        this.baseValue_hp = baseValue_hp;
    }

    public virtual void SetName(string nameID)
    {

    }

    public virtual void SetPosition(float extraY = 0)
    {

    }

    public virtual void RefreshBar(float atValue, float hpValue)
    {

    }

    public virtual void RenderHP(float val)
    {

    }

    public virtual void RenderAT(float val, float baseValue_at)
    {

    }

    public virtual void ChangeLayer(int layerID, int layerOrder)
    {

    }

    public virtual void DestroyBar()
    {
        Destroy(gameObject);
    }
}
