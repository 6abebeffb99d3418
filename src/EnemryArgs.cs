using System;

/// <summary>
/// Payload of a monster's OpenAction: the monster that opened.
/// </summary>
public class EnemryArgs : EventArgs
{
    public ObjectMonster m;

    public EnemryArgs(ObjectMonster m)
    {
        this.m = m;
    }
}
