// Stand-in for the EasyTouch gesture plug-in: keeps the two switches, the gestures are not rebuilt.
public static class EasyTouch
{
	public static bool twistEnabled = true;
	public static bool pinchEnabled = true;

	public static void SetEnableTwist( bool enable )
	{
		twistEnabled = enable;
	}

	public static void SetEnablePinch( bool enable )
	{
		pinchEnabled = enable;
	}
}
