/*
 * Static helpers that load a prefab from Resources and print a not-loaded message for a missing
 * object, texture or skin.
 */
using UnityEngine;

using AldaRex;
using Newtonsoft.Json.Linq;

public class MenuResources : MonoBehaviour
{
	public static GameObject LoadObject( string path, string name)
	{
		// path and name are joined exactly as given, so path must carry its own trailing
		// separator.
		GameObject m_Obj = (GameObject)Resources.Load(path + name);
		if (!m_Obj)
		{
			print(name + " : Not Loaded");
			return null;
		}				

		return m_Obj;
	}

	public static void CheckObject(GameObject obj, string Name)
	{
		if(!obj)
		{
			print(Name + " : Not Loaded");
		}
	}

	public static void CheckTexture(Texture obj, string Name)
	{
		if(!obj)
		{
			print(Name + " : Not Loaded");
		}
	}

	public static void CheckGUISkins(GUISkin obj, string Name)
	{
		if(!obj)
		{
			print(Name + " : Not Loaded");
		}
	}


	public static GameObject objTest;
	public static GameObject[] Icons;
}
