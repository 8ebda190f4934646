/*
 * Calls PlaySFX once by name, delay seconds after Start.
 */
using UnityEngine;

public class SFXNumberPlayer : MonoBehaviour {
  public int num;
  public float delay;
  void Start()
  {
    Invoke("PlaySFX", delay);
  }

  void PlaySFX()
  {
  }
}
