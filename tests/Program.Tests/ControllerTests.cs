/*
 * Drives CalletorDeviceController over a PseudoTerminal line. Each test builds a 32-byte device
 * frame with Frame, writes it, waits until DataReceive has fired the expected number of times, and
 * then checks the controller's Model or the bytes it wrote back. When the model asks for a save,
 * the controller answers a received frame with a frame of its own, so a reply is read from the
 * line after the next frame is written. Every test that starts the controller stops it in finally.
 * One test shows that a port that cannot open is reported through Error, and Start does not throw.
 */
using System;
using System.Linq;
using System.Text;
using AlmeVo.Devices;
using AlmeVo.Model;
using Xunit;

namespace AlmeVo.Tests
{
    public class ControllerTests
    {
        /// <summary>
        /// A device frame: the header, field n (0-26) in byte 4 + n, and a last byte the controller
        /// does not read. TAS_sig is -10, SW1 2 (SpinaciHodiny), SW2 7 (System7A).
        /// </summary>
        public static byte[] Frame(byte sw1 = 2, byte sw2 = 7)
        {
            // Byte n holds 40 + (n - 4) for n from 4 to 30, so TKS (field 1) reads 41 and
            // PRIZNAKY_03 (field 26) reads 66; byte 31 is 0x99, giving 32 bytes in all.
            byte[] frame = new byte[] { 0xEE, 0x55, 0x3B, 0x32 }
                .Concat(Enumerable.Range(0, 27).Select(n => (byte)(40 + n))).Concat(new byte[] { 0x99 }).ToArray();
            frame[4] = 0xF6;
            // Without these two writes, fields 24 and 25 would hold 64 and 65; FormTests passes
            // every SW1 from 1 to 4 and SW2 from 1 to 15 through here.
            frame[28] = sw1;
            frame[29] = sw2;
            return frame;
        }

        [Fact]
        public void A_frame_fills_the_model_and_a_flagged_user_block_is_sent_once()
        {
            using (var line = new PseudoTerminal())
            {
                var controller = new CalletorDeviceController(new GeneralDevice(null, line.Port));
                int received = 0;
                // Every WaitFor below polls this counter, which goes up once for each frame the
                // controller has taken into the model.
                controller.DataReceive += () => received++;
                controller.Start();
                try
                {
                    byte[] frame = Frame();
                    line.Write(frame);
                    Assert.True(PseudoTerminal.WaitFor(() => received == 1));

                    CalletorDataModel model = controller.Model;
                    CalletorDataModelInput input = model.Input;
                    // The 27 fields are read back in frame order, so the expected values run 40 +
                    // n. Both arrays are compared as boxed objects, so each field is cast to int,
                    // except the signed TAS_sig and SERVO_sig, which are compared as sbyte.
                    Assert.Equal(new object[] { (sbyte)-10, 41, 42, 43, 44, 45, 46, (sbyte)47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 2, 7, 66 },
                        new object[] { input.TAS_sig, (int)input.TKS, (int)input.TVS, (int)input.TVP, (int)input.TTS, (int)input.TTL, (int)input.TTC, input.SERVO_sig,
                            (int)input.TMIN, (int)input.TMAX, (int)input.KMAX, (int)input.TVC, (int)input.NPL1, (int)input.NPL, (int)input.NPD, (int)input.NPVP,
                            (int)input.NTC, (int)input.POC_L, (int)input.PRIZNAKY, (int)input.POC_VP, (int)input.CAS, (int)input.CASN, (int)input.DOB, (int)input.DOBN,
                            (int)input.SW1, (int)input.SW2, (int)input.PRIZNAKY_03 });
                    Assert.Equal(ProgramEnum.SpinaciHodiny, model.Program);
                    Assert.Equal(SystemEnum.System7A, model.System);
                    Assert.True(model.IsProgramSystemSet);
                    Assert.False(model.SystemProgramChanged);
                    // XTAS is true for a TAS_sig of -10 here and false for -128 in the next test.
                    Assert.True(model.XTAS);
                    // With no save pending, Output.NTMIN mirrors the device's TMIN field, 48.
                    Assert.Equal(48, model.Output.NTMIN);

                    model.Output.NTMIN = 22;
                    model.Output.NTMAX = 33;
                    model.Output.NKMAX = 99;
                    model.Output.NTVC_trans = 44;
                    model.Output.P_PRM2 = true;
                    // A counter of 2 makes the controller answer the next frame with the user
                    // block and then count down.
                    model.SavingUserDataCounter = 2;
                    line.Write(frame);
                    // The reply is the received frame with NTMIN, NTMAX, NKMAX and NTVC_trans
                    // written unscaled into fields 8 to 11 (bytes 12 to 15), and its last byte set
                    // to 0 in place of 0x99.
                    byte[] expected = (byte[])frame.Clone();
                    expected[12] = 22;
                    expected[13] = 33;
                    expected[14] = 99;
                    expected[15] = 44;
                    expected[31] = 0;
                    Assert.Equal(expected, line.Read(32));
                    Assert.True(PseudoTerminal.WaitFor(() => received == 2));
                    // After the send the counter has fallen to 1 and P_PRM2 is cleared, so the
                    // flag goes out in one reply only.
                    Assert.Equal(1, model.SavingUserDataCounter);
                    Assert.False(model.Output.P_PRM2);

                    line.Write(frame);
                    Assert.True(PseudoTerminal.WaitFor(() => received == 3));
                    // The third frame brings the counter to 0, after which Output follows the
                    // device again: NTMIN is back to 48, not the 22 that was sent.
                    Assert.Equal(0, model.SavingUserDataCounter);
                    Assert.Equal(48, model.Output.NTMIN);
                }
                finally
                {
                    controller.Stop();
                }
            }
        }

