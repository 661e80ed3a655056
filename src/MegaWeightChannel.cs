/*
 * Lists the Red, Green, Blue and Alpha channels, with None as value 4.
 */
using UnityEngine;

public enum MegaWeightChannel
{
    Red,
    Green,
    Blue,
    Alpha,
    None,
}
