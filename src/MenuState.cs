/*
 * Lists menu states, numbered implicitly from Main as 0 through Tutorial as 8.
 */
using UnityEngine;

public enum MenuState
{
    Main,
    AddCoin,
    Map,
    Invite,
    Comp,
    Tacle,
    YesNo,
    PenPen,
    Tutorial
}
