/*
 * Declares serializable enums choosing a save layout and a save resolution.
 */
using System;

[Serializable]
public enum SaveFormat
{
    Triangles = 0,
    Quads,
}

[Serializable]
public enum SaveResolution
{
    Full = 0,
    Half,
    Quarter,
}
