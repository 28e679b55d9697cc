using System;
using System.Windows.Forms;
using AlmeVo.Devices;
using AlmeVo.Forms;
using AlmeVo.Properties;

namespace AlmeVo
{
    static class Program
    {
        /// <summary>
        /// Opens the device on the stored port, or asks for one until the user picks a port that
        /// has a device or cancels. Offline no device is opened. With the Debug setting a debug
        /// window shows the device's bytes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            RegistryConfiguration.Load();

            CalletorDevice device = null;
            if (!Settings.Default.Offline)
            {
                device = CalletorDevice.TryCreateDevice(RegistryConfiguration.DefaultSerialPort);
                while (device == null)
                {
                    using (var deviceForm = new DeviceForm())
                    {
                        if (deviceForm.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    device = CalletorDevice.TryCreateDevice(RegistryConfiguration.DefaultSerialPort);
                }
            }

            var controller = new CalletorDeviceController(device);
            var form = new MainForm(controller);
            if (Settings.Default.Debug && device != null)
            {
                var debugForm = new DebugForm(device);
                debugForm.FormClosed += (sender, e) => debugForm.Stop();
                debugForm.Start();
            }
            controller.Start();
            Application.Run(form);
            controller.Stop();
        }
    }
}
