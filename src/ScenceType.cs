/*
 * The three scene kinds, whose names also prefix road unit groups.
 */
using UnityEngine;
public enum ScenceType
{
    ShiQiao,
    MuQiao,
    ShiTai,
}
