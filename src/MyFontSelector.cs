using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using AldaRex;

/// <summary>
/// This class is to activate the multiple fonts in the same place according to current language
/// </summary>

public class MyFontSelector : FontSelector
{
    
}
