/*
 * Drives a USB HID bootloader from a Windows Forms window. It connects to a device by vendor and
 * product ID, checks the device's identity, and writes a binary image to it in 64-byte reports.
 * Each command method builds a 64-byte report that starts with the ASCII header "GMTboot:" and a
 * command code, clears isReceived, and sends the report. hid_received_callback copies each
 * incoming report into motor_board.hid_in_report and sets isReceived, and callers either poll that
 * flag or wait for a fixed time. MyUSBDeviceConnected gates update, reset, erase and
 * read-protection actions, and fileBytes and fileLength are shared by loading, the XOR codec,
 * update and save.
 */
namespace selrotec
{
    using JR.Utils.GUI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using CLass_KeyboardHook;
    using NewHID;

    public class Form_firmware : Form
    {
        /// <summary>
        /// HID link to the board, created in initHardware; its hid_in_report array holds the latest
        /// 64-byte reply and is read directly by every response check.
        /// </summary>
        public newHIDClass motor_board;
        /// <summary>
        /// True only after the connect callback has seen a reply containing "F411CE". The update,
        /// reset, erase and read-protection handlers refuse to run while it is false.
        /// </summary>
        private bool MyUSBDeviceConnected = false;
        /// <summary>
        /// Set by hid_received_callback when a report arrives, and cleared by each command method
        /// before sending, so a true value means a reply arrived after the last command.
        /// </summary>
        private bool isReceived = false;
        public byte[] command_header = Encoding.ASCII.GetBytes("GMTboot:");
        private bool engineering_mode = false;
        private KeyboardHook hook = new KeyboardHook();
        private uint user_code_address = 0x8008000;
        private string fileName;
        private int fileLength = 0;
        private byte[] fileBytes;
        private static ushort myDeviceVID = 0x483;
        private static ushort myDevicePID = 0x575A;
        private Button button_firmware_update;
        private RichTextBox richTextBox_console;
        private TabControl tabControl1;
        private TabPage tabPage_update;
        private TabPage tabPage_debug;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel_usbStatus;
        private ToolStripProgressBar toolStripProgressBar1;
        private Button button_erase;
        private Button button_reset;
        private TabPage tabPage_about;
        private Button button_browser;
        private PictureBox pictureBox_decode;
        private PictureBox pictureBox_encode;
        private Button button_download_firmware;
        private Button button_read_flash;
        private Label label2;
        private Label label1;
        private TextBox textBox_flash_length;
        private TextBox textBox_flash_start_address;
        private GroupBox groupBox_flash;
        private Button button_read_uid;
        private Panel panel_debug;
        private CheckBox checkBox_decode_binary;
        private GroupBox groupBox1;
        private Button button_set_rdp;
        private CheckBox checkBox_rdp_enable;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls; hardware setup waits for the Load event, so the window exists
        /// before the status label and console are written to.
        /// </summary>
        public Form_firmware()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Wires the handler before registering Ctrl+Alt+F10, so the first press is already routed
        /// to hook_KeyPressed.
        /// </summary>
        private void registerHotKey()
        {
            hook.KeyPressed += new EventHandler<CLass_KeyboardHook.KeyPressedEventArgs>(hook_KeyPressed);
            hook.RegisterHotKey(CLass_KeyboardHook.ModifierKey.Alt | ModifierKey.Control, Keys.F10);
        }

        /// <summary>
        /// Unlocks debug features: Load disables the debug tab, and the designer creates the panel
        /// hidden, so both must be switched back on.
        /// </summary>
        private void hook_KeyPressed(object sender, CLass_KeyboardHook.KeyPressedEventArgs e)
        {
            tabPage_debug.Enabled = true;
            panel_debug.Visible = true;
        }

        /// <summary>
        /// initHardware blocks for about two seconds before the title and version lines are
        /// printed, because it waits for the auto-connect to settle.
        /// </summary>
        private void Form_firmware_Load(object sender, EventArgs e)
        {
            registerHotKey();
            initHardware(myDeviceVID, myDevicePID);
            tabPage_debug.Enabled = false;

            string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string fileVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            this.Text = "DORBENO Firmware Update Tool    Ver." + fileVersion + " Build:" + assemblyVersion;
            console_print_line(this.Text);
            console_print_line("Build Version:" + assemblyVersion);
        }

