using AlmeVo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace AlmeVo.Devices
{
	public class SerialPortReceiver : Receiver
	{
		private SerialPort _serialPort;

		private readonly string _devicePort;

		private readonly Encoding _encoding;

		private readonly int _baudRate;

		public SerialPortReceiver(string devicePort, Encoding encoding, int baudRate)
		{
			this._baudRate = baudRate;
			this._devicePort = devicePort;
			this._encoding = encoding;
		}

		public override void Start()
		{
			// A new port is created on every Start. Stop disposes it, so Start after Stop reopens
			// the port fresh. The settings are 8 data bits, no parity, one stop bit and no
			// handshake.
			this._serialPort = new SerialPort(this._devicePort);
			this._serialPort.Encoding = this._encoding;
			this._serialPort.BaudRate = this._baudRate;
			this._serialPort.DataBits = 8;
			this._serialPort.Parity = Parity.None;
			this._serialPort.StopBits = StopBits.One;
			this._serialPort.Handshake = Handshake.None;
			this._serialPort.DataReceived += new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
			this._serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(this.serialPort_ErrorReceived);
			this._serialPort.Open();
			// Mono's SerialPort raises no DataReceived on Linux, so there a thread looks at the port
			// instead, until Stop closes it.
			if (Type.GetType("Mono.Runtime") != null)
			{
				Thread pollingThread = new Thread(new ParameterizedThreadStart(this.pollingThread_Run));
				pollingThread.IsBackground = true;
				pollingThread.Start(this._serialPort);
			}
		}

		public override void Stop()
		{
			if (this._serialPort != null)
			{
				if (this._serialPort.IsOpen)
				{
					// An IOException on Close is ignored so that Stop still detaches and disposes
					// the port when the device is already gone.
					try
					{
						this._serialPort.Close();
					}
					catch (IOException)
					{
					}
				}
				this._serialPort.DataReceived -= new SerialDataReceivedEventHandler(this.serialPort_DataReceived);
				this._serialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(this.serialPort_ErrorReceived);
				ProgramUtils.DisposeAndNull<SerialPort>(ref this._serialPort);
			}
		}

		public override bool SendData(byte[] data)
		{
			// Returns false instead of throwing when the port is closed or absent (before Start,
			// after Stop) or the write fails.
			if (this._serialPort == null || !this._serialPort.IsOpen)
			{
				return false;
			}
			try
			{
				this._serialPort.Write(data, 0, data.Length);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs on a SerialPort worker thread.
		/// </summary>
		private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// Bytes stay in the port buffer until the next Chars event.
			if (e.EventType == SerialData.Eof)
			{
				return;
			}
			this.ReadAvailableData();
		}

		/// <summary>
		/// Looks at the port about every 50 ms while it is open.
		/// </summary>
		private void pollingThread_Run(object serialPort)
		{
			SerialPort port = (SerialPort)serialPort;
			try
			{
				while (port.IsOpen)
				{
					if (port.BytesToRead > 0)
					{
						this.ReadAvailableData();
					}
					Thread.Sleep(50);
				}
			}
			catch (InvalidOperationException)
			{
				// Stop closed the port between the two checks.
			}
		}

		/// <summary>
		/// Drains what is available now and raises it as one chunk. Chunks do not line up with
		/// frames, which is why CalletorDevice buffers them.
		/// </summary>
		private void ReadAvailableData()
		{
			List<byte> data = new List<byte>();
			try
			{
				while (this._serialPort.BytesToRead > 0)
				{
					data.Add((byte)this._serialPort.ReadByte());
				}
				// Exceptions from reading or from any DataReceive handler are swallowed, and that
				// chunk is lost.
				base.OnDataReceive(data.ToArray());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Runs on a SerialPort worker thread, where an exception would end the process. A line
		/// error (framing, overrun, parity) only spoils bytes, and the frame search passes over them.
		/// </summary>
		private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
		{
		}
	}
}
