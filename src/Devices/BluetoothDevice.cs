/*
 * Serial device handled exactly like GeneralDevice, with the same framing, sending and baud rate.
 */
namespace AlmeVo.Devices
{
	public class BluetoothDevice : GeneralDevice
	{
		public BluetoothDevice(string deviceId, string devicePort)
			: base(deviceId, devicePort)
		{ }
	}
}
