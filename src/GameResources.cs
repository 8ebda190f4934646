/*
 * Loads prefabs, particle effects, HUDs and sound clips from Resources once in Awake and stores
 * them in static arrays and fields for other code to use. For each enum-driven set, the array
 * length is the enum's Max member. Slot i is loaded from the folder path plus the name of enum
 * value i, so enum names and their order must match the resource names. A missing asset leaves a
 * null slot and only logs a message. Start keeps the object alive across scene loads.
 */
using UnityEngine;

public class GameResources : MonoBehaviour
{
	public static GameObject[] Readings;
	public static GameObject[] Practices;
	public static GameObject[] Particles;
	public static GameObject[] HUDs;
	public static GameObject Answerbox_Minigame001;
	public static GameObject Answerbox_Minigame002;
	public static GameObject Answerbox_Minigame003_Right;
	public static GameObject Answerbox_Minigame003_Wrong;
	public static GameObject Answerbox_Minigame004_001;
	public static GameObject Answerbox_Minigame004_002;
	public static GameObject Answerbox_Minigame005;
	public static GameObject Answerbox_Minigame006;
	public static GameObject Answerbox_Minigame007;
	public static GameObject Answerbox_Minigame008;
	public static GameObject Question_Minigame005;
	public static GameObject txtAnswer006;
	public static GameObject txtAnswer007;
	public static AudioClip[] SFXs;

	public void Awake()
	{
		LoadParticleEffects();
		LoadGameObjects();
		LoadMinigameObjects();
		LoadParticles();
		LoadAudioClips();
		LoadHUDs();
	}

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void LoadGameObjects ()
	{
		string path = "Prefabs/Readings/";
		// Example: if enum value 0 is named N, slot 0 is loaded from "Prefabs/Readings/N". Max
		// itself is never loaded because the loop stops before it.
		Readings = new GameObject[(int)ReadingType.Max];
		for (int i = 0; i < (int)ReadingType.Max; i++) {
			string name = ((ReadingType)i).ToString ();
			Readings [i] = LoadObject (path, name);
		}

		path = "Prefabs/Practices/";
		Practices = new GameObject[(int)PracticeType.Max];
		for (int i = 0; i < (int)PracticeType.Max; i++) {
			string name = ((PracticeType)i).ToString ();
			Practices [i] = LoadObject (path, name);
		}
	}
	
	public static GameObject LoadObject (string path, string name)
	{
		// Resources.Load returns null when no asset exists at the path. The explicit cast throws
		// if the asset found there is not a GameObject.
		GameObject tmpObj = (GameObject)Resources.Load (path + name);
		// Unity's bool conversion makes this test true for both null and destroyed objects.
		if (!tmpObj) {
			Debug.Log (name + " : Not Loaded");
			return null;
		}
		return tmpObj;
	}

	void LoadHUDs ()
	{
		string path = "Prefabs/HUDs/";
		HUDs = new GameObject[(int)HUDType.Max];
		// HUD slots are later indexed by level index when minigame content is created, so the
		// order of HUDType must follow the level order.
		for (int i = 0; i < (int)HUDType.Max; i++) {
			string name = ((HUDType)i).ToString ();
			HUDs [i] = LoadObject (path, name);
		}
	}

	void LoadParticles ()
	{
		string path = "ParticleEffects/";
		Particles = new GameObject[(int)ParticleType.Max];
		for (int i = 0; i < (int)ParticleType.Max; i++) {
			string name = ((ParticleType)i).ToString ();
			Particles [i] = LoadObject (path, name);
		}
	}

	void LoadMinigameObjects ()
	{
		string path = "Prefabs/Minigames/";
		// Minigame prefabs are loaded by fixed names rather than through an enum, so each one
		// needs its own field.
		Answerbox_Minigame001 = LoadObject (path, "Answerbox_Minigame001");
		Answerbox_Minigame002 = LoadObject (path, "Answerbox_Minigame002");
		Answerbox_Minigame003_Right = LoadObject (path, "Answerbox_Minigame003_Right");
		Answerbox_Minigame003_Wrong = LoadObject (path, "Answerbox_Minigame003_Wrong");
		Answerbox_Minigame004_001 = LoadObject (path, "Answerbox_Minigame004_001");
		Answerbox_Minigame004_002 = LoadObject (path, "Answerbox_Minigame004_002");
		Answerbox_Minigame005 = LoadObject (path, "Answerbox_Minigame005");
		Answerbox_Minigame006 = LoadObject (path, "Answerbox_Minigame006");
		Answerbox_Minigame007 = LoadObject (path, "Answerbox_Minigame007");
		Answerbox_Minigame008 = LoadObject (path, "Answerbox_Minigame008");
		Question_Minigame005 = LoadObject (path, "Question_Minigame005");
		txtAnswer006 = LoadObject (path, "txtAnswer006");
		txtAnswer007 = LoadObject (path, "txtAnswer007");
	}
	
	void LoadAudioClips ()
	{
		string path = "MusicAndSFXs/SFXs/";
		SFXs = new AudioClip[(int)SFXType.Max];
		for (int i = 0; i < (int)SFXType.Max; i++) {
			string name = ((SFXType)i).ToString ();
			// Sound clips bypass LoadObject, so a failed load is reported with the full resource
			// path instead of only the name.
			SFXs [i] = (AudioClip)Resources.Load (path + name);
			CheckAudioClip (SFXs [i], path + name);
		}
	}
	
	/// <summary>
	/// Each Check method only prints a message for a missing asset. None of them throws or replaces
	/// the value.
	/// </summary>
	public static void CheckObject (GameObject obj, string Name)
	{
		if (!obj) {
			print (Name + " : Not Loaded");
		}
	}
	public static void CheckAudioClip (AudioClip obj, string Name)
	{
		if (!obj) {
			print (Name + " : Not Loaded");
		}
	}
	
	public static void CheckGUISkins (GUISkin obj, string Name)
	{
		if (!obj) {
			print (Name + " : Not Loaded");
		}
	}
	
	void LoadParticleEffects ()
	{
	}
}
