/*
 * Checks the windows and Localization. The main window must show a localized text for every
 * control on every SW1 and SW2 combination and keep its bound boxes in step with the newest frame.
 * Localization.Get must format its arguments and pass unknown keys through, and the debug window
 * must log a received chunk in hex. A text counts as missing when IsKey says it still looks like a
 * key; Texts gathers every text of a window, ToolStrip items and their drop-down items included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlmeVo.Devices;
using AlmeVo.Forms;
using AlmeVo.Utils;
using Xunit;

namespace AlmeVo.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Localization.Get gives a key without a text back as it is, so a text that looks like a
        /// key (Form.control, Name_suffix) or is one of the plain message keys is a missing text.
        /// </summary>
        private static bool IsKey(string text)
        {
            // For example, "MainForm.lblTitle" and "Mode_Summer" match, being a letter, then word
            // characters, up to a dot or underscore; the six listed words are keys without such a
            // separator.
            return Regex.IsMatch(text, @"^[A-Za-z]\w*[._]") || new[] { "On", "Off", "Summer", "Winter", "Podlaha", "Radiator" }.Contains(text);
        }

        private static IEnumerable<string> Texts(Control control)
        {
            // Child controls are walked recursively; a ToolStrip's items are not controls, so they
            // are added separately below.
            IEnumerable<string> texts = new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts));
            ToolStrip toolStrip = control as ToolStrip;
            return toolStrip == null ? texts : texts.Concat(toolStrip.Items.Cast<ToolStripItem>().SelectMany(Texts));
        }

        private static IEnumerable<string> Texts(ToolStripItem item)
        {
            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            // Drop-down menus are followed to any depth, and an item without drop-downs adds only
            // its own text.
            return new[] { item.Text }.Concat(dropDownItem == null ? new string[0] : dropDownItem.DropDownItems.Cast<ToolStripItem>().SelectMany(Texts));
        }

        [Fact]
        public void The_main_window_shows_a_text_for_every_key_on_every_system_and_program()
        {
            using (var line = new PseudoTerminal())
            {
                var controller = new CalletorDeviceController(new GeneralDevice(null, line.Port));
                int received = 0;
                using (var form = new MainForm(controller))
                {
                    controller.DataReceive += () => received++;
                    form.Show();
                    controller.Start();
                    try
                    {
                        // Texts shown before any frame arrives are checked as well.
                        var keys = new List<string>(Texts(form).Where(IsKey));
                        for (byte sw1 = 1; sw1 <= 4; sw1++)
                        {
                            for (byte sw2 = 1; sw2 <= 15; sw2++)
                            {
                                byte[] frame = ControllerTests.Frame(sw1, sw2);
                                // NPL1 0 or 1 shows the backup boiler note on systems 5 to 10.
                                frame[16] = (byte)(sw1 % 2);
                                line.Write(frame);
                                // The target is copied into a local, so the WaitFor lambda
                                // compares against a fixed count and not against the counter it is
                                // waiting on.
                                int count = received + 1;
                                Assert.True(PseudoTerminal.WaitFor(() => received == count));
                                // Each missing text is tagged with the SW1 and SW2 that showed it,
                                // so a failure names the combination.
                                keys.AddRange(Texts(form).Where(IsKey).Select(p => string.Format("{0} (SW1 {1}, SW2 {2})", p, sw1, sw2)));
                            }
                        }
                        // All 60 combinations, 4 times 15, must leave no key on screen.
                        Assert.Empty(keys);
                        Control tks = form.Controls.Find("tbTKS", true).Single();
                        Assert.Equal("41", tks.Text);

                        // The same program and system with other readings: the bound boxes follow.
                        byte[] next = ControllerTests.Frame(4, 15);
                        // Byte 5 is TKS and byte 12 is TMIN, so the boxes must change from 41 and
                        // 48 to 99 and 30. DOBN 63 minus DOB 62 is 1 in device units, shown as 10.
                        next[5] = 99;
                        next[12] = 30;
                        int frames = received + 1;
                        line.Write(next);
                        Assert.True(PseudoTerminal.WaitFor(() => received == frames));
                        Assert.Equal("99", tks.Text);
                        Assert.Equal("30", form.Controls.Find("tbTMIN", true).Single().Text);
                        // PRIZNAKY_03 bit 4 clear: the remaining time DOBN - DOB is shown.
                        Assert.Equal("10", form.Controls.Find("tbDOB", true).Single().Text);

                        // A closed window no longer stops the controller taking frames.
                        form.Close();
                        line.Write(next);
                        Assert.True(PseudoTerminal.WaitFor(() => received == frames + 1));
                    }
                    finally
                    {
                        controller.Stop();
                    }
                }
            }
        }

        [Fact]
        public void Get_formats_the_text_with_its_arguments_and_gives_an_unknown_key_back()
        {
            // The text for LastDataRead must differ from its key and have its placeholder filled
            // with 42, while a key with no text comes back unchanged.
            string text = Localization.Get("LastDataRead", 42);
            Assert.Contains("42", text);
            Assert.DoesNotContain("{0}", text);
            Assert.NotEqual("LastDataRead", text);
            Assert.Equal("No.Such_Key", Localization.Get("No.Such_Key"));
        }

        [Fact]
        public void The_debug_window_shows_a_received_chunk_in_hex_as_the_log_line_file_receiver_reads()
        {
            using (var line = new PseudoTerminal())
            {
                var device = new GeneralDevice(null, line.Port);
                using (var form = new DebugForm(device))
                {
                    // The form starts before the device, so its handler is in place before any
                    // bytes are read.
                    form.Start();
                    device.Start();
                    try
                    {
                        ((RadioButton)form.Controls.Find("rbHexadecimal", true).Single()).Checked = true;
                        // Hex mode is chosen before the bytes arrive, so 0x0A shows as 0A and not
                        // as a line break.
                        line.Write(0x0A, 0x1F);
                        Control output = form.Controls.Find("txtOutput", true).Single();
                        Assert.True(PseudoTerminal.WaitFor(() => output.Text.Length > 0));
                        // One line holds a time with milliseconds, "<" for received, each byte as
                        // two hex digits and a space, then a line end; this is the layout
                        // FileReceiver reads in DeviceTests.
                        Assert.Matches(@"^\d\d:\d\d:\d\d\.\d{3} < 0A 1F \r?\n$", output.Text);
                    }
                    finally
                    {
                        form.Stop();
                        device.Stop();
                    }
                }
            }
        }
    }
}
