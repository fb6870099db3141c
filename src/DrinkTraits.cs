/*
 * Three two-valued enums describe a drink's color, smell and taste.
 */
using UnityEngine;

public enum DrinkColor
{
    Light, Dark
}
public enum DrinkSmell
{
    Strong, Soft
}
public enum DrinkTaste
{
    Filtered, Unfiltered
}
