// Stand-in for the Bluetooth gun plug-in: the host sets the guns found and raises the gun's fire values.
using System;
using UnityEngine;

public static class BLEPlugin
{
	public static string[] guns = new string[0];
	public static string connectedGun;
	public static int initializeCount;

	public static bool initialize()
	{
		initializeCount++;
		return true;
	}

	public static string[] getGuns()
	{
		return guns;
	}

	public static void connectGun( string name )
	{
		connectedGun = name;
		Debug.Log( "BLEPlugin: connected gun " + name );
	}
}

public static class BLEManager
{
	// The gun's value: 1 the trigger, 2 next gun.
	public static event Action<int> firedEvent;

	public static void fire( int value )
	{
		if( firedEvent != null )
			firedEvent( value );
	}
}
