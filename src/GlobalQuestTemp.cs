/*
 * Menu type with no behaviour of its own beyond Menu_base's.
 */
using UnityEngine;

public class GlobalQuestTemp : Menu_base
{
    public GlobalQuestTemp()
    {
    }
}
