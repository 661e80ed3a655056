/*
 * Lists five slider menu entries, numbered 0 for Invite through 4 for TackleGame.
 */
using UnityEngine;

public enum SliderMenu
{
    Invite,
    Tackle,
    Map,
    Rec,
    TackleGame,
}
