/// <summary>
/// Whether the Bluetooth gun plug-in has been initialised in this run.
/// </summary>
public static class BluetoothManager {

	public static bool initialized;
}
