/*
 * Tests the receiving side of the devices on their own. GeneralDevice and IqrfDevice read frames
 * from a PseudoTerminal line and raise CalletorDataReceive with the frame bytes, and FileReceiver
 * replays a hex log through DataReceive. Each test polls the list its handler fills with WaitFor
 * and stops the device or receiver in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AlmeVo.Devices;
using Xunit;

namespace AlmeVo.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void A_general_device_finds_a_frame_that_arrives_in_two_chunks_after_stray_bytes()
        {
            using (var line = new PseudoTerminal())
            {
                var device = new GeneralDevice(null, line.Port);
                var frames = new List<byte[]>();
                device.CalletorDataReceive += e => frames.Add(e.Data);
                device.Start();
                try
                {
                    byte[] frame = ControllerTests.Frame();
                    // The stray bytes 1, 0x55, 0x3B look like part of a header but have no 0xEE
                    // before them, and the frame is cut after 10 bytes, so the device must skip
                    // the junk and join both chunks into one frame.
                    line.Write(new byte[] { 1, 0x55, 0x3B }.Concat(frame.Take(10)).ToArray());
                    // The pause lets the first chunk arrive on its own before the rest follows.
                    Thread.Sleep(300);
                    line.Write(frame.Skip(10).ToArray());
                    Assert.True(PseudoTerminal.WaitFor(() => frames.Count == 1));
                    Assert.Equal(frame, frames[0]);
                    device.Stop();
                    // Once stopped, SendData returns false; Stop then runs a second time in
                    // finally.
                    Assert.False(device.SendData(frame));
                }
                finally
                {
                    device.Stop();
                }
            }
        }

        [Fact]
        public void An_iqrf_device_passes_over_a_header_without_its_CR_and_takes_the_next_frame()
        {
            using (var line = new PseudoTerminal())
            {
                var device = new IqrfDevice(null, line.Port);
                var frames = new List<byte[]>();
                device.CalletorDataReceive += e => frames.Add(e.Data);
                device.Start();
                try
                {
                    byte[] header = Encoding.ASCII.GetBytes("<DR :");
                    byte[] frame = ControllerTests.Frame();
                    // The first block holds 32 zero bytes but ends in 0 instead of CR (13), so
                    // only the frame after the second header is reported.
                    line.Write(header.Concat(new byte[32]).Concat(new byte[] { 0 }).Concat(header).Concat(frame).Concat(new byte[] { 13 }).ToArray());
                    Assert.True(PseudoTerminal.WaitFor(() => frames.Count == 1));
                    Assert.Equal(frame, frames[0]);
                }
                finally
                {
                    device.Stop();
                }
            }
        }

        [Fact]
        public void A_file_receiver_replays_the_received_lines_of_a_hex_log_in_order()
        {
            string fileName = Path.GetTempFileName();
            // Each line holds a time, a direction and hex bytes. Only the "<" lines are replayed,
            // so the ">" line is skipped and two chunks come out in file order, even though the
            // clock passes midnight between them.
            File.WriteAllLines(fileName, new[]
            {
                "23:59:59.900 < EE 55 ",
                "23:59:59.950 > 01 02 ",
                "00:00:00.100 < 3B 32 0A ",
            });
            var receiver = new FileReceiver(fileName, Encoding.ASCII);
            var chunks = new List<byte[]>();
            receiver.DataReceive += e => chunks.Add(e.Data);
            receiver.Start();
            try
            {
                Assert.True(PseudoTerminal.WaitFor(() => chunks.Count == 2));
                Assert.Equal(new byte[] { 0xEE, 0x55 }, chunks[0]);
                Assert.Equal(new byte[] { 0x3B, 0x32, 0x0A }, chunks[1]);
            }
            finally
            {
                receiver.Stop();
            }
        }
    }
}
