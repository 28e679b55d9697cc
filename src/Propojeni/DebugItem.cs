using System;

namespace AlmeVo.Propojeni
{
	/// <summary>
	/// One chunk of bytes shown in the debug window, with the time it was handled and its
	/// direction.
	/// </summary>
	public class DebugItem
	{
		public DateTime TimeStamp { get; private set; }

		public byte[] Data { get; private set; }

		public DebugItem.DataTypeEnum DataType { get; private set; }

		public DebugItem(DateTime timeStamp, byte[] data, DebugItem.DataTypeEnum dataType)
		{
			this.TimeStamp = timeStamp;
			this.Data = data;
			this.DataType = dataType;
		}

		public enum DataTypeEnum
		{
			Received,
			Sent,
			Other
		}
	}
}
