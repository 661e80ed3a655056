/*
 * Lists three weather states; sunny is value 0 and therefore the enum's default.
 */
using UnityEngine;

public enum Weather
{
    sunny,
    cloudy,
    rain    
}
