/*
 * Abstract byte source with Start, Stop and SendData; subclasses pass each received chunk to
 * DataReceive subscribers through OnDataReceive.
 */
namespace AlmeVo.Devices
{
	public abstract class Receiver
	{
		public abstract void Start();

		public abstract void Stop();

		public abstract bool SendData(byte[] data);

		public event Receiver.DataReceiveEventHandler DataReceive;

		protected void OnDataReceive(byte[] data)
		{
			Receiver.DataReceiveEventHandler dataReceiveEventHandler = this.DataReceive;
			if (dataReceiveEventHandler != null)
			{
				dataReceiveEventHandler(new DataEventArgs(data));
			}
		}

		public delegate void DataReceiveEventHandler(DataEventArgs e);
	}
}