        [Fact]
        public void The_service_block_is_sent_in_device_units_and_follows_the_raw_device_values()
        {
            using (var line = new PseudoTerminal())
            {
                var controller = new CalletorDeviceController(new GeneralDevice(null, line.Port));
                int received = 0;
                controller.DataReceive += () => received++;
                controller.Start();
                try
                {
                    // No outdoor signal, and P_PRM (PRIZNAKY bit 5) clear, so Input.DOBN_trans
                    // would not show DOBN.
                    byte[] frame = Frame();
                    // 0xF6 is replaced by 0x80, -128 as a signed byte, which gives XTAS false;
                    // byte 22 is field 18, PRIZNAKY.
                    frame[4] = 0x80;
                    frame[22] = 0;
                    line.Write(frame);
                    Assert.True(PseudoTerminal.WaitFor(() => received == 1));
                    CalletorDataModel model = controller.Model;
                    Assert.False(model.XTAS);
                    CalletorDataModelOutput output = model.Output;
                    // Service values are shown scaled. DOBN 63 and CASN 61 times 10 give 630 and
                    // 610. NPL, NPD and NPVP (53, 54, 55) divided by 4 all truncate to 13. NTC 56
                    // and TTLN, taken from TTL 45 in field 5, pass through unchanged.
                    Assert.Equal(new[] { 630, 610, 53 / 4, 54 / 4, 55 / 4, 56, 45 },
                        new[] { output.DOBN_trans, output.CASN_trans, output.NPL_trans, output.NPD_trans, output.NPVP_trans, output.NTC, output.TTLN });

                    output.DOBN_trans = 300;
                    output.CASN_trans = 120;
                    output.NPL_trans = 2;
                    output.NPD_trans = 1;
                    output.NPVP_trans = 5;
                    output.NTC = 70;
                    output.TTLN = 60;
                    output.P_PRM1 = true;
                    // The service counter works like the user counter: it triggers the reply and
                    // is counted down once per send.
                    model.SavingServiceDataCounter = 2;
                    line.Write(frame);
                    byte[] sent = line.Read(32);
                    // Going out, the scaling is undone: 300 / 10 = 30 into byte 27, 120 / 10 = 12
                    // into byte 25, and 2, 1 and 5 times 4 give 8, 4 and 20 in bytes 17 to 19; NTC
                    // and TTLN are written as given.
                    Assert.Equal(new byte[] { 30, 12, 8, 4, 20, 70, 60 }, new[] { sent[27], sent[25], sent[17], sent[18], sent[19], sent[20], sent[9] });
                    // Every other byte from 0 to 30 must be the received frame unchanged; byte 31
                    // is left out of this comparison.
                    Assert.Equal(frame.Take(31).Where((b, i) => i != 27 && i != 25 && i != 17 && i != 18 && i != 19 && i != 20 && i != 9),
                        sent.Take(31).Where((b, i) => i != 27 && i != 25 && i != 17 && i != 18 && i != 19 && i != 20 && i != 9));
                    Assert.True(PseudoTerminal.WaitFor(() => received == 2));
                    Assert.Equal(1, model.SavingServiceDataCounter);
                    // P_PRM1 is cleared after one service reply, just as P_PRM2 was after the user
                    // reply.
                    Assert.False(output.P_PRM1);
                }
                finally
                {
                    controller.Stop();
                }
            }
        }

