namespace Belsavel.S8Log
{
	/// <summary>
	/// Values are bit flags, so device types can be combined.
	/// </summary>
	internal enum DeviceType
	{
		DeviceApple = 1, // iphone, ipad, ipod touch, iphone simulator
		DeviceAndroid = 2, // android, android tablet, emulator x86, emulator arm
		DeviceAmazon = 8 // kindle fire
	}
}
