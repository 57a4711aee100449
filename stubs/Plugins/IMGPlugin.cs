// Stand-in for the photo picker plug-in: the host answers an open picker with a file's path.
using System;

public static class IMGPlugin
{
	public static bool isOpen;

	public static void open()
	{
		isOpen = true;
	}
}

public static class IMGManager
{
	public static event Action<string> selectedEvent;

	public static void select( string path )
	{
		if( !IMGPlugin.isOpen )
			return;
		IMGPlugin.isOpen = false;
		if( selectedEvent != null )
			selectedEvent( path );
	}
}
