/*
 * Lists four times of day in the order Day, Night, Mornigng, Dawn, numbered 0 to 3.
 */
using UnityEngine;

public enum TimeOfDay
{
    Day,
    Night,
    Mornigng,
    Dawn,
}
