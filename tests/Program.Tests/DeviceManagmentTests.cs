/*
 * Checks how DeviceManagment sorts the serial ports listed in a Win32_PnPEntity table into device
 * types, how it decides that a device is still connected, and how it logs that table; it also
 * checks how DeviceForm stores the port picked from the list. Each test instance writes its own
 * table as XML into a fresh temporary folder, named by the WMI_DATA environment variable. The
 * constructor then refreshes AvailableCalletorDevices, so every test starts from the same seven
 * rows. A test that rewrites the table later sees the change without another refresh call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AlmeVo.Devices;
using AlmeVo.Forms;
using Xunit;

namespace AlmeVo.Tests
{
    /// <summary>
    /// Serves a table of serial ports through the WMI stand-in (stubs/System.Management).
    /// </summary>
    public class DeviceManagmentTests : IDisposable
    {
        /// <summary>
        /// Every row carries this ClassGuid, the printer port included, so the rows differ only by
        /// name, DeviceID and manufacturer.
        /// </summary>
        private const string Ports = "{4D36E978-E325-11CE-BFC1-08002BE10318}";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and table
        /// file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DeviceManagmentTests()
        {
            Directory.CreateDirectory(_folder);
            Environment.SetEnvironmentVariable("WMI_DATA", _folder);
            WriteTable(
                Row("IQRF (COM4)", @"USB\VID_AAAA&PID_0001\5", "MICRORISC s.r.o."),
                Row("Serial over radio (COM5)", @"BTHENUM\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0000\7&1", "Microsoft"),
                Row("USB-to-Serial (COM6)", @"USB\VID_067B&PID_2303\5&1", "Vendor"),
                Row("Communications Port (COM1)", @"ACPI\PNP0501\1", "(Standard port types)"),
                Row("USB Serial Port (COM7)", @"FTDIBUS\VID_0403+PID_6001+A1\0000", "FTDI"),
                Row("Communications Port (COM2)", @"ACPI\PNP0501\2", null),
                Row("Printer Port (LPT1)", @"ACPI\PNP0400\1", "(Standard port types)"));
            // Fills AvailableCalletorDevices from the rows just written; the tests read that list
            // without refreshing it again.
            DeviceManagment.UpdateAvailableCalletorDevices();
        }

        public void Dispose()
        {
            // Clearing the variable means no table folder is named after this instance is gone.
            Environment.SetEnvironmentVariable("WMI_DATA", null);
        }

        private static XElement Row(string name, string deviceId, string manufacturer)
        {
            // A null manufacturer yields a null child, which XElement skips, so the COM2 row has
            // no Manufacturer element at all.
            return new XElement("Item", new XElement("Name", name), new XElement("ClassGuid", Ports),
                new XElement("DeviceID", deviceId), new XElement("Description", name), manufacturer == null ? null : new XElement("Manufacturer", manufacturer));
        }

        private void WriteTable(params XElement[] rows)
        {
            // Each call replaces the whole table file, which is how a test removes rows.
            new XDocument(new XElement("Root", rows)).Save(Path.Combine(_folder, "Win32_PnPEntity.xml"));
        }

        [Fact]
        public void Ports_are_classified_and_get_their_device_class()
        {
            // The list keeps the table's order and drops LPT1. The radio row is classed as
            // Bluetooth, the three other vendor rows as Iqrf, Max232 or Unknown, and both ACPI
            // rows as Physical; COM2 is Physical even without a manufacturer.
            Assert.Equal(new[] { "COM4 Iqrf", "COM5 Bluetooth", "COM6 Max232", "COM1 Physical", "COM7 Unknown", "COM2 Physical" },
                DeviceManagment.AvailableCalletorDevices.Select(p => p.SerialPort + " " + p.DeviceType));
            Assert.IsType<IqrfDevice>(CalletorDevice.TryCreateDevice("COM4"));
            Assert.IsType<BluetoothDevice>(CalletorDevice.TryCreateDevice("COM5"));
            Assert.IsType<Max232Device>(CalletorDevice.TryCreateDevice("COM6"));
            // Physical and Unknown ports both get a GeneralDevice, and a port with no row gives
            // null.
            Assert.IsType<GeneralDevice>(CalletorDevice.TryCreateDevice("COM1"));
            Assert.IsType<GeneralDevice>(CalletorDevice.TryCreateDevice("COM7"));
            Assert.Null(CalletorDevice.TryCreateDevice("COM9"));
        }

        [Fact]
        public void A_device_counts_as_connected_while_its_row_is_listed()
        {
            // The check goes by DeviceID and reads the current table: once the table is rewritten
            // without the COM1 row, the same id counts as disconnected, with no refresh in
            // between.
            Assert.True(DeviceManagment.CheckCalletorDeviceConnected(@"ACPI\PNP0501\1"));
            WriteTable(Row("USB Serial Port (COM7)", @"FTDIBUS\VID_0403+PID_6001+A1\0000", "FTDI"));
            Assert.False(DeviceManagment.CheckCalletorDeviceConnected(@"ACPI\PNP0501\1"));
        }

        [Fact]
        public void The_logged_table_is_the_table_read()
        {
            string currentDirectory = Environment.CurrentDirectory;
            // The current directory is moved into the test folder for the log call and restored in
            // finally, so later tests see the usual directory.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(_folder, "log")).FullName;
            try
            {
                string fileName = DeviceManagment.LogWin32_PnPEntity();
                // The logged XML must match the written table node for node.
                Assert.True(XNode.DeepEquals(XDocument.Load(Path.Combine(_folder, "Win32_PnPEntity.xml")).Root, XDocument.Load(fileName).Root));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        [Fact]
        public void The_device_form_stores_the_chosen_port()
        {
            // With COM1 as the default, the form preselects the COM1 row; SubItems[1] holds the
            // port name.
            RegistryConfiguration.DefaultSerialPort = "COM1";
            using (var form = new DeviceForm())
            {
                form.Show();
                var devices = (ListView)form.Controls.Find("lvDevices", true).Single();
                var ok = (Button)form.Controls.Find("btnOk", true).Single();
                Assert.Equal("COM1", devices.SelectedItems.Cast<ListViewItem>().Single().SubItems[1].Text);

                devices.SelectedItems.Clear();
                ok.PerformClick();
                // With nothing selected, OK leaves DialogResult at None, so the dialog does not
                // close.
                Assert.Equal(DialogResult.None, form.DialogResult);

                // Row 2 is COM6, following the order of AvailableCalletorDevices.
                devices.Items[2].Selected = true;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            RegistryConfiguration.DefaultSerialPort = null;
            // Clearing the property and loading it again shows that OK saved COM6, not just set it
            // in memory.
            RegistryConfiguration.Load();
            Assert.Equal("COM6", RegistryConfiguration.DefaultSerialPort);
        }
    }
}
