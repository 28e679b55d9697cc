using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share static state (the WMI tables, the stored port, the current folder).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlmeVo.Tests
{
    /// <summary>
    /// A serial line made by socat in a temporary folder: the code under test opens Port, the test
    /// plays the device at the other end. The test run preloads stubs/ptyioctl.so.
    /// </summary>
    public sealed class PseudoTerminal : IDisposable
    {
        private readonly Process _socat;
        private readonly SerialPort _device;

        public PseudoTerminal()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Port = Path.Combine(folder, "COM3");
            string device = Path.Combine(folder, "device");
            _socat = Process.Start(new ProcessStartInfo("socat",
                string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Port, device)) { UseShellExecute = false });
            Assert.True(WaitFor(() => File.Exists(Port) && File.Exists(device)), "socat made no pseudo-terminal");
            _device = new SerialPort(device) { ReadTimeout = 5000 };
            _device.Open();
        }

        public string Port { get; private set; }

        public void Write(params byte[] data)
        {
            _device.Write(data, 0, data.Length);
        }

        public byte[] Read(int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count; )
            {
                read += _device.Read(data, read, count - read);
            }
            return data;
        }

        public void Dispose()
        {
            _device.Close();
            _socat.Kill();
        }

        /// <summary>
        /// Waits up to 5 s, handling window messages meanwhile so Invoke from other threads runs.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 5000; Thread.Sleep(10))
            {
                Application.DoEvents();
                if (condition())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
