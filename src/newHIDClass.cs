/*
 * Keeps one HidSharp stream open to the first device matching vid and pid, and after auto_connect
 * retries whenever the local device list changes. connect opens the device under the object's lock
 * and starts a background thread that reads 65-byte reports, drops the leading report id byte and
 * passes 64 data bytes to pushReceiveData. When a read or a handler throws, that thread closes the
 * stream, clears bConnected and, unless DisConnect has set closing, raises isConnectedFunc(false).
 * Send writes only while bConnected is true.
 */
namespace NewHID
{
    using HidSharp;
    using System;
    using System.Linq;
    using System.Threading;

    // The board's USB HID link through HidSharp: 64-byte reports, report id 0.
    public class newHIDClass
    {
        public delegate void isConnectedDelegate(bool isConnected);
        public delegate void PushReceiveDataDele(byte[] datas);

        public isConnectedDelegate isConnectedFunc;
        public PushReceiveDataDele pushReceiveData;
        public bool bConnected = false;
        public byte[] hid_in_report = new byte[64];
        private ushort vid;
        private ushort pid;
        private HidStream stream;
        private bool closing = false;

        public newHIDClass(ushort vid, ushort pid)
        {
            this.vid = vid;
            this.pid = pid;
        }

        public void auto_connect()
        {
            // connect returns at once while connected or closing, so extra Changed events open no
            // second stream.
            DeviceList.Local.Changed += (sender, e) => connect();
            connect();
        }

        private void connect()
        {
            HidStream opened;
            lock (this)
            {
                HidDevice device = DeviceList.Local.GetHidDevices(vid, pid).FirstOrDefault();
                if (bConnected || closing || device == null || device.TryOpen(out opened) == false)
                    return;
                opened.ReadTimeout = Timeout.Infinite;
                stream = opened;
                bConnected = true;
            }
            new Thread(() => read_reports(opened)) { IsBackground = true }.Start();
            if (isConnectedFunc != null)
                isConnectedFunc(true);
        }

        private void read_reports(HidStream opened)
        {
            // Holds the report id byte plus 64 data bytes; each report is copied to a fresh array,
            // so handlers may keep it.
            byte[] report = new byte[65];
            try
            {
                while (true)
                {
                    opened.Read(report, 0, report.Length);
                    byte[] datas = new byte[64];
                    Array.Copy(report, 1, datas, 0, 64);
                    if (pushReceiveData != null)
                        pushReceiveData(datas);
                }
            }
            catch (Exception)
            {
            }
            // The lock orders this against DisConnect; after a deliberate close, no disconnect
            // notice is raised.
            lock (this)
            {
                opened.Close();
                bConnected = false;
                if (closing)
                    return;
            }
            if (isConnectedFunc != null)
                isConnectedFunc(false);
        }

        public void Send(byte[] datas)
        {
            byte[] report = new byte[65];
            // datas needs at least 64 bytes or Array.Copy throws to the caller; report[0] stays 0
            // as the report id, and write errors are swallowed.
            Array.Copy(datas, 0, report, 1, 64);
            try
            {
                if (bConnected)
                    stream.Write(report);
            }
            catch (Exception)
            {
            }
        }

        public void flush_in_buffer()
        {
            Array.Clear(hid_in_report, 0, hid_in_report.Length);
        }

        public void DisConnect()
        {
            lock (this)
            {
                closing = true;
                if (stream != null)
                    stream.Close();
            }
        }
    }
}
