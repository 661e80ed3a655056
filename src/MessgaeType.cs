/*
 * Lists seven message kinds, numbered implicitly from quit as 0 to buyPoint as 6.
 */
using UnityEngine;

public enum MessgaeType
{
    quit,
    buy,
    rate,
    support,
    quest,
    buyRuby,
    buyPoint,
}
