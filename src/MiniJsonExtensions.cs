using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Extension shortcuts over MiniJSONL.
/// </summary>
public static class MiniJsonExtensions
{
	public static string toJson( this Hashtable obj )
	{
		return MiniJSONL.jsonEncode( obj );
	}


	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSONL.jsonEncode( obj );
	}



	public static ArrayList arrayListFromJson( this string json )
	{
		// The as cast yields null when the decoded root is not the requested type.
		return MiniJSONL.jsonDecode( json ) as ArrayList;
	}


	public static Hashtable hashtableFromJson( this string json )
	{
		return MiniJSONL.jsonDecode( json ) as Hashtable;
	}

}
