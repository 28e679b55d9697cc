/*
 * Base class for a serial-port device. It owns a SerialPortReceiver, collects incoming chunks in a
 * buffer and lets each subclass cut frames from that buffer. Each frame is raised as
 * CalletorDataReceive, while raw traffic goes out through DataReceive and DataSend. Start hooks up
 * the receiver and begins a connection check every 5 seconds; Stop undoes both, and Dispose calls
 * Stop. TryCreateDevice picks the concrete subclass from DeviceManagment's cached list. Receiver
 * events arrive on receiver or timer threads rather than the UI thread, so every subscriber runs
 * there too.
 */
using AlmeVo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace AlmeVo.Devices
{
	public abstract class CalletorDevice : IDisposable
	{
		/// <summary>
		/// Created once in the constructor; each Start and Stop opens and closes a port through it.
		/// </summary>
		private readonly Receiver _receiver;

		/// <summary>
		/// Bytes received but not yet taken as a frame; subclasses remove what they consume from
		/// the front.
		/// </summary>
		private readonly List<byte> _receivedData = new List<byte>();

		private Timer _deviceCheckingTimer;

		public string DeviceId { get; private set; }

		public string DevicePort { get; private set; }

		public static Encoding Encoding
		{
			get
			{
				return Encoding.ASCII;
			}
		}

		/// <summary>
		/// The constructor reads this, so an override runs before the subclass constructor body and
		/// must not depend on the subclass's fields.
		/// </summary>
		protected virtual int BaudRate
		{
			get
			{
				return 9600;
			}
		}

		/// <summary>
		/// 0 means idle, 1 means a check is running, 2 means the device was lost and stopped; any
		/// tick that finds it nonzero does nothing.
		/// </summary>
		private int _checkingState = 0;

		public event CalletorDevice.CalletorDataReceiveEventHandler CalletorDataReceive;

		public event CalletorDevice.DataReceiveEventHandler DataReceive;

		public event CalletorDevice.DataSendEventHandler DataSend;

		public CalletorDevice(string deviceId, string devicePort)
		{
			this.DeviceId = deviceId;
			this.DevicePort = devicePort;
			this._receiver = new SerialPortReceiver(devicePort, CalletorDevice.Encoding, this.BaudRate);
		}

		public void Start()
		{
			this._receiver.DataReceive += new Receiver.DataReceiveEventHandler(this.receiver_DataReceive);
			this._receiver.Start();
			// Elapsed fires every 5000 ms on a thread-pool thread until Stop disposes the timer.
			this._deviceCheckingTimer = new Timer(5000);
			this._deviceCheckingTimer.AutoReset = true;
			this._deviceCheckingTimer.Elapsed += new ElapsedEventHandler(this.deviceCheckingTimer_Elapsed);
			this._deviceCheckingTimer.Start();
		}

		public void Stop()
		{
			if (this._deviceCheckingTimer != null)
			{
				this._deviceCheckingTimer.Stop();
				this._deviceCheckingTimer.Elapsed -= new ElapsedEventHandler(this.deviceCheckingTimer_Elapsed);
				ProgramUtils.DisposeAndNull<Timer>(ref this._deviceCheckingTimer);
			}
			this._receiver.DataReceive -= new Receiver.DataReceiveEventHandler(this.receiver_DataReceive);
			this._receiver.Stop();
		}

		/// <summary>
		/// Looks only in the cached device list, so a newly attached port needs
		/// UpdateAvailableCalletorDevices first. Returns null when the port is absent.
		/// SingleOrDefault throws if two entries share a port name.
		/// </summary>
		public static CalletorDevice TryCreateDevice(string serialPort)
		{
			CalletorDeviceInfo deviceInfo = DeviceManagment.AvailableCalletorDevices.SingleOrDefault<CalletorDeviceInfo>((CalletorDeviceInfo p) => p.SerialPort == serialPort);
			if (deviceInfo == null)
			{
				return null;
			}
			CalletorDeviceInfo.CalletorDeviceType deviceType = deviceInfo.DeviceType;
			// Unknown and Physical both map to GeneralDevice, and a value outside the listed
			// members reaches the default branch and throws.
			switch (deviceType)
			{
				case CalletorDeviceInfo.CalletorDeviceType.Unknown:
					{
						return new GeneralDevice(deviceInfo.DeviceId, deviceInfo.SerialPort);
					}
				case CalletorDeviceInfo.CalletorDeviceType.Iqrf:
					{
						return new IqrfDevice(deviceInfo.DeviceId, deviceInfo.SerialPort);
					}
				case CalletorDeviceInfo.CalletorDeviceType.Bluetooth:
					{
						return new BluetoothDevice(deviceInfo.DeviceId, deviceInfo.SerialPort);
					}
				case CalletorDeviceInfo.CalletorDeviceType.Max232:
					{
						return new Max232Device(deviceInfo.DeviceId, deviceInfo.SerialPort);
					}
				case CalletorDeviceInfo.CalletorDeviceType.Physical:
					{
						return new GeneralDevice(deviceInfo.DeviceId, deviceInfo.SerialPort);
					}
				default:
					{
						throw new Exception("deviceInfo.DeviceType mimo rozsah");
					}
			}
		}

		/// <summary>
		/// A null or empty DeviceId counts as connected, so the timer never shuts such a device
		/// down.
		/// </summary>
		public bool CheckDeviceConnected()
		{
			if (string.IsNullOrEmpty(this.DeviceId))
			{
				return true;
			}
			return DeviceManagment.CheckCalletorDeviceConnected(this.DeviceId);
		}

		public abstract bool SendData(byte[] data);

		protected abstract void TryReceiveCalletorData(List<byte> data);

		public void Dispose()
		{
			this.Stop();
		}

		/// <summary>
		/// DataSend is raised only after the receiver reports a successful write.
		/// </summary>
		protected bool SendDataInt(byte[] data)
		{
			if (!this._receiver.SendData(data))
			{
				return false;
			}
			this.OnDataSend(data);
			return true;
		}

		protected void OnCalletorDataReceiveInt(byte[] data)
		{
			CalletorDevice.CalletorDataReceiveEventHandler calletorDataReceiveEventHandler = this.CalletorDataReceive;
			if (calletorDataReceiveEventHandler != null)
			{
				calletorDataReceiveEventHandler(new DataEventArgs(data));
			}
		}

		private void OnDataReceive(byte[] data)
		{
			CalletorDevice.DataReceiveEventHandler dataReceiveEventHandler = this.DataReceive;
			if (dataReceiveEventHandler != null)
			{
				dataReceiveEventHandler(new DataEventArgs(data));
			}
		}

		private void OnDataSend(byte[] data)
		{
			CalletorDevice.DataSendEventHandler dataSendEventHandler = this.DataSend;
			if (dataSendEventHandler != null)
			{
				dataSendEventHandler(new DataEventArgs(data));
			}
		}

		/// <summary>
		/// The raw chunk goes to DataReceive first and then into the buffer for the subclass's
		/// frame search. Each call removes at most one frame, and if more than 999 bytes are still
		/// left afterwards the whole buffer is dropped; for example, 1000 bytes with no header are
		/// cleared at once.
		/// </summary>
		private void receiver_DataReceive(DataEventArgs e)
		{
			this.OnDataReceive(e.Data);
			this._receivedData.AddRange(e.Data);
			this.TryReceiveCalletorData(this._receivedData);
			if (this._receivedData.Count > 999)
			{
				this._receivedData.Clear();
			}
		}

		public delegate void CalletorDataReceiveEventHandler(DataEventArgs e);

		public delegate void DataReceiveEventHandler(DataEventArgs e);

		public delegate void DataSendEventHandler(DataEventArgs e);

		/// <summary>
		/// When the device is gone, this stops the device and exits the application, and state 2
		/// makes every later tick return at once.
		/// </summary>
		private void deviceCheckingTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (_checkingState != 0)
				return;
			_checkingState = 1;

			if (!CheckDeviceConnected())
			{
				_checkingState = 2;
				Stop();
				Application.Exit();
			}
			else
			{
				_checkingState = 0;
			}
		}
	}
}
