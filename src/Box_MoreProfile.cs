/*
 * Gives the profile panel a lazily found and cached static instance; showing and hiding come from
 * HUDBox.
 */
using UnityEngine;

public class Box_MoreProfile : HUDBox
{
	private static Box_MoreProfile s_Instance = null;
	public  static Box_MoreProfile instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Box_MoreProfile)) as Box_MoreProfile;				
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}   
}
