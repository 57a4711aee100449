// Stand-in for the Facebook sharing service: prints the message that would be posted.
using UnityEngine;

public static class FacebookManager
{
	public static string lastMessage;

	public static void OpenFeedDialog( string message )
	{
		lastMessage = message;
		Debug.Log( "Facebook: would post \"" + message + "\"" );
	}
}
