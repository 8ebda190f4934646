/*
 * Scene singleton holding HUD sprite arrays assigned in the inspector, plus a lookup that maps a
 * clan-logo name to its sprite.
 */
using UnityEngine;
using System;

public class IconManager : MonoBehaviour {
    private static IconManager s_Instance;
    public static IconManager instance{
		get {
			if (s_Instance == null){
				s_Instance = FindObjectOfType(typeof(IconManager)) as IconManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an IconManager object. \n You have to have exactly one IconManager in the scene.");
			}
			return s_Instance;
		}
	}
	

	private void OnApplicationQuit () 
	{
		s_Instance = null;
	}

    public string iconPath = "SpriteCollection/HUDs/Icons/";
    public Sprite[] Icons;
    public Sprite[] Badges;
    public Sprite[] Gifts;
    public Sprite[] ClanLogos;

    public Sprite GetClanLogoFromString (string logoType) {
        ClanLogoType type = ClanLogoType.icon_clan_j;

        try {
            // Parsing ignores case. An unknown or null name throws, the exception is swallowed,
            // and the default icon_clan_j is kept. The enum's numeric value indexes ClanLogos, so
            // the array order must follow the enum order.
            type = (ClanLogoType) Enum.Parse(typeof(ClanLogoType), logoType, true);
        }catch (Exception) {
        }

        return (ClanLogos [(int) type]);
    }
}
