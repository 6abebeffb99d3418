/*
 * Adds no members; behaviour comes from ParentObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvilMushroom : ParentObject {
}
