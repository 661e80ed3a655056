/*
 * Declares RureType with six values, 0 to 5, and RureColor with three, 0 to 2.
 */
using UnityEngine;

public enum RureType
{
    popper,
    grab,
    nosinker,
    crank,
    bigbad,
    minor
}
public enum RureColor
{
    normal,
    natural,
    bibid
}
