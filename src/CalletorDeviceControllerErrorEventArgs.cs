using System;

namespace AlmeVo
{
	/// <summary>
	/// Carries the text that the main window shows in its status line.
	/// </summary>
	public class CalletorDeviceControllerErrorEventArgs : EventArgs
	{
		public string ErrorMessage { get; private set; }

		public CalletorDeviceControllerErrorEventArgs(string errorMessage)
		{
			this.ErrorMessage = errorMessage;
		}
	}
}
