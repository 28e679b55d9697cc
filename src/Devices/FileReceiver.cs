/*
 * Replays received bytes from a text log instead of a port, keeping the original spacing between
 * lines. Start opens the file and reads the first usable line. Each Elapsed raises the stored
 * bytes and reads the next line, which arms the one-shot timer again. Replay stops at the end of
 * the file.
 */
using AlmeVo.Utils;
using System;
using System.Linq;

using System.IO;
using System.Text;
using System.Timers;

namespace AlmeVo.Devices
{
	public class FileReceiver : Receiver
	{
		private readonly string _fileName;

		private readonly Encoding _encoding;

		private StreamReader _reader;

		private Timer _readingTimer;

		private byte[] _lastData;

		private DateTime _lastTime = DateTime.MinValue;

		public FileReceiver(string fileName, Encoding encoding)
		{
			this._fileName = fileName;
			this._encoding = encoding;
		}

		public override void Start()
		{
			this._reader = new StreamReader(this._fileName, this._encoding);
			this._readingTimer = new Timer(1000);
			this._readingTimer.AutoReset = false;
			this._readingTimer.Elapsed += new ElapsedEventHandler(this.readingTimer_Elapsed);
			this.ReadLine();
		}

		public override void Stop()
		{
			if (this._readingTimer != null)
			{
				this._readingTimer.Stop();
				this._readingTimer.Elapsed -= new ElapsedEventHandler(this.readingTimer_Elapsed);
				ProgramUtils.DisposeAndNull<Timer>(ref this._readingTimer);
			}
			this._reader.Dispose();
		}

		public override bool SendData(byte[] data)
		{
			return true;
		}

		private void ReadLine()
		{
			string[] splitLine;
			// Only lines with at least three tokens and "<" as the second token are replayed,
			// which is the form DebugForm writes for received data in Hex mode, such as
			// "12:00:00.000 < 41 0D". Each later token is parsed as hex, and a non-hex token
			// throws.
			do
			{
				if (this._reader.EndOfStream)
				{
					return;
				}
				string line = this._reader.ReadLine();
				splitLine = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			}
			while (splitLine.Length < 3 || splitLine[1] != "<");
			this._lastData = (
				from c in splitLine.Skip<string>(2)
				select Convert.ToByte(c, 16)).ToArray<byte>();
			DateTime readTime = DateTime.ParseExact(splitLine[0], "HH:mm:ss.fff", null);
			// Timestamps hold only the time of day, so after the first line each takes the date of
			// the line before, whatever the clock says now, and a decrease means midnight passed. For
			// example, 23:59:59.900 followed by 00:00:00.100 gives a 200 ms gap.
			if (this._lastTime != DateTime.MinValue)
			{
				readTime = this._lastTime.Date.Add(readTime.TimeOfDay);
			}
			if (this._lastTime > readTime)
			{
				readTime = readTime.AddDays(1);
			}
			if (this._lastTime != DateTime.MinValue)
			{
				double timeDiff = (readTime - this._lastTime).TotalMilliseconds;
				// A zero gap becomes 1 ms because the timer rejects an interval of zero.
				timeDiff = timeDiff == 0 ? 1 : timeDiff;
                this._lastTime = readTime;
				// Setting Interval on this one-shot timer after it has fired starts it again,
				// which schedules the next line.
				this._readingTimer.Interval = timeDiff;
			}
			else
			{
                this._lastTime = readTime;
				// The first line fires after the initial 1000 ms.
				this._readingTimer.Start();
			}
		}

		private void readingTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			base.OnDataReceive(this._lastData);
			this.ReadLine();
		}
	}
}