        /// <summary>
        /// Runs its body through InvokeOnUIThread because it touches controls. The identity check
        /// waits a fixed 1000 ms and fails if isReceived is still false. If a reply has arrived,
        /// its bytes are decoded as ASCII and must contain "F411CE" before the board counts as
        /// connected.
        /// </summary>
        public void hid_connected_callback(bool isConnected)
        {
            this.InvokeOnUIThread(delegate ()
            {
                if (isConnected)
                {
                    WeActReadMCU();
                    Thread.Sleep(1000);
                    if (isReceived == false)
                    {
                        toolStripStatusLabel_usbStatus.Text = "OFF";
                        toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Red;
                        MyUSBDeviceConnected = false;
                        console_print_line("No Respond!!");
                        return;
                    }
                    string mystring = Encoding.ASCII.GetString(motor_board.hid_in_report);
                    if (mystring.Contains("F411CE") == true)
                    {
                        toolStripStatusLabel_usbStatus.Text = "ON";
                        toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Green;
                        MyUSBDeviceConnected = true;
                        console_print_line("Connected");

                        // The version and UID reads rely on short fixed sleeps (100 ms and 10 ms)
                        // and do not check isReceived. The first 4 reply bytes become a UInt32 in
                        // the machine's byte order, and the first 8 are printed as hyphenated hex,
                        // such as "01-02-...".
                        WeActReadVersion();
                        Thread.Sleep(100);
                        uint version = BitConverter.ToUInt32(motor_board.hid_in_report, 0);
                        console_print_line(String.Format("Bootloader Version: {0:X8}", version));

                        WeActReadUID();
                        Thread.Sleep(10);
                        mystring = BitConverter.ToString(motor_board.hid_in_report, 0, 8);
                        console_print_line("S/N = " + mystring);
                    }
                    else
                    {
                        toolStripStatusLabel_usbStatus.Text = "OFF";
                        toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Red;
                        MyUSBDeviceConnected = false;
                        console_print_line("Not Correct Board");
                    }
                }
                else
                {
                    toolStripStatusLabel_usbStatus.Text = "OFF";
                    toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Red;
                    MyUSBDeviceConnected = false;
                    console_print_line("DisConnected");
                }
            });
        }

        /// <summary>
        /// Copies exactly 64 bytes, so datas must be at least that long. The copy lands in the
        /// shared hid_in_report buffer, overwriting any earlier reply.
        /// </summary>
        public void hid_received_callback(byte[] datas)
        {
            Array.Copy(datas, 0, motor_board.hid_in_report, 0, 64);
            isReceived = true;
        }

        private void initHardware(UInt16 vid, UInt16 pid)
        {
            // The callbacks are assigned before auto_connect, so a connect event or incoming
            // report during connection reaches this form.
            motor_board = new newHIDClass(vid, pid);
            motor_board.isConnectedFunc = new newHIDClass.isConnectedDelegate(hid_connected_callback);
            motor_board.pushReceiveData = new newHIDClass.PushReceiveDataDele(hid_received_callback);

            motor_board.auto_connect();
            Thread.Sleep(2000);
            // The designer starts the status label as green "ON", so this branch is what turns it
            // red when no device answered within the two-second wait.
            if (motor_board.bConnected == false)
            {
                toolStripStatusLabel_usbStatus.Text = "OFF";
                toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Red;
                MyUSBDeviceConnected = false;
                console_print_line("DisConnected");
            }
        }

        /// <summary>
        /// Builds the identity query, command code 2. Array.Resize pads the 8 header bytes to 64
        /// with zeros, so byte 8 is the command and bytes 9–63 are zero.
        /// </summary>
        public void WeActReadMCU()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 2;
            motor_board.Send(message);

        }

