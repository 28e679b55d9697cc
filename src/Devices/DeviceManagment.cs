/*
 * Finds serial ports through WMI and sorts each one into a CalletorDeviceType, caching the list
 * for TryCreateDevice. It also checks by PnP device ID whether a device is still present. It can
 * write the results of any WMI query to an XML file. The cache is filled on first read and
 * replaced whole by each UpdateAvailableCalletorDevices call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Management;
using System.Text;
using System.Xml;

namespace AlmeVo.Devices
{
	public static class DeviceManagment
	{
		private static CalletorDeviceInfo[] _availableCalletorDevices;

		/// <summary>
		/// Filled on first read and cached until UpdateAvailableCalletorDevices is called again.
		/// </summary>
		public static CalletorDeviceInfo[] AvailableCalletorDevices
		{
			get
			{
				if (_availableCalletorDevices == null)
				{
					UpdateAvailableCalletorDevices();
				}
				return _availableCalletorDevices;
			}
		}

		public static string LogWin32_SerialPort()
		{
			return LogWMIQuery("Win32_SerialPort.xml", "SELECT * FROM Win32_SerialPort");
		}

        public static string LogCIM_LogicalDevice()
        {
            return LogWMIQuery("CIM_LogicalDevice.xml", "SELECT * FROM CIM_LogicalDevice");
        }

		public static string LogWin32_PnPEntity()
		{
			return LogWMIQuery("Win32_PnPEntity.xml", "SELECT * FROM Win32_PnPEntity");
		}

		public static void UpdateAvailableCalletorDevices()
		{
			List<CalletorDeviceInfo> devices = new List<CalletorDeviceInfo>();
			ManagementObject[] managementObjects = (
				from ManagementObject p in new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ClassGuid = '{4D36E978-E325-11CE-BFC1-08002BE10318}'").Get()
				select p).ToArray<ManagementObject>();
			for (int i = 0; i < managementObjects.Length; i++)
			{
				ManagementObject queryObj = managementObjects[i];
				string name = queryObj["Name"].ToString();
				// Entries whose name carries no "(COMn)" part are skipped, so every cached entry
				// has a port name.
				string serialPort = DeviceManagment.GetSerialPortFromDeviceName(name);
				if (string.IsNullOrEmpty(serialPort))
				{
					continue;
				}
				string description = queryObj["Description"].ToString();
				string deviceId = queryObj["DeviceID"].ToString();
				// The tests run in order and the first match wins, so a device that passes both
				// the first test and the Bluetooth test is Iqrf; a device that passes none stays
				// Unknown.
				CalletorDeviceInfo.CalletorDeviceType deviceType = CalletorDeviceInfo.CalletorDeviceType.Unknown;
				// Convert.ToString turns a missing Manufacturer into an empty string, where
				// ToString on null would throw.
				if (Convert.ToString(queryObj["Manufacturer"]).Contains("MICRORISC s.r.o.") || deviceId.StartsWith("USB\\VID_1DE6&PID_0002"))
				{
					deviceType = CalletorDeviceInfo.CalletorDeviceType.Iqrf;
				}
				else if (name.Contains("Bluetooth") || deviceId.StartsWith("BTHENUM") || deviceId.Contains("BLUETOOTHPORT"))
				{
					deviceType = CalletorDeviceInfo.CalletorDeviceType.Bluetooth;
				}
				else if (name.Contains("Prolific USB-to-Serial Comm Port") || deviceId.StartsWith("USB\\VID_067B&PID_2303"))
				{
					deviceType = CalletorDeviceInfo.CalletorDeviceType.Max232;
				}
				else if (deviceId.StartsWith("ACPI"))
				{
					deviceType = CalletorDeviceInfo.CalletorDeviceType.Physical;
				}
				devices.Add(new CalletorDeviceInfo(deviceId, serialPort, description, deviceType));
			}
			// The cache is replaced only after the loop, so readers see either the old list or the
			// complete new one.
			_availableCalletorDevices = devices.ToArray();
		}

		public static bool CheckCalletorDeviceConnected(string deviceId)
		{
			try
			{
				// Backslashes and single quotes in the ID are escaped so the ID stays a single WQL
				// string literal; for example, USB\X becomes USB\\X.
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", string.Format("SELECT DeviceID FROM Win32_PnPEntity WHERE DeviceID = '{0}'", deviceId.Replace("\\", "\\\\").Replace("'", "\\'")));
				ManagementObject[] managementObjects = (
					from ManagementObject p in searcher.Get()
					select p).ToArray<ManagementObject>();
				if (managementObjects.Any<ManagementObject>())
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Takes the text from the last "(COM" up to the next ")": "Port (COM12)" gives "COM12".
		/// Returns null when there is no "(COM" or no closing parenthesis after it.
		/// </summary>
		private static string GetSerialPortFromDeviceName(string name)
		{
			int index = name.LastIndexOf("(COM");
			if (index == -1)
			{
				return null;
			}
			name = name.Substring(index + 1);
			index = name.IndexOf(")");
			if (index == -1)
			{
				return null;
			}
			return name.Substring(0, index);
		}

		/// <summary>
		/// Each result object becomes an Item element with one child per property, named after that
		/// property. Arrays are joined as "a, b, " with a trailing separator, and null values leave
		/// the element empty.
		/// </summary>
		private static string LogWMIQuery(string fileName, string query)
		{
			ManagementObject[] managementObjects = (
				from ManagementObject p in new ManagementObjectSearcher("root\\CIMV2", query).Get()
				select p).ToArray<ManagementObject>();
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement root = xmlDoc.CreateElement("Root");
			for (int i = 0; i < managementObjects.Length; i++)
			{
				ManagementObject mo = managementObjects[i];
				XmlElement item = xmlDoc.CreateElement("Item");
				PropertyData[] propertyDataArray = (
					from PropertyData p in mo.Properties
					select p).ToArray<PropertyData>();
				for (int j = 0; j < propertyDataArray.Length; j++)
				{
					PropertyData property = propertyDataArray[j];
					XmlElement element = xmlDoc.CreateElement(property.Name);
					if (property.Value != null)
					{
						if (property.Value as Array != null)
						{
							StringBuilder stringBuilder = new StringBuilder();
							foreach (object obj in property.Value as Array)
							{
								if (obj != null)
								{
									stringBuilder.AppendFormat("{0}, ", obj.ToString());
								}
								else
								{
									stringBuilder.Append(", ");
								}
							}
							element.InnerText = stringBuilder.ToString();
						}
						else
						{
							element.InnerText = property.Value.ToString();
						}
					}
					item.AppendChild(element);
				}
				root.AppendChild(item);
			}
			xmlDoc.AppendChild(root);
			// The file is saved relative to the current directory, which is also the base of the
			// returned path.
			xmlDoc.Save(fileName);
			return Path.Combine(Environment.CurrentDirectory, fileName);
		}
	}
}
