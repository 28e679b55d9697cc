/*
 * Talks to the device in an ASCII line protocol. Each command is ">", then its letters, then a
 * carriage return (13). Payloads go out as ">DS", a length byte, ":" and the data. Incoming frames
 * are a 5-byte header, 32 payload bytes and a 13 terminator, and only the payload is raised as
 * CalletorDataReceive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;

namespace AlmeVo.Devices
{
    public class IqrfDevice : CalletorDevice
    {
        private byte[] _dataReceiveHeader = new byte[] { 60, 68, 82, 32, 58 };

        public IqrfDevice(string deviceId, string devicePort) : base(deviceId, devicePort)
        { }

        public bool SendCommandTest()
        {
            // An empty command sends just ">" followed by 13.
            return this.SendCommand("");
        }

        public bool SendCommandResetDevice()
        {
            return this.SendCommand("R");
        }

        public bool SendCommandResetTR()
        {
            return this.SendCommand("RT");
        }

        public bool SendCommandGetUSBDeviceInfo()
        {
            return this.SendCommand("I");
        }

        public bool SendCommandGetTRInfo()
        {
            return this.SendCommand("IT");
        }

        public bool SendCommandConnectivityIndication()
        {
            return this.SendCommand("B");
        }

        public bool SendCommandGetStatus()
        {
            return this.SendCommand("S");
        }

        public bool SendCommandSwitchToUSBCustomClass()
        {
            return this.SendCommand("U");
        }

        public bool SendCommandSendData(byte[] dataToSend)
        {
            List<byte> data = new List<byte>();
            data.AddRange(Encoding.GetBytes(">DS"));
            // The length is one unchecked byte, so a 300-byte payload is sent with length 44.
            data.Add((byte)dataToSend.Length);
            data.Add(Encoding.GetBytes(":").First());
            data.AddRange(dataToSend);
            data.Add(13);
            return base.SendDataInt(data.ToArray<byte>());
        }

        public override bool SendData(byte[] data)
        {
            return SendCommandSendData(data);
        }

        protected override void TryReceiveCalletorData(List<byte> data)
        {
            if (data.Count < 38)
            {
                return;
            }
            int i = 0;
            for (int j = 0; j < data.Count; j++)
            {
                if (i < this._dataReceiveHeader.Count<byte>() && data[j] == this._dataReceiveHeader[i])
                {
                    i++;
                }
                else
                {
                    // On a mismatch the header match starts over, counting the current byte if it
                    // equals the first header byte.
                    i = data[j] == this._dataReceiveHeader[0] ? 1 : 0;
                }
                // j is the last header byte, and the frame is complete only when byte j+33 is 13.
                // With the header at 0..4 this needs 38 bytes with byte 37 equal to 13; bytes
                // 5..36 are raised and 38 are removed.
                if (i == this._dataReceiveHeader.Count<byte>() && data.Count > j + 33 && data[j + 33] == 13)
                {
                    base.OnCalletorDataReceiveInt(data.Skip<byte>(j + 1).Take<byte>(32).ToArray<byte>());
                    data.RemoveRange(0, j + 34);
                    break;
                }
            }
        }

        private bool SendCommand(string command)
        {
            List<byte> data = new List<byte>();
            data.Add(Encoding.GetBytes(">").First());
            data.AddRange(Encoding.GetBytes(command));
            data.Add(13);
            return base.SendDataInt(data.ToArray<byte>());
        }
    }
}
