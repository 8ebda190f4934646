using AldaRex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Yet another UI button
/// </summary>
public class MyUIButton : UI_Button
{
    
}
