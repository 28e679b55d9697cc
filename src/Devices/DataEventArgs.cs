/*
 * Event arguments carrying the byte array for the device and receiver events.
 */
using System;

namespace AlmeVo.Devices
{
	public class DataEventArgs : EventArgs
	{
		public byte[] Data { get; private set; }

		public DataEventArgs(byte[] data)
		{
			this.Data = data;
		}
	}
}
