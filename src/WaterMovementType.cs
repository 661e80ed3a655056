/*
 * Lists four water movement modes, numbered 0 for directional through 3 for still.
 */
using UnityEngine;

public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still
}
