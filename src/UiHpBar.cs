/*
 * Sets up a monster health bar. It hides every sprite and the level text, clips the red bar to the
 * maximum and the yellow bar to the current value, and picks the element icon. Everything then
 * fades in over 0.2 seconds on sorting layer and order zero. The fifth sprite shows an elite or
 * boss marker and is hidden for normal monsters.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiHpBar : BaseUiHpBar
{

    [SerializeField]
    List<tk2dBaseSprite> sprites;

    [SerializeField]
    tk2dTextMesh tMesh_level;

    [SerializeField]
    tk2dClippedSprite bar_yellow;

    [SerializeField]
    tk2dClippedSprite bar_red;

    public void INIBar(float from, float to, int level, ELEMENT element, MONSTERTYPE monsterType)
    {
       foreach(tk2dBaseSprite t in sprites)
            t.color = new Color(t.color.r, t.color.g, t.color.b, 0);

        tMesh_level.color = new Color(0, 0, 0, 0);

        // Clip widths are fractions of the sprite, so to 1 and from 0.5 show a full red bar under
        // a half yellow one.
        bar_red.ClipRect = new Rect(0, 0, to, 1);
        bar_red.Build();

        bar_yellow.ClipRect = new Rect(0, 0, from, 1);
        bar_yellow.Build();

        tMesh_level.text = level.ToString();

        switch (element)
        {
            case ELEMENT.phys: sprites[0].SetSprite("icon_sword");    break;
            case ELEMENT.fire: sprites[0].SetSprite("icon_fire");     break;
            case ELEMENT.ice: sprites[0].SetSprite("icon_frost");     break;
            case ELEMENT.venom: sprites[0].SetSprite("icon_poison");    break;
            case ELEMENT.shock: sprites[0].SetSprite("icon_electro");   break;
        }

        foreach (tk2dBaseSprite t in sprites)
        {
            // The relative tween adds alpha 1, restoring each sprite's own colour from the zero
            // alpha set above.
            Go.to(t, 0.2f, new GoTweenConfig().colorProp("color", new Color(0f,0f, 0f, 1), true).setEaseType(GoEaseType.SineIn));
            t.renderer.sortingOrder = 0;
            t.renderer.sortingLayerID = 0;
        }

        tMesh_level.renderer.sortingOrder = 0;
        tMesh_level.renderer.sortingLayerID = 0;
        Go.to(tMesh_level, 0.2f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1), true).setEaseType(GoEaseType.SineIn));

        if (monsterType == MONSTERTYPE.normal)
        {
            sprites[4].gameObject.SetActive(false);
        }
        else if (monsterType == MONSTERTYPE.elite)
        {
            sprites[4].gameObject.SetActive(true);
            sprites[4].SetSprite("type_elite");
        }
        else
        {
            sprites[4].gameObject.SetActive(true);
            sprites[4].SetSprite("type_boss");
        }
    }
 
}