        public void WeActReadVersion()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 5;
            motor_board.Send(message);
        }

        /// <summary>
        /// Command code 0 with a 4-byte offset after byte 9: bytes 10–13 hold the offset most
        /// significant byte first. For example, 0x8000 becomes 00 00 80 00.
        /// </summary>
        public void WeActResetPage(uint offset)
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 0;
            message[9] = 0x3a;
            message[10] = (byte)(offset >> 24);
            message[11] = (byte)(offset >> 16);
            message[12] = (byte)(offset >> 8);
            message[13] = (byte)(offset >> 0);
            motor_board.Send(message);
        }

        public void WeActResetMCU()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 1;
            motor_board.Send(message);
        }

        public void WeActErase()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 4;
            motor_board.Send(message);
        }

        /// <summary>
        /// Command code 6 with the address sent most significant byte first. For example,
        /// 0x08008000 becomes 08 00 80 00 in bytes 10–13, and the reply in hid_in_report holds 64
        /// bytes of data.
        /// </summary>
        public void WeActReadFlash(uint address)
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 6;
            message[9] = 0x3a;
            message[10] = (byte)(address >> 24);
            message[11] = (byte)(address >> 16);
            message[12] = (byte)(address >> 8);
            message[13] = (byte)(address >> 0);
            motor_board.Send(message);
        }

        public void WeActReadUID()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 7;
            motor_board.Send(message);
        }

        /// <summary>
        /// Command code 8. WeActResetRDP sends code 9, and button_set_rdp_Click picks between the
        /// two using the Enable checkbox.
        /// </summary>
        public void WeActSetRDP()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 8;
            motor_board.Send(message);
        }

        public void WeActResetRDP()
        {
            isReceived = false;
            motor_board.flush_in_buffer();
            byte[] message = Encoding.ASCII.GetBytes("GMTboot:");
            Array.Resize<byte>(ref message, 64);
            message[8] = 9;
            motor_board.Send(message);
        }

        /// <summary>
        /// Returns false on cancel and leaves the previous fileName, fileBytes and fileLength
        /// untouched. On success, fileLength always matches fileBytes.Length.
        /// </summary>
        public bool load_bin_file()
        {
            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.Title = "Select file";
            fdlg.InitialDirectory = @".\";
            fdlg.Filter = "bin files (*.*)|*.bin";
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                fileName = fdlg.FileName;
                console_print_line("Open " + fdlg.FileName);
            }
            else
            {
                return false;
            }

            fileBytes = File.ReadAllBytes(fileName);
            fileLength = fileBytes.Length;
            console_print_line(String.Format("{0} bytes", fileBytes.Length));
            return true;
        }

        /// <summary>
        /// An empty FileName means the dialog was cancelled; the method then returns the text
        /// "None" instead of a path, and nothing is written.
        /// </summary>
        public string save_bin_file()
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "bin File|*.bin|All|*.*";
            saveFileDialog1.Title = "Save as bin file";
            saveFileDialog1.ShowDialog();
            string fileName = saveFileDialog1.FileName;
            if (fileName == "")
                return "None";
            File.WriteAllBytes(fileName, fileBytes);
            return fileName;
        }

        /// <summary>
        /// XORs every byte with 0xff, so applying it twice restores the input; for example, 0x12
        /// becomes 0xED and then 0x12 again. It loops over fileLength, not bytes.Length, so it
        /// expects the loaded file buffer.
        /// </summary>
        private void binary_codec(byte[] bytes)
        {
            for (int i = 0; i < fileLength; i++)
            {
                bytes[i] ^= 0xff;
            }
        }

        /// <summary>
        /// Checks in this order: a file must be chosen first, then the device must be connected,
        /// and only then are the bytes optionally decoded and sent.
        /// </summary>
        private void update_firmware()
        {
            if (load_bin_file() == false)
            {
                console_print_line("No File");
                return;
            }
            if (MyUSBDeviceConnected == false)
            {
                FlexibleMessageBox.FONT = new Font("Impact", 12, FontStyle.Italic);
                FlexibleMessageBox.Show("Not in Bootloader Mode", "Hardware Error", MessageBoxButtons.OK);
                return;
            }

            if (checkBox_decode_binary.Checked == true)
            {
                binary_codec(fileBytes);
            }

            // Sent before the data stream starts, with offset 0x8000.
            WeActResetPage(0x8000);

            byte[] chunk = new byte[64];
            // Pads the image up to whole 1024-byte blocks filled with 0xff. For example, 2500
            // bytes gives 2048, then 3072 after the resize, and the last 572 bytes stay 0xff.
            byte[] fileBytes2 = new byte[(fileLength / 1024) * 1024];
            if (fileLength % 1024 != 0)
                Array.Resize<byte>(ref fileBytes2, fileBytes2.Length + 1024);
            for (int i = 0; i < fileBytes2.Length; i++)
            {
                fileBytes2[i] = 0xff;
            }
            toolStripProgressBar1.Maximum = fileBytes2.Length;
            Array.Copy(fileBytes, 0, fileBytes2, 0, fileLength);
            console_print_line(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());

            string mystring = "";
            isReceived = false;
            int offset = 0;

            // Data reports are sent raw without the header, 64 bytes each. For 3072 bytes that is
            // 48 reports, and an ACK is awaited after every 16 reports (1 KB), at i = 15, 31 and
            // 47.
            for (int i = 0; i < fileBytes2.Length / 64; i++)
            {
                Array.Copy(fileBytes2, offset, chunk, 0, 64);
                motor_board.Send(chunk);
                offset += 64;

                if (i % 16 == 15)
                {
                    int timeout = 0;
                    // Waits at most about 5000 one-millisecond sleeps for the ACK. The reply must
                    // contain "GMTboot:", and a timeout or any other reply stops the update
                    // without resetting the MCU.
                    while (isReceived == false)
                    {
                        Thread.Sleep(1);
                        timeout++;
                        if (timeout >= 5000)
                        {
                            console_print_line("ACK Timeout!!");
                            return;
                        }
                    }
                    isReceived = false;
                    mystring = Encoding.ASCII.GetString(motor_board.hid_in_report);
                    if (mystring.Contains("GMTboot:") == true)
                    {
                        console_print_line(String.Format("Write {0} bytes", offset));
                    }
                    else
                    {
                        console_print_line("Write Fail!!");
                        return;
                    }
                    toolStripProgressBar1.Value = offset;
                }
            }
            console_print_line(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
            console_print_line("Done!!");
            // Read protection is requested only after every block has been acknowledged, and the
            // reset command follows immediately.
            if (checkBox_rdp_enable.Checked == true)
            {
                WeActSetRDP();
            }
            WeActResetMCU();
            console_print_line("Reset MCU");
        }

        /// <summary>
        /// Controls are disabled for the whole update; because update_firmware runs on this thread,
        /// the window does not repaint except through console updates.
        /// </summary>
        private void button_firmware_update_Click(object sender, EventArgs e)
        {
            disable_controls();
            update_firmware();
            enable_controls();
        }

        /// <summary>
        /// Any exception while appending is swallowed, so a failure to write to the console never
        /// interrupts a device operation.
        /// </summary>
        private void console_print(string message)
        {
            this.InvokeOnUIThread(delegate ()
            {
                try
                {
                    richTextBox_console.AppendText(message);
                    richTextBox_console.ScrollToCaret();
                    richTextBox_console.Update();
                }
                catch
                {
                    return;
                }
            });
        }

        private void console_print_line(string message)
        {
            this.InvokeOnUIThread(delegate ()
            {
                try
                {
                    richTextBox_console.AppendText(message + "\n");
                    richTextBox_console.ScrollToCaret();
                    richTextBox_console.Update();
                }
                catch
                {
                    return;
                }
            });
        }

        private void disable_controls()
        {
            button_firmware_update.Enabled = false;
            button_reset.Enabled = false;
        }

        private void enable_controls()
        {
            button_firmware_update.Enabled = true;
            button_reset.Enabled = true;
        }

        private void button_reset_Click(object sender, EventArgs e)
        {
            if (MyUSBDeviceConnected == false)
            {
                console_print_line("Device not in boot mode!!");
                return;
            }
            disable_controls();
            WeActResetMCU();
            enable_controls();
            console_print_line("Reset Done");
        }

        private void button_erase_Click(object sender, EventArgs e)
        {
            if (MyUSBDeviceConnected == false)
            {
                console_print_line("Device not in boot mode!!");
                return;
            }
            disable_controls();
            WeActErase();
            enable_controls();
            console_print_line("Erase Done");
        }

        private void Form_firmware_FormClosing(object sender, FormClosingEventArgs e)
        {
            motor_board.DisConnect();
        }

        private void button_browser_Click(object sender, EventArgs e)
        {
            open_url("https://downloads.example/testkit_release/");
        }

        /// <summary>
        /// On Unix the URL is handed to xdg-open; elsewhere Process.Start receives the URL directly
        /// and relies on the shell to open it.
        /// </summary>
        private void open_url(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", url);
            else
                Process.Start(url);
        }

        /// <summary>
        /// Loads a file, XORs it with the same codec and saves the result. Because the codec is its
        /// own inverse, this both encodes plain images and decodes encoded ones.
        /// </summary>
        private void pictureBox_encode_Click(object sender, EventArgs e)
        {
            if (load_bin_file())
            {
                binary_codec(fileBytes);
                console_print_line("Save to " + save_bin_file());
            }
        }

        private void button_download_firmware_Click(object sender, EventArgs e)
        {
            FlexibleMessageBox.Show("Select the firmware file and Press the \"Download\" Button at Browser", "Download Firmware");
            open_url("https://downloads.example/testkit_release/firmware");
        }

        /// <summary>
        /// Length is parsed as decimal kilobytes and the address as hex; bad text throws from
        /// Parse. One KB gives 1024/64 = 16 blocks, so the progress bar maximum is 15.
        /// </summary>
        private void button_read_flash_Click(object sender, EventArgs e)
        {
            int flash_length = Int32.Parse(textBox_flash_length.Text);
            UInt32 flash_address = UInt32.Parse(textBox_flash_start_address.Text, NumberStyles.HexNumber);
            toolStripProgressBar1.Maximum = (flash_length * 1024 / 64) - 1;
            for (UInt32 i = 0; i < (flash_length * 1024) / 64; i++)
            {
                toolStripProgressBar1.Value = (int)i;
                WeActReadFlash(flash_address + i * 64);
                // Waits at most about 5000 ms for each block; WeActReadFlash has already cleared
                // isReceived, so the wait ends only on a fresh reply.
                for (int timeout = 0; isReceived == false && timeout < 5000; timeout++)
                    Thread.Sleep(1);
                // Pumps messages every 32 blocks so the window keeps repainting during long reads.
                if ((i % 32) == 0)
                    Application.DoEvents();
                // Prints each 64-byte reply as four lines of 16 bytes. The X4 address has at least
                // four hex digits; for example, 0x08008010 prints as "8008010".
                for (UInt32 j = 0; j < 64 / 16; j++)
                {
                    string mystring = BitConverter.ToString(motor_board.hid_in_report, (int)j * 16, 16);
                    UInt32 offset = flash_address + (i * 64) + (j * 16);
                    console_print_line(offset.ToString("X4") + " : " + mystring);
                }
            }
        }

        /// <summary>
        /// Unlike the guarded handlers, this runs without checking MyUSBDeviceConnected and reads
        /// the reply after a fixed 10 ms.
        /// </summary>
        private void button_read_uid_Click(object sender, EventArgs e)
        {
            WeActReadUID();
            Thread.Sleep(10);
            string mystring = BitConverter.ToString(motor_board.hid_in_report, 0, 8);
            console_print_line("UID = " + mystring);
        }

        private void button_set_rdp_Click(object sender, EventArgs e)
        {
            if (MyUSBDeviceConnected == false)
            {
                console_print_line("Device not in boot mode!!");
                return;
            }
            disable_controls();
            if(checkBox_rdp_enable.Checked == true)
            {
                WeActSetRDP();
                console_print_line("Set RDP");
            }
            else
            {
                WeActResetRDP();
                console_print_line("Reset RDP");
            }
            enable_controls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The debug panel starts hidden, the Decode and RDP Enable checkboxes
        /// start checked, the flash fields default to "08008000" and "1", and the status label
        /// starts as green "ON" until the connection logic overwrites it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_firmware));
            this.button_firmware_update = new System.Windows.Forms.Button();
            this.richTextBox_console = new System.Windows.Forms.RichTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_update = new System.Windows.Forms.TabPage();
            this.button_download_firmware = new System.Windows.Forms.Button();
            this.tabPage_about = new System.Windows.Forms.TabPage();
            this.button_browser = new System.Windows.Forms.Button();
            this.tabPage_debug = new System.Windows.Forms.TabPage();
            this.panel_debug = new System.Windows.Forms.Panel();
            this.checkBox_decode_binary = new System.Windows.Forms.CheckBox();
            this.groupBox_flash = new System.Windows.Forms.GroupBox();
            this.button_read_flash = new System.Windows.Forms.Button();
            this.textBox_flash_length = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_flash_start_address = new System.Windows.Forms.TextBox();
            this.button_read_uid = new System.Windows.Forms.Button();
            this.pictureBox_decode = new System.Windows.Forms.PictureBox();
            this.button_reset = new System.Windows.Forms.Button();
            this.button_erase = new System.Windows.Forms.Button();
            this.pictureBox_encode = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_usbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.button_set_rdp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_rdp_enable = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage_update.SuspendLayout();
            this.tabPage_about.SuspendLayout();
            this.tabPage_debug.SuspendLayout();
            this.panel_debug.SuspendLayout();
            this.groupBox_flash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_decode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_encode)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_firmware_update
            // 
            this.button_firmware_update.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_firmware_update.BackgroundImage")));
            this.button_firmware_update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_firmware_update.Location = new System.Drawing.Point(115, 19);
            this.button_firmware_update.Name = "button_firmware_update";
            this.button_firmware_update.Size = new System.Drawing.Size(154, 100);
            this.button_firmware_update.TabIndex = 33;
            this.button_firmware_update.UseVisualStyleBackColor = true;
            this.button_firmware_update.Click += new System.EventHandler(this.button_firmware_update_Click);
            // 
            // richTextBox_console
            // 
            this.richTextBox_console.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_console.Location = new System.Drawing.Point(4, 273);
            this.richTextBox_console.Name = "richTextBox_console";
            this.richTextBox_console.Size = new System.Drawing.Size(539, 181);
            this.richTextBox_console.TabIndex = 34;
            this.richTextBox_console.Text = "";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage_update);
            this.tabControl1.Controls.Add(this.tabPage_about);
            this.tabControl1.Controls.Add(this.tabPage_debug);
            this.tabControl1.Location = new System.Drawing.Point(3, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(544, 269);
            this.tabControl1.TabIndex = 35;
            // 
            // tabPage_update
            // 
            this.tabPage_update.Controls.Add(this.button_download_firmware);
            this.tabPage_update.Controls.Add(this.button_firmware_update);
            this.tabPage_update.Location = new System.Drawing.Point(4, 22);
            this.tabPage_update.Name = "tabPage_update";
            this.tabPage_update.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_update.Size = new System.Drawing.Size(536, 184);
            this.tabPage_update.TabIndex = 0;
            this.tabPage_update.Text = "Update";
            this.tabPage_update.UseVisualStyleBackColor = true;
            // 
            // button_download_firmware
            // 
            this.button_download_firmware.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_download_firmware.BackgroundImage")));
            this.button_download_firmware.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_download_firmware.Location = new System.Drawing.Point(9, 19);
            this.button_download_firmware.Name = "button_download_firmware";
            this.button_download_firmware.Size = new System.Drawing.Size(100, 100);
            this.button_download_firmware.TabIndex = 34;
            this.button_download_firmware.UseVisualStyleBackColor = true;
            this.button_download_firmware.Click += new System.EventHandler(this.button_download_firmware_Click);
            // 
            // tabPage_about
            // 
            this.tabPage_about.Controls.Add(this.button_browser);
            this.tabPage_about.Location = new System.Drawing.Point(4, 22);
            this.tabPage_about.Name = "tabPage_about";
            this.tabPage_about.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_about.Size = new System.Drawing.Size(525, 184);
            this.tabPage_about.TabIndex = 2;
            this.tabPage_about.Text = "About";
            this.tabPage_about.UseVisualStyleBackColor = true;
            // 
            // button_browser
            // 
            this.button_browser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_browser.BackgroundImage")));
            this.button_browser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_browser.Location = new System.Drawing.Point(6, 6);
            this.button_browser.Name = "button_browser";
            this.button_browser.Size = new System.Drawing.Size(138, 136);
            this.button_browser.TabIndex = 0;
            this.button_browser.UseVisualStyleBackColor = true;
            this.button_browser.Click += new System.EventHandler(this.button_browser_Click);
            // 
            // tabPage_debug
            // 
            this.tabPage_debug.Controls.Add(this.panel_debug);
            this.tabPage_debug.Location = new System.Drawing.Point(4, 22);
            this.tabPage_debug.Name = "tabPage_debug";
            this.tabPage_debug.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_debug.Size = new System.Drawing.Size(536, 243);
            this.tabPage_debug.TabIndex = 1;
            this.tabPage_debug.Text = "Debug";
            this.tabPage_debug.UseVisualStyleBackColor = true;
            // 
            // panel_debug
            // 
            this.panel_debug.Controls.Add(this.groupBox1);
            this.panel_debug.Controls.Add(this.checkBox_decode_binary);
            this.panel_debug.Controls.Add(this.groupBox_flash);
            this.panel_debug.Controls.Add(this.button_read_uid);
            this.panel_debug.Controls.Add(this.pictureBox_decode);
            this.panel_debug.Controls.Add(this.button_reset);
            this.panel_debug.Controls.Add(this.button_erase);
            this.panel_debug.Controls.Add(this.pictureBox_encode);
            this.panel_debug.Location = new System.Drawing.Point(3, 6);
            this.panel_debug.Name = "panel_debug";
            this.panel_debug.Size = new System.Drawing.Size(519, 232);
            this.panel_debug.TabIndex = 37;
            this.panel_debug.Visible = false;
            // 
            // checkBox_decode_binary
            // 
            this.checkBox_decode_binary.AutoSize = true;
            this.checkBox_decode_binary.Checked = true;
            this.checkBox_decode_binary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_decode_binary.Location = new System.Drawing.Point(262, 89);
            this.checkBox_decode_binary.Name = "checkBox_decode_binary";
            this.checkBox_decode_binary.Size = new System.Drawing.Size(59, 16);
            this.checkBox_decode_binary.TabIndex = 46;
            this.checkBox_decode_binary.Text = "Decode";
            this.checkBox_decode_binary.UseVisualStyleBackColor = true;
            // 
            // groupBox_flash
            // 
            this.groupBox_flash.Controls.Add(this.button_read_flash);
            this.groupBox_flash.Controls.Add(this.textBox_flash_length);
            this.groupBox_flash.Controls.Add(this.label2);
            this.groupBox_flash.Controls.Add(this.label1);
            this.groupBox_flash.Controls.Add(this.textBox_flash_start_address);
            this.groupBox_flash.Location = new System.Drawing.Point(4, 89);
            this.groupBox_flash.Name = "groupBox_flash";
            this.groupBox_flash.Size = new System.Drawing.Size(235, 77);
            this.groupBox_flash.TabIndex = 43;
            this.groupBox_flash.TabStop = false;
            this.groupBox_flash.Text = "Flash";
            // 
            // button_read_flash
            // 
            this.button_read_flash.Location = new System.Drawing.Point(6, 21);
            this.button_read_flash.Name = "button_read_flash";
            this.button_read_flash.Size = new System.Drawing.Size(57, 39);
            this.button_read_flash.TabIndex = 40;
            this.button_read_flash.Text = "Read";
            this.button_read_flash.UseVisualStyleBackColor = true;
            this.button_read_flash.Click += new System.EventHandler(this.button_read_flash_Click);
            // 
            // textBox_flash_length
            // 
            this.textBox_flash_length.Location = new System.Drawing.Point(156, 45);
            this.textBox_flash_length.Name = "textBox_flash_length";
            this.textBox_flash_length.Size = new System.Drawing.Size(65, 22);
            this.textBox_flash_length.TabIndex = 41;
            this.textBox_flash_length.Text = "1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(65, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 12);
            this.label2.TabIndex = 42;
            this.label2.Text = "Length(KBytes)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(65, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "Start address(0X)";
            // 
            // textBox_flash_start_address
            // 
            this.textBox_flash_start_address.Location = new System.Drawing.Point(156, 18);
            this.textBox_flash_start_address.Name = "textBox_flash_start_address";
            this.textBox_flash_start_address.Size = new System.Drawing.Size(65, 22);
            this.textBox_flash_start_address.TabIndex = 41;
            this.textBox_flash_start_address.Text = "08008000";
            // 
            // button_read_uid
            // 
            this.button_read_uid.Location = new System.Drawing.Point(348, 3);
            this.button_read_uid.Name = "button_read_uid";
            this.button_read_uid.Size = new System.Drawing.Size(97, 80);
            this.button_read_uid.TabIndex = 45;
            this.button_read_uid.Text = "Read UID";
            this.button_read_uid.UseVisualStyleBackColor = true;
            this.button_read_uid.Click += new System.EventHandler(this.button_read_uid_Click);
            // 
            // pictureBox_decode
            // 
            this.pictureBox_decode.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_decode.Image")));
            this.pictureBox_decode.Location = new System.Drawing.Point(262, 3);
            this.pictureBox_decode.Name = "pictureBox_decode";
            this.pictureBox_decode.Size = new System.Drawing.Size(80, 80);
            this.pictureBox_decode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_decode.TabIndex = 39;
            this.pictureBox_decode.TabStop = false;
            // 
            // button_reset
            // 
            this.button_reset.BackgroundImage = global::selrotec.Properties.Resources.RESET;
            this.button_reset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_reset.Location = new System.Drawing.Point(4, 3);
            this.button_reset.Name = "button_reset";
            this.button_reset.Size = new System.Drawing.Size(80, 80);
            this.button_reset.TabIndex = 36;
            this.button_reset.UseVisualStyleBackColor = true;
            this.button_reset.Click += new System.EventHandler(this.button_reset_Click);
            // 
            // button_erase
            // 
            this.button_erase.BackgroundImage = global::selrotec.Properties.Resources.erase;
            this.button_erase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_erase.Location = new System.Drawing.Point(90, 3);
            this.button_erase.Name = "button_erase";
            this.button_erase.Size = new System.Drawing.Size(80, 80);
            this.button_erase.TabIndex = 37;
            this.button_erase.UseVisualStyleBackColor = true;
            this.button_erase.Click += new System.EventHandler(this.button_erase_Click);
            // 
            // pictureBox_encode
            // 
            this.pictureBox_encode.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_encode.Image")));
            this.pictureBox_encode.Location = new System.Drawing.Point(176, 3);
            this.pictureBox_encode.Name = "pictureBox_encode";
            this.pictureBox_encode.Size = new System.Drawing.Size(80, 80);
            this.pictureBox_encode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_encode.TabIndex = 38;
            this.pictureBox_encode.TabStop = false;
            this.pictureBox_encode.Click += new System.EventHandler(this.pictureBox_encode_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_usbStatus,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 457);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(548, 22);
            this.statusStrip1.TabIndex = 36;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_usbStatus
            // 
            this.toolStripStatusLabel_usbStatus.BackColor = System.Drawing.Color.Green;
            this.toolStripStatusLabel_usbStatus.Font = new System.Drawing.Font("Microsoft JhengHei UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.toolStripStatusLabel_usbStatus.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_usbStatus.Name = "toolStripStatusLabel_usbStatus";
            this.toolStripStatusLabel_usbStatus.Size = new System.Drawing.Size(27, 17);
            this.toolStripStatusLabel_usbStatus.Text = "ON";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // button_set_rdp
            // 
            this.button_set_rdp.Location = new System.Drawing.Point(6, 17);
            this.button_set_rdp.Name = "button_set_rdp";
            this.button_set_rdp.Size = new System.Drawing.Size(91, 32);
            this.button_set_rdp.TabIndex = 45;
            this.button_set_rdp.Text = "Set";
            this.button_set_rdp.UseVisualStyleBackColor = true;
            this.button_set_rdp.Click += new System.EventHandler(this.button_set_rdp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button_set_rdp);
            this.groupBox1.Controls.Add(this.checkBox_rdp_enable);
            this.groupBox1.Location = new System.Drawing.Point(4, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 56);
            this.groupBox1.TabIndex = 47;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Read Protection";
            // 
            // checkBox_rdp_enable
            // 
            this.checkBox_rdp_enable.AutoSize = true;
            this.checkBox_rdp_enable.Checked = true;
            this.checkBox_rdp_enable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_rdp_enable.Location = new System.Drawing.Point(103, 17);
            this.checkBox_rdp_enable.Name = "checkBox_rdp_enable";
            this.checkBox_rdp_enable.Size = new System.Drawing.Size(56, 16);
            this.checkBox_rdp_enable.TabIndex = 46;
            this.checkBox_rdp_enable.Text = "Enable";
            this.checkBox_rdp_enable.UseVisualStyleBackColor = true;
            // 
            // Form_firmware
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 479);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.richTextBox_console);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_firmware";
            this.Text = "Firmware Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_firmware_FormClosing);
            this.Load += new System.EventHandler(this.Form_firmware_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_update.ResumeLayout(false);
            this.tabPage_about.ResumeLayout(false);
            this.tabPage_debug.ResumeLayout(false);
            this.panel_debug.ResumeLayout(false);
            this.panel_debug.PerformLayout();
            this.groupBox_flash.ResumeLayout(false);
            this.groupBox_flash.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_decode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_encode)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
