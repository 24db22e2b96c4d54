/*
 * Names nine game-mode kinds as enum values numbered 0 to 8.
 */
using UnityEngine;

public enum typeGame
{
    finding,
    shadown,
    flying,
    guess,
    remember,
    grouping,
    zodiac,
    dictionary, 
    pairing
}
