/*
 * Starts three anti-cheat detectors. When any of them fires, it sets the matching flag, shows the
 * same message box with return code 1 and logs a warning. When OK is clicked on that box, the Menu
 * scene is loaded one second later.
 */
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

public class CheatDetector : MonoBehaviour
{

	[HideInInspector]
	public bool			injectionDetected;
	[HideInInspector]
	public bool			speedHackDetected;
	[HideInInspector]
	public bool			obscuredTypeCheatDetected;


	void Start()
	{
		SpeedHackDetector.StartDetection(OnSpeedHackDetected);
		InjectionDetector.StartDetection(OnInjectionDetected);
		ObscuredCheatingDetector.StartDetection(OnObscuredTypeCheatingDetected);
		ObscuredCheatingDetector.Instance.autoDispose = true;
		ObscuredCheatingDetector.Instance.keepAlive = true;
	}

	void OnSpeedHackDetected()
	{
		speedHackDetected = true;
		Box_Message.instance.Show(gameObject, "ID_CheatingDetected", "ID_CheatMessage", MessageBoxType.OK, 1, true);
		Debug.LogWarning("Speed hack detected!");
	}

	void OnInjectionDetected()
	{
		injectionDetected = true;
		Box_Message.instance.Show(gameObject, "ID_CheatingDetected", "ID_CheatMessage", MessageBoxType.OK, 1, true);
		Debug.LogWarning("Injection detected!");
	}

	void OnObscuredTypeCheatingDetected()
	{
		obscuredTypeCheatDetected = true;
		Box_Message.instance.Show(gameObject, "ID_CheatingDetected", "ID_CheatMessage", MessageBoxType.OK, 1, true);
		Debug.LogWarning("Obscured type cheating detected!");
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		// Code 1 is the value all three detection handlers pass. Requiring IngameMenuManager
		// limits the return to the menu to scenes that have one.
		if (returnedCode == 1  &&  IngameMenuManager.instance != null)
		{
			Invoke("LoadMenu", 1.0f);
		}
	}
	
	void LoadMenu()
	{
		// Invoked by name from onMessageBoxOKClicked, so renaming this method breaks the delayed
		// call.
		Application.LoadLevel("Menu");
	}
}
