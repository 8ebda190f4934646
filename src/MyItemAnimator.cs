using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Yet another animation player
/// Animate a game object with an existing animation component or DOTween
/// </summary>
public class MyItemAnimator : ItemAnimator
{
    
}
