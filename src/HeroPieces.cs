/*
 * Fades a hand-listed set of sprite renderers in or out. Each method first snaps the colour, then
 * starts a 0.2 s SineOut relative tween on alpha for every sprite.
 */
using System.Collections.Generic;
using UnityEngine;


public class HeroPieces : MonoBehaviour {

    public List<SpriteRenderer> hero_piecesList = new List<SpriteRenderer>();

    /// <summary>
    /// Starts each sprite as transparent white, then tweens alpha by a relative +1.
    /// </summary>
    public void Unfade() {

        for (int i = 0; i < hero_piecesList.Count; i++)
        {
            hero_piecesList[i].color = new Color(1, 1, 1, 0);
        
        }

        for (int i = 0; i < hero_piecesList.Count; i++) {
            int temp_id = i;
            Go.to(hero_piecesList[temp_id], 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 1), true).setEaseType(GoEaseType.SineOut));

        
        
        }
    
    
    }

    /// <summary>
    /// Starts each sprite as opaque white, then tweens alpha by a relative -1.
    /// </summary>
    public void Fade() {

        for (int i = 0; i < hero_piecesList.Count; i++)
        {
            hero_piecesList[i].color = new Color(1, 1, 1, 1);

        }

        for (int i = 0; i < hero_piecesList.Count; i++)
        {
            int temp_id = i;
            Go.to(hero_piecesList[temp_id], 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1), true).setEaseType(GoEaseType.SineOut));



        }


    }



}
