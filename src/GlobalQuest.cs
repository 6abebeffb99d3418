/*
 * Menu type that adds nothing to Menu_base beyond an empty constructor.
 */
using UnityEngine;

public class GlobalQuest : Menu_base
{
    public GlobalQuest()
    {
    }
}
