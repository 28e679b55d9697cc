/*
 * Cuts fixed 32-byte frames, each starting with a 4-byte header, out of the receive buffer, and
 * sends data unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace AlmeVo.Devices
{
	public class GeneralDevice : CalletorDevice
	{
		private byte[] _dataHeader = new byte[] { 238, 85, 59, 50 };

		public GeneralDevice(string deviceId, string devicePort) : base(deviceId, devicePort)
		{ }

		public override bool SendData(byte[] data)
		{
			return base.SendDataInt(data.ToArray<byte>());
		}

		protected override void TryReceiveCalletorData(List<byte> data)
		{
			if (data.Count < 32)
			{
				return;
			}
			int i = 0;
			for (int j = 0; j < data.Count; j++)
			{
				if (i < this._dataHeader.Count<byte>() && data[j] == this._dataHeader[i])
				{
					i++;
				}
				else
				{
					i = data[j] == this._dataHeader[0] ? 1 : 0;
				}
				// j is the last header byte, so the frame runs from j-3 to j+28. With the header
				// at 0..3, 32 buffered bytes yield bytes 0..31 and all 32 are removed.
				if (i == this._dataHeader.Count<byte>() && data.Count > j + 28)
				{
					base.OnCalletorDataReceiveInt(data.Skip<byte>(j - 3).Take<byte>(32).ToArray<byte>());
					data.RemoveRange(0, j + 29);
					break;
				}
			}
		}
	}
}
