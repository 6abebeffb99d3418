/*
 * Hero input that reacts to nothing: Update is empty, so no click or long tap is processed.
 */
using UnityEngine;
using I2.Loc;

public class InputHero : InputBehaviour {

    protected override void CustomAwake()
    {
        base.CustomAwake();
    }

    protected override void Update()
    {
    }
}
