/*
 * Stores one setting, the default serial port name, under a per-user registry key. Both methods
 * swallow every exception, so a failed load leaves the property as it was and a failed save is
 * silent.
 */
using System;
using Microsoft.Win32;

namespace AlmeVo
{
    public static class RegistryConfiguration
    {
        private const string AppRootKey = @"Software\JALNEREX\AlmeVo";
        public static string DefaultSerialPort { get; set; }
        public static void Load()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(AppRootKey);
                if (key != null)
                {
                    // The current value is passed as the default, so it survives when the key
                    // exists but has no such value.
                    DefaultSerialPort = (string)key.GetValue(nameof(DefaultSerialPort), DefaultSerialPort);
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// CreateSubKey opens the key, or creates it first if it does not exist yet.
        /// </summary>
        public static void Save()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(AppRootKey);
                key.SetValue(nameof(DefaultSerialPort), DefaultSerialPort, RegistryValueKind.String);
                key.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
