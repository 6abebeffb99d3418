using UnityEngine;using System.Collections;public class Hex_Bomb :ParentObject{}
