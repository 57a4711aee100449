// Stand-in for the AdBuddiz ad service: says an ad would show.
using UnityEngine;

public static class AdBuddizBinding
{
	public static int shownCount;

	public static void ShowAd()
	{
		shownCount++;
		Debug.Log( "AdBuddiz: an ad would show here" );
	}
}
