/*
 * Shows every byte a device receives or sends as timestamped lines in Text, Dec or Hex form. Start
 * subscribes to the device's raw DataReceive and DataSend events and shows the form; Stop
 * unsubscribes. Every item is kept in a list, so switching the format re-renders the whole log
 * from that list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AlmeVo.Devices;
using AlmeVo.Propojeni;
using System.Drawing;

namespace AlmeVo.Forms
{
	public class DebugForm : Form
	{
		private enum DisplayDataMode
		{ 
			None,
			Decimal,
			HexaDecimal,
			Text
		}

		private delegate void AddMessageDelegate(string message);

		private readonly List<DebugItem> _logList = new List<DebugItem>();

		private CalletorDevice _device;

		private DebugForm.AddMessageDelegate addMessageDelegate;

		private DebugForm.DisplayDataMode _displayDataMode;

		private System.ComponentModel.IContainer components = null;

		private TextBox txtOutput;

		private GroupBox gbDisplayFormat;

		private RadioButton rbHexadecimal;

		private RadioButton rbDecimal;

		private RadioButton rbText;

		public DebugForm(CalletorDevice device)
		{ 
			_device = device;
            InitializeComponent();
			this.addMessageDelegate = new DebugForm.AddMessageDelegate(this.AddMessage);
			// This raises CheckedChanged, which sets the mode to Text; until then the mode is None
			// and items render as empty text.
			this.rbText.Checked = true;
		}

		public void Start()
		{
			_device.DataReceive += new CalletorDevice.DataReceiveEventHandler(this.Device_DataReceive);
			_device.DataSend += new CalletorDevice.DataSendEventHandler(this.Device_DataSend);
			base.Show();
		}

		public void Stop()
		{
			_device.DataReceive -= new CalletorDevice.DataReceiveEventHandler(this.Device_DataReceive);
			_device.DataSend -= new CalletorDevice.DataSendEventHandler(this.Device_DataSend);
		}

		private void SplashThreadMain()
		{
		}

		/// <summary>
		/// Runs on device threads, so the list is locked against SetDisplayDataMode's rebuild.
		/// </summary>
		private void AddItem(DebugItem item)
		{
			lock (_logList)
			{
				_logList.Add(item);
			}
			this.AddMessage(this.ConvertToText(item));
		}

		/// <summary>
		/// Text mode prints bytes 32–126 as characters and other bytes as [n], so bytes 65 and 13
		/// become "A[13]", "65 13 " in Dec and "41 0D " in Hex. A line is the time, then '&lt;' for
		/// received or '&gt;' for sent, then the text.
		/// </summary>
		private string ConvertToText(DebugItem item)
		{
			string text = "";
			byte[] data = item.Data;
			for (int i = 0; i < data.Length; i++)
			{
				byte value = data[i];
				switch (this._displayDataMode)
				{
					case DebugForm.DisplayDataMode.Text:
					{
						text = string.Format("{0}{1}", text, (value >= 32 && value <= 126 ? CalletorDevice.Encoding.GetString(new byte[] { value }) : string.Format("[{0}]", value)));
						continue;
					}
					case DebugForm.DisplayDataMode.Decimal:
					{
						text = string.Format("{0}{1} ", text, value);
						continue;
					}
					case DebugForm.DisplayDataMode.HexaDecimal:
					{
						text = string.Format("{0}{1} ", text, string.Format("{0:X}", value).PadLeft(2, '0'));
						continue;
					}
					default:
					{
						text = "";
						continue;
					}
				}
			}
			char prefix = ' ';
			switch (item.DataType)
			{
				case DebugItem.DataTypeEnum.Received:
					prefix = '<';
					break;
				case DebugItem.DataTypeEnum.Sent:
					prefix = '>';
					break;
				case DebugItem.DataTypeEnum.Other:
					break;
				default:
					break;
			}
			return string.Format("{0} {1} {2}", item.TimeStamp.ToString("HH:mm:ss.fff"), prefix, text);
		}

		/// <summary>
		/// Invoke runs the append on the UI thread and blocks the device thread until it finishes;
		/// when called from the UI thread it runs directly.
		/// </summary>
		private void AddMessage(string message)
		{
			DebugForm.AddMessageDelegate invoker = (string msg) =>
				{
					this.txtOutput.AppendText(message + Environment.NewLine);
				};

			this.Invoke(invoker, new object[] { message });
			
		}

		/// <summary>
		/// Runs on the UI thread: it hides and clears the box, then re-renders every kept item
		/// under the lock, so items arriving meanwhile wait in AddItem.
		/// </summary>
		private void SetDisplayDataMode()
		{
			if (this.rbText.Checked)
			{
				this._displayDataMode = DebugForm.DisplayDataMode.Text;
			}
			else if (this.rbDecimal.Checked)
			{
				this._displayDataMode = DebugForm.DisplayDataMode.Decimal;
			}
			else if (this.rbHexadecimal.Checked)
			{
				this._displayDataMode = DebugForm.DisplayDataMode.HexaDecimal;
			}
			this.txtOutput.Hide();
			this.txtOutput.Clear();
			lock (this._logList)
			{
				foreach (DebugItem item in this._logList)
				{
					this.AddMessage(this.ConvertToText(item));
				}
			}
			this.txtOutput.SelectionStart = this.txtOutput.SelectionLength;
			this.txtOutput.Show();
		}

		/// <summary>
		/// DataReceive carries each raw chunk as read from the port, so one frame may span several
		/// lines.
		/// </summary>
		private void Device_DataReceive(DataEventArgs e)
		{
			DebugItem debugItem = new DebugItem(DateTime.Now, e.Data, DebugItem.DataTypeEnum.Received);
			this.AddItem(debugItem);
		}

		/// <summary>
		/// DataSend fires only for writes the receiver accepted, so failed sends are not logged.
		/// </summary>
		private void Device_DataSend(DataEventArgs e)
		{
			DebugItem debugItem = new DebugItem(DateTime.Now, e.Data, DebugItem.DataTypeEnum.Sent);
			this.AddItem(debugItem);
		}

		private void rbText_CheckedChanged(object sender, EventArgs e)
		{
			this.SetDisplayDataMode();
		}

		private void rbDecimal_CheckedChanged(object sender, EventArgs e)
		{
			this.SetDisplayDataMode();
		}

		private void rbHexadecimal_CheckedChanged(object sender, EventArgs e)
		{
			this.SetDisplayDataMode();
		}

		#region Generated Code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.gbDisplayFormat = new System.Windows.Forms.GroupBox();
			this.rbHexadecimal = new System.Windows.Forms.RadioButton();
			this.rbDecimal = new System.Windows.Forms.RadioButton();
			this.rbText = new System.Windows.Forms.RadioButton();
			this.gbDisplayFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtOutput
			// 
			this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtOutput.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtOutput.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtOutput.Location = new System.Drawing.Point(3, 54);
			this.txtOutput.Multiline = true;
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.ReadOnly = true;
			this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtOutput.Size = new System.Drawing.Size(862, 255);
			this.txtOutput.TabIndex = 0;
			// 
			// gbDisplayFormat
			// 
			this.gbDisplayFormat.Controls.Add(this.rbHexadecimal);
			this.gbDisplayFormat.Controls.Add(this.rbDecimal);
			this.gbDisplayFormat.Controls.Add(this.rbText);
			this.gbDisplayFormat.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbDisplayFormat.Location = new System.Drawing.Point(3, 6);
			this.gbDisplayFormat.Name = "gbDisplayFormat";
			this.gbDisplayFormat.Size = new System.Drawing.Size(862, 48);
			this.gbDisplayFormat.TabIndex = 1;
			this.gbDisplayFormat.TabStop = false;
			this.gbDisplayFormat.Text = "Formát zobrazení";
			// 
			// rbHexadecimal
			// 
			this.rbHexadecimal.AutoSize = true;
			this.rbHexadecimal.Location = new System.Drawing.Point(115, 19);
			this.rbHexadecimal.Name = "rbHexadecimal";
			this.rbHexadecimal.Size = new System.Drawing.Size(44, 17);
			this.rbHexadecimal.TabIndex = 2;
			this.rbHexadecimal.Text = "Hex";
			this.rbHexadecimal.UseVisualStyleBackColor = true;
			this.rbHexadecimal.CheckedChanged += new System.EventHandler(this.rbHexadecimal_CheckedChanged);
			// 
			// rbDecimal
			// 
			this.rbDecimal.AutoSize = true;
			this.rbDecimal.Location = new System.Drawing.Point(64, 19);
			this.rbDecimal.Name = "rbDecimal";
			this.rbDecimal.Size = new System.Drawing.Size(45, 17);
			this.rbDecimal.TabIndex = 1;
			this.rbDecimal.Text = "Dec";
			this.rbDecimal.UseVisualStyleBackColor = true;
			this.rbDecimal.CheckedChanged += new System.EventHandler(this.rbDecimal_CheckedChanged);
			// 
			// rbText
			// 
			this.rbText.AutoSize = true;
			this.rbText.Location = new System.Drawing.Point(12, 19);
			this.rbText.Name = "rbText";
			this.rbText.Size = new System.Drawing.Size(46, 17);
			this.rbText.TabIndex = 0;
			this.rbText.Text = "Text";
			this.rbText.UseVisualStyleBackColor = true;
			this.rbText.CheckedChanged += new System.EventHandler(this.rbText_CheckedChanged);
			// 
			// DebugForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(868, 312);
			this.Controls.Add(this.txtOutput);
			this.Controls.Add(this.gbDisplayFormat);
			this.Name = "DebugForm";
			this.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.Text = "Debug";
			this.gbDisplayFormat.ResumeLayout(false);
			this.gbDisplayFormat.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
