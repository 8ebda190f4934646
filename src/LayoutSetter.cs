/*
 * Pushes the two assigned sides apart symmetrically at start by a shared offset.
 */
using UnityEngine;

public class LayoutSetter : MonoBehaviour {
  public Transform LeftSide;
  public Transform RightSide;

  void Start()
  {
    Vector3 offsetPos = Utility.GetOffsetPos();
    if(LeftSide) LeftSide.Translate(offsetPos);
    if(RightSide) RightSide.Translate(-offsetPos);
  }
}