        [Fact]
        public void A_device_whose_port_cannot_open_is_reported_through_Error()
        {
            // This port name cannot be opened; the message is checked only after Stop, by which
            // time Error must have fired with some text.
            var controller = new CalletorDeviceController(new GeneralDevice(null, "/nonexistent/COM9"));
            string message = null;
            controller.Error += e => message = e.ErrorMessage;
            controller.Start();
            controller.Stop();
            Assert.False(string.IsNullOrEmpty(message));
        }

        [Fact]
        public void An_iqrf_device_hands_on_the_32_bytes_after_its_header_and_frames_what_it_sends()
        {
            using (var line = new PseudoTerminal())
            {
                var device = new IqrfDevice(null, line.Port);
                var controller = new CalletorDeviceController(device);
                int received = 0;
                controller.DataReceive += () => received++;
                controller.Start();
                try
                {
                    byte[] frame = Frame();
                    // An IQRF message wraps the 32-byte frame between the ASCII header "<DR :" and
                    // a CR (13). TKS 41 and PRIZNAKY_03 66, the first and last data fields, show
                    // that the controller saw exactly the frame.
                    byte[] message = Encoding.ASCII.GetBytes("<DR :").Concat(frame).Concat(new byte[] { 13 }).ToArray();
                    line.Write(message);
                    Assert.True(PseudoTerminal.WaitFor(() => received == 1));
                    Assert.Equal(41, controller.Model.Input.TKS);
                    Assert.Equal(66, controller.Model.Input.PRIZNAKY_03);

                    // Here P_PRM2 is set with no save counter, and that alone is enough for the
                    // next received frame to be answered.
                    controller.Model.Output.P_PRM2 = true;
                    line.Write(message);
                    // The reply is 38 bytes: a 5-byte prefix of ">DS", the byte 32 and ":", then
                    // the 32-byte frame starting with the device header, then CR at index 37.
                    byte[] sent = line.Read(38);
                    Assert.Equal(Encoding.ASCII.GetBytes(">DS").Concat(new byte[] { 32 }).Concat(Encoding.ASCII.GetBytes(":")), sent.Take(5));
                    Assert.Equal(new byte[] { 0xEE, 0x55, 0x3B, 0x32 }, sent.Skip(5).Take(4));
                    Assert.Equal(13, sent[37]);

                    // Both commands write a fixed ASCII line ending in CR, ">RT" and ">", and
                    // return true once it is written.
                    Assert.True(device.SendCommandResetTR());
                    Assert.Equal(Encoding.ASCII.GetBytes(">RT\r"), line.Read(4));
                    Assert.True(device.SendCommandTest());
                    Assert.Equal(Encoding.ASCII.GetBytes(">\r"), line.Read(2));
                }
                finally
                {
                    controller.Stop();
                }
            }
        }
    }
}
