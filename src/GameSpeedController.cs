using UnityEngine;

public class GameSpeedController : MonoBehaviour
{
	public float GameSpeed = 1;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (GlobalVariables.bGamePaused)
            return;

        GameSpeed = Mathf.Clamp(GameSpeed, 0, 100);
        Time.timeScale = GameSpeed;
    }
}
