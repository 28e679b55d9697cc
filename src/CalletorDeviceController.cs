using AlmeVo.Devices;
using AlmeVo.Model;
using AlmeVo.Utils;
using System;
using System.Linq;
using System.Reflection;

namespace AlmeVo
{
	/// <summary>
	/// Joins one device and the data model. Each 32-byte frame the device hands on fills the
	/// model's Input, and a block the settings dialogs flagged in the Output is sent back in a frame
	/// of the same layout. Without a device (offline) Start and Stop do nothing.
	/// </summary>
	public class CalletorDeviceController
	{
		private static readonly byte[] FrameHeader = new byte[] { 238, 85, 59, 50 };

		/// <summary>
		/// The raw Input fields in frame order: the first is byte 4, the last byte 30. Byte 31 is
		/// not read and is sent as 0.
		/// </summary>
		private static readonly PropertyInfo[] FrameFields = new string[]
		{
			"TAS_sig", "TKS", "TVS", "TVP", "TTS", "TTL", "TTC", "SERVO_sig", "TMIN", "TMAX", "KMAX",
			"TVC", "NPL1", "NPL", "NPD", "NPVP", "NTC", "POC_L", "PRIZNAKY", "POC_VP", "CAS", "CASN",
			"DOB", "DOBN", "SW1", "SW2", "PRIZNAKY_03"
		}.Select<string, PropertyInfo>((string p) => typeof(CalletorDataModelInput).GetProperty(p)).ToArray<PropertyInfo>();

		/// <summary>
		/// The outdoor sensor sends this when it has no signal.
		/// </summary>
		private const sbyte NoSignal = -128;

		public CalletorDevice Device { get; private set; }

		public CalletorDataModel Model { get; private set; }

		public event CalletorDeviceController.DataReceiveEventHandler DataReceive;

		public event CalletorDeviceController.DataSendEventHandler DataSend;

		public event CalletorDeviceController.ErrorEventHandler Error;

		public CalletorDeviceController(CalletorDevice device)
		{
			this.Device = device;
			this.Model = new CalletorDataModel();
		}

		/// <summary>
		/// A device that fails to start is reported through Error, not thrown.
		/// </summary>
		public void Start()
		{
			if (this.Device == null)
			{
				return;
			}
			this.Device.CalletorDataReceive += new CalletorDevice.CalletorDataReceiveEventHandler(this.device_CalletorDataReceive);
			try
			{
				this.Device.Start();
			}
			catch (Exception ex)
			{
				this.OnError(ex.Message);
			}
		}

		public void Stop()
		{
			if (this.Device == null)
			{
				return;
			}
			this.Device.CalletorDataReceive -= new CalletorDevice.CalletorDataReceiveEventHandler(this.device_CalletorDataReceive);
			this.Device.Stop();
		}

		private static void ReadFrame(byte[] data, CalletorDataModelInput input)
		{
			for (int i = 0; i < FrameFields.Length; i++)
			{
				byte value = data[FrameHeader.Length + i];
				FrameFields[i].SetValue(input, FrameFields[i].PropertyType == typeof(sbyte) ? (object)(sbyte)value : value, null);
			}
		}

		private static byte[] CreateFrame(CalletorDataModelInput input)
		{
			byte[] data = new byte[32];
			FrameHeader.CopyTo(data, 0);
			for (int i = 0; i < FrameFields.Length; i++)
			{
				object value = FrameFields[i].GetValue(input, null);
				data[FrameHeader.Length + i] = value is sbyte ? (byte)(sbyte)value : (byte)value;
			}
			return data;
		}

		/// <summary>
		/// Every row MainForm can show is placed; the ranges are those the settings dialogs allow.
		/// </summary>
		private void UpdateFlags()
		{
			CalletorDataModel model = this.Model;
			model.XDOBN = model.XTTL = model.XNPD = model.XNPL = model.XNPVP = model.XNTC = model.XCASN = true;
			model.XTMIN = model.XTMAX = model.XKMAX = model.XTVC = model.XPT = model.XDOB = model.XTVP = true;
			model.XTAS = model.Input.TAS_sig != NoSignal;
			model.TMIN_min = 10;
			model.TMIN_max = 90;
			model.TMAX_min = 20;
			model.TMAX_max = 90;
			model.KMAX_min = 70;
			model.KMAX_max = 110;
			model.TVC_min = 20;
			model.TVC_max = 90;
			model.TTL_min = 0;
			model.TTL_max = 255;
		}

