// Stand-in for the PlayerPrefsX script: string arrays kept in PlayerPrefs as one JSON string.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static string[] GetStringArray( string key )
	{
		if( !PlayerPrefs.HasKey( key ) )
			return new string[0];
		string[] values = JsonSerializer.Deserialize<string[]>( PlayerPrefs.GetString( key ) );
		return values ?? new string[0];
	}

	public static void SetStringArray( string key, string[] values )
	{
		PlayerPrefs.SetString( key, JsonSerializer.Serialize( values ?? new string[0] ) );
	}
}
