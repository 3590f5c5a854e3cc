/*
 * Two colour pairings that a setting can hold; marked Serializable so Unity can store the value.
 */
using System;

[Serializable]
public enum ColorSet
{
    RedBlue,
    RedGreen
}
