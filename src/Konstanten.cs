/*
 * Integer codes in two separate schemes, 0 to 8 and 0 to 4 for the STRAHL names; the values
 * overlap, so a code means something only within its own set.
 */
using UnityEngine;

public class Konstanten
{
    public const int NORMAL = 0;
    public const int DOT = 1;
    public const int KOLLISION = 2;
    public const int VERFOLGUNG = 3;
    public const int DUNKEL = 4;
    public const int HAT = 5;
    public const int VERFOLGUNG_MISSLE = 6;
    public const int NORMAL_BULLET = 7;
    public const int WARN_HAT = 8;

    public const int STRAHLNORMAL = 0;
    public const int STRAHLDUNKEL = 1;
    public const int WASSERSTRAHL = 2;
    public const int WASSERSTRAHLCROSS = 3;
    public const int WASSERSTRAHLWITHOUTGUN = 4;
}
