/*
 * Declares three CCShaderType values; declaration order makes them 0, 1 and 2.
 */
using UnityEngine;

public enum CCShaderType
{
    Transparent_Non,
    Transparent_Half,
    Transparent_All
}
