/*
 * Declares an empty class Res with no members.
 */
using UnityEngine;

public class Res
{
}
