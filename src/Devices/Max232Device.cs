/*
 * GeneralDevice variant whose serial port opens at 19200 baud instead.
 */
namespace AlmeVo.Devices
{
	public class Max232Device : GeneralDevice
	{
		protected override int BaudRate
		{
			get 
			{
				return 19200;
			}
		}

		public Max232Device(string deviceId, string devicePort) : 
			base(deviceId, devicePort)
		{ }
	}
}
