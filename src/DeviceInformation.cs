/*
 * Reads the screen width and height in pixels once, in the constructor; later resolution changes
 * are not seen.
 */
using UnityEngine;

public class DeviceInformation : IDeviceScreen, IDeviceInformation
{
	public InternalIPhoneGeneration iPhoneGeneration { get; private set; }
	public int screenWidth { get; private set; }
	public int screenHeight { get; private set; }
	
	public DeviceInformation() 
	{
		screenWidth = UnityEngine.Screen.width;
		screenHeight = UnityEngine.Screen.height;
	}
}
