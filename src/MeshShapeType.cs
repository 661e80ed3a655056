/*
 * Lists four mesh shape kinds, numbered 0 for Fill through 3 for Ribbon.
 */
using UnityEngine;

public enum MeshShapeType
{
    Fill,
    Tube,
    Box,
    Ribbon,
}
