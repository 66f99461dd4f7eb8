// Stand-in for the STM32F411CE board in its USB HID bootloader (VID 0483, PID 575A), a device this machine lacks:
// a HidSharp device with 512 KiB of flash that answers the bootloader's commands from its own state,
// and a device list that holds it while it is plugged in. Started as an exe, it runs the program with the board plugged in.
namespace Board
{
    using HidSharp;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;

    public class BoardList : DeviceList
    {
        public BoardDevice board;

        /// <summary>
        /// Only this one board is listed, and only while plugged is true, unlike HidSharp's
        /// DeviceList.Local, which enumerates the system's attached devices.
        /// </summary>
        public override IEnumerable<Device> GetAllDevices()
        {
            return board.plugged ? new Device[] { board } : new Device[0];
        }

        public override bool AreDriversBeingInstalled
        {
            get { return false; }
        }
    }

    public class BoardDevice : HidDevice
    {
        public const uint FLASH_BASE = 0x08000000;
        public byte[] flash = new byte[512 * 1024];
        public string chip = "STM32F411CE";
        public uint version = 0x00010002;
        public byte[] uid = { 0x30, 0x00, 0x41, 0x00, 0x0D, 0x51, 0x33, 0x32, 0x34, 0x37, 0x38, 0x39 };
        public bool read_protection = false;
        public bool plugged = true;
        public BoardStream stream;
        private BoardList list = new BoardList();
        private uint write_address;
        private int written;

        // Puts a new board, plugged in, in place of HidSharp's DeviceList.Local.
        public static BoardDevice plug_in()
        {
            BoardDevice board = new BoardDevice();
            typeof(DeviceList).GetProperty("Local").SetValue(null, board.list, null);
            return board;
        }

        public BoardDevice()
        {
            list.board = this;
            for (int i = 0; i < flash.Length; i++)
                flash[i] = 0xff;
        }

        public void plug(bool plugged)
        {
            this.plugged = plugged;
            if (plugged == false && stream != null)
                stream.Close();
            list.RaiseChanged();
        }

        public void receive(byte[] datas)
        {
            if (Encoding.ASCII.GetString(datas, 0, 8) != "GMTboot:")
            {
                Array.Copy(datas, 0, flash, write_address - FLASH_BASE, 64);
                write_address += 64;
                written += 64;
                if (written % 1024 == 0)
                    reply(Encoding.ASCII.GetBytes("GMTboot:"));
                return;
            }
            uint address = (uint)(datas[10] << 24 | datas[11] << 16 | datas[12] << 8 | datas[13]);
            switch (datas[8])
            {
                case 0: write_address = FLASH_BASE + address; written = 0; break;
                case 1: new Thread(restart) { IsBackground = true }.Start(); break;
                case 2: reply(Encoding.ASCII.GetBytes(chip)); break;
                case 4: for (int i = 0x8000; i < flash.Length; i++) flash[i] = 0xff; break;
                case 5: reply(BitConverter.GetBytes(version)); break;
                case 6: byte[] chunk = new byte[64]; Array.Copy(flash, address - FLASH_BASE, chunk, 0, 64); reply(chunk); break;
                case 7: reply(uid); break;
                case 8: read_protection = true; break;
                case 9: read_protection = false; break;
            }
        }

        private void restart()
        {
            plug(false);
            Thread.Sleep(500);
            plug(true);
        }

        private void reply(byte[] datas)
        {
            byte[] report = new byte[65];
            Array.Copy(datas, 0, report, 1, datas.Length);
            stream.push(report);
        }

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            if (plugged == false)
                throw new IOException("The board is not plugged in.");
            stream = new BoardStream(this);
            return stream;
        }

        public override string GetFileSystemName() { return DevicePath; }
        public override string DevicePath { get { return "stand-in board"; } }
        public override int GetMaxInputReportLength() { return 65; }
        public override int GetMaxOutputReportLength() { return 65; }
        public override int GetMaxFeatureReportLength() { return 0; }
        public override int VendorID { get { return 0x0483; } }
        public override int ProductID { get { return 0x575A; } }
        public override int ReleaseNumberBcd { get { return 0x0200; } }
    }

    public class BoardStream : HidStream
    {
        public bool closed = false;
        private BoardDevice board;
        private Queue<byte[]> reports = new Queue<byte[]>();

        public BoardStream(BoardDevice board) : base(board)
        {
            this.board = board;
            ReadTimeout = WriteTimeout = 3000;
        }

        public override int ReadTimeout { get; set; }
        public override int WriteTimeout { get; set; }

        public void push(byte[] report)
        {
            lock (reports)
            {
                reports.Enqueue(report);
                Monitor.PulseAll(reports);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (reports)
            {
                while (reports.Count == 0 && closed == false)
                    if (Monitor.Wait(reports, ReadTimeout) == false)
                        throw new TimeoutException();
                if (closed)
                    throw new IOException("The board has left the bus.");
                byte[] report = reports.Dequeue();
                count = Math.Min(count, report.Length);
                Array.Copy(report, 0, buffer, offset, count);
                return count;
            }
        }

        /// <summary>
        /// Write skips the report id byte and hands 64 data bytes straight to the board's receive
        /// on the caller's thread instead of sending them to a USB device.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (closed)
                throw new IOException("The board has left the bus.");
            byte[] datas = new byte[64];
            Array.Copy(buffer, offset + 1, datas, 0, Math.Min(64, count - 1));
            board.receive(datas);
        }

        /// <summary>
        /// Feature reports throw NotSupportedException here, unlike HidSharp's HidStream, which
        /// exchanges them with the device.
        /// </summary>
        public override void GetFeature(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override void SetFeature(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }

        protected override void Dispose(bool disposing)
        {
            lock (reports)
            {
                closed = true;
                Monitor.PulseAll(reports);
            }
            base.Dispose(disposing);
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            BoardDevice.plug_in();
            typeof(selrotec.Form_firmware).Assembly.EntryPoint.Invoke(null, null);
        }
    }
}
