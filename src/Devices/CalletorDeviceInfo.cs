/*
 * Immutable description of one serial port found by DeviceManagment: its PnP ID, port name,
 * description and detected device type.
 */
namespace AlmeVo.Devices
{
	public class CalletorDeviceInfo
	{
		public CalletorDeviceInfo(string deviceId, string serialPort, string name, CalletorDeviceType deviceType)
		{
			DeviceId = deviceId;
			SerialPort = serialPort;
			Name = name;
			DeviceType = deviceType;
		}

		public string DeviceId { get; private set; }

		public string SerialPort { get; private set; }

		public string Name { get; private set; }

		public CalletorDeviceType DeviceType { get; private set; }

		public enum CalletorDeviceType
		{
			/// <summary>
			/// Unknown is 9, so the default value 0 matches no member and would make
			/// TryCreateDevice throw.
			/// </summary>
			Unknown = 9,
			Iqrf = 1,
			Bluetooth = 2,
			Max232 = 3,
			Physical = 4
		}
	}
}
