/*
 * Four string tags, one for each kind of value: player profile, string, bool array and int array.
 */
using UnityEngine;

public class SyncVariableType
{
    public static string PlayerProfile = "player_profile";
    public static string String = "string";
    public static string BoolArray = "bool_array";
    public static string IntArray = "int_array";
}