		/// <summary>
		/// A counter at 1 (sent on an earlier frame) goes to 0. Flagged blocks are sent in one frame
		/// built from the current Input with those blocks taken from the Output. A failed send
		/// keeps the flags, so the next frame tries again.
		/// </summary>
		private void SendFlaggedData()
		{
			CalletorDataModel model = this.Model;
			CalletorDataModelInput input = model.Input;
			CalletorDataModelOutput output = model.Output;
			if (model.SavingUserDataCounter == 1)
			{
				model.SavingUserDataCounter = 0;
			}
			if (model.SavingServiceDataCounter == 1)
			{
				model.SavingServiceDataCounter = 0;
			}
			if (!output.P_PRM1 && !output.P_PRM2)
			{
				return;
			}
			CalletorDataModelInput frame = new CalletorDataModelInput();
			foreach (PropertyInfo field in FrameFields)
			{
				field.SetValue(frame, field.GetValue(input, null), null);
			}
			frame.TVC_trans_diff = input.TVC_trans_diff;
			if (output.P_PRM2)
			{
				frame.TMIN = output.NTMIN;
				frame.TMAX = output.NTMAX;
				frame.KMAX = output.NKMAX;
				frame.TVC_trans = output.NTVC_trans;
			}
			if (output.P_PRM1)
			{
				frame.DOBN_trans = output.DOBN_trans;
				frame.CASN = (byte)(output.CASN_trans / 10);
				frame.NPL_trans = output.NPL_trans;
				frame.NPD_trans = output.NPD_trans;
				frame.NPVP_trans = output.NPVP_trans;
				frame.NTC = output.NTC;
				frame.TTL = output.TTLN;
			}
			if (!this.Device.SendData(CalletorDeviceController.CreateFrame(frame)))
			{
				this.OnError(Localization.Get("SendError"));
				return;
			}
			if (output.P_PRM2)
			{
				output.P_PRM2 = false;
				if (model.SavingUserDataCounter == 2)
				{
					model.SavingUserDataCounter = 1;
				}
			}
			if (output.P_PRM1)
			{
				output.P_PRM1 = false;
				if (model.SavingServiceDataCounter == 2)
				{
					model.SavingServiceDataCounter = 1;
				}
			}
			this.OnDataSend();
		}

		/// <summary>
		/// A block that is not being saved follows the device, so the dialogs open on its values.
		/// </summary>
		private void UpdateOutput()
		{
			CalletorDataModel model = this.Model;
			CalletorDataModelInput input = model.Input;
			CalletorDataModelOutput output = model.Output;
			if (model.SavingUserDataCounter == 0)
			{
				output.NTMIN = input.TMIN;
				output.NTMAX = input.TMAX;
				output.NKMAX = input.KMAX;
				output.NTVC_trans = input.TVC_trans;
			}
			if (model.SavingServiceDataCounter == 0)
			{
				// Input.DOBN_trans depends on flags, so the raw DOBN is scaled here.
				output.DOBN_trans = 10 * input.DOBN;
				output.CASN_trans = 10 * input.CASN;
				output.NPL_trans = input.NPL_trans;
				output.NPD_trans = input.NPD_trans;
				output.NPVP_trans = input.NPVP_trans;
				output.NTC = input.NTC;
				output.TTLN = input.TTL;
			}
		}

		private void OnDataReceive()
		{
			CalletorDeviceController.DataReceiveEventHandler dataReceiveEventHandler = this.DataReceive;
			if (dataReceiveEventHandler != null)
			{
				dataReceiveEventHandler();
			}
		}

		private void OnDataSend()
		{
			CalletorDeviceController.DataSendEventHandler dataSendEventHandler = this.DataSend;
			if (dataSendEventHandler != null)
			{
				dataSendEventHandler();
			}
		}

		private void OnError(string errorMessage)
		{
			CalletorDeviceController.ErrorEventHandler errorEventHandler = this.Error;
			if (errorEventHandler != null)
			{
				errorEventHandler(new CalletorDeviceControllerErrorEventArgs(errorMessage));
			}
		}

		/// <summary>
		/// Runs on the receiver's thread. The switch words set Program and System; the panels are
		/// rebuilt on a change, which UpdateLastProgramSystem then records.
		/// </summary>
		private void device_CalletorDataReceive(DataEventArgs e)
		{
			CalletorDataModel model = this.Model;
			CalletorDeviceController.ReadFrame(e.Data, model.Input);
			model.Program = (ProgramEnum)model.Input.SW1;
			model.System = (SystemEnum)model.Input.SW2;
			model.LastDataReceived = DateTime.Now;
			this.UpdateFlags();
			this.SendFlaggedData();
			this.UpdateOutput();
			this.OnDataReceive();
			model.UpdateLastProgramSystem();
		}

		public delegate void DataReceiveEventHandler();

		public delegate void DataSendEventHandler();

		public delegate void ErrorEventHandler(CalletorDeviceControllerErrorEventArgs e);
	}
}
