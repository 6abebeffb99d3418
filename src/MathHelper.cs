/*
 * Float constants, unclamped linear interpolation and a power computed by repeated multiplication.
 */
using UnityEngine;

public static class MathHelper {
    public const float Pi = (float)Mathf.PI;
    public const float HalfPi = (0.5f * (float)Mathf.PI);


    public static float Lerp(double from, double to, double step)
    {
        return (float)(((to - from) * step) + from);
    }
    //geometrische Reihe
    public static int GeometricProgression(int baseVal, int i, int j) {
        int res = baseVal;
        for (int k = 0; k < j-1; k++) {
            res *= i;
        }
        return res;
    }
   
}
