namespace selrotec.Tests
{
    using Board;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    // Runs the program as Program starts it, on its own UI thread, with the stand-in board plugged in
    // or not, and answers its dialogs and keys with real X input from xdotool.
    public class FormTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh board. start sets
        /// its plugged flag before Main runs.
        /// </summary>
        private BoardDevice board = BoardDevice.plug_in();
        private Form_firmware form;
        private Thread ui;

        /// <summary>
        /// Runs before the first instance is created, so the variable is set before any form opens.
        /// </summary>
        static FormTests()
        {
            // Mono's X input method crashes on xdotool's typing inside the test host.
            Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
        }

        /// <summary>
        /// Invokes the assembly's entry point, the same Main a user starts. It runs on a background
        /// thread so that a form that never closes cannot keep the test host alive. It then polls
        /// OpenForms until the form exists and waits for "Build Version" on the console, which the
        /// tests treat as the end of startup.
        /// </summary>
        private void start(bool plugged = true)
        {
            // This must be set before Main runs, because the form reports the board's state as
            // soon as it starts.
            board.plugged = plugged;
            ui = new Thread(() => typeof(Form_firmware).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The assignment inside the lambda keeps the found form for every later call.
            Assert.True(wait(() => (form = Application.OpenForms.OfType<Form_firmware>().FirstOrDefault()) != null));
            Assert.True(wait_for("Build Version"));
        }

        /// <summary>
        /// xUnit calls this after each test, and one test also calls it by hand. Closing the main
        /// form ends Application.Run, so Join returns, after at most ten seconds. Clearing form
        /// makes a second call skip Close.
        /// </summary>
        public void Dispose()
        {
            if (form != null)
                form.Invoke((MethodInvoker)form.Close);
            if (ui != null)
                ui.Join(10000);
            form = null;
        }

        /// <summary>
        /// Polls up to 200 times, 100 ms apart, which is about 20 seconds, then checks once more. A
        /// condition that turns true during the last sleep therefore still passes.
        /// </summary>
        private static bool wait(Func<bool> done)
        {
            for (int i = 0; i < 200 && done() == false; i++)
                Thread.Sleep(100);
            return done();
        }

        /// <summary>
        /// GetField returns null for a wrong name, so a misspelt field fails with a
        /// NullReferenceException.
        /// </summary>
        private T field<T>(string name)
        {
            return (T)typeof(Form_firmware).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private T on_ui<T>(Func<T> read)
        {
            // Invoke runs read on the UI thread and waits for it; the result comes back as object,
            // hence the cast.
            return (T)form.Invoke(read);
        }

        private string console()
        {
            return on_ui(() => field<RichTextBox>("richTextBox_console").Text);
        }

        private string status()
        {
            return on_ui(() => field<ToolStripStatusLabel>("toolStripStatusLabel_usbStatus").Text);
        }

        private bool wait_for(string text)
        {
            return wait(() => console().Contains(text));
        }

        /// <summary>
        /// Calls the protected Control.OnClick by reflection, which raises Click as a user click
        /// would, for a PictureBox too. BeginInvoke is used so the test thread does not wait. A
        /// handler that opens a modal dialog would otherwise block the test until the dialog
        /// closed, and the test is what must answer it.
        /// </summary>
        private void click(string name)
        {
            MethodInfo on_click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Control control = field<Control>(name);
            form.BeginInvoke((MethodInvoker)(() => on_click.Invoke(control, new object[] { EventArgs.Empty })));
        }

        private static string run(params string[] args)
        {
            // Every argument after the first is quoted: run("xdotool", "key", "Return") passes
            // "key" "Return".
            string arguments = string.Join(" ", args.Skip(1).Select(a => "\"" + a + "\""));
            using (Process process = Process.Start(new ProcessStartInfo(args[0], arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Returns standard output followed by standard error.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        // Waits for the one shown window with this title, gives it the keyboard and runs these xdotool commands, e.g. "key", "Return".
        private static void keys(string title, params string[] commands)
        {
            string[] windows = null;
            // Passes only when exactly one visible window matches, so two matches or none keep it
            // polling.
            Assert.True(wait(() => (windows = run("xdotool", "search", "--onlyvisible", "--name", title).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)).Length == 1));
            // Gives the window just found time to be ready for input.
            Thread.Sleep(500);
            // With no commands this only waits for the window. xdotool prints nothing on success,
            // so any output fails the assert.
            if (commands.Length > 0)
                Assert.Equal("", run(new[] { "xdotool", "windowfocus", windows[0] }.Concat(commands).ToArray()));
        }

        private static void choose_file(string title, string path)
        {
            keys(title, "type", path);
            // A separate call with no window: the key goes to the dialog that keys just focused.
            run("xdotool", "key", "Return");
        }

        /// <summary>
        /// Returns a new unique .bin path. With null, no file is written, so a save dialog gets a
        /// path that does not yet exist.
        /// </summary>
        private static string temp_file(byte[] bytes)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
            if (bytes != null)
                File.WriteAllBytes(path, bytes);
            return path;
        }

        private static byte[] random_bytes(int length)
        {
            byte[] bytes = new byte[length];
            // Seeding with the length gives the same bytes for the same length on every run.
            new Random(length).NextBytes(bytes);
            return bytes;
        }

        [Fact]
        public void starts_without_board()
        {
            start(false);
            Assert.StartsWith("DORBENO Firmware Update Tool", on_ui(() => form.Text));
            Assert.Equal("OFF", status());
            Assert.StartsWith("DisConnected\n", console());
        }

        [Fact]
        public void ctrl_alt_f10_shows_debug_panel()
        {
            start(false);
            // The debug panel sits on the third tab. Visible reads false while its parent is
            // hidden, so that tab is selected first.
            on_ui(() => field<TabControl>("tabControl1").SelectedIndex = 2);
            Assert.False(on_ui(() => field<Panel>("panel_debug").Visible));
            // Maps every level of F10 to F10, so that with Ctrl and Alt held X still reports F10
            // rather than the keysym the default layout gives Ctrl+Alt+F10.
            run("xmodmap", "-e", "keysym F10 = F10 F10 F10 F10 F10 F10 F10 F10");
            keys("DORBENO", "key", "ctrl+alt+F10");
            Assert.True(wait(() => on_ui(() => field<Panel>("panel_debug").Visible)));
        }

        [Fact]
        public void about_and_download_open_their_pages_through_xdg_open()
        {
            string bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string urls = Path.Combine(bin, "urls");
            Directory.CreateDirectory(bin);
            // A fake xdg-open, put first on PATH, appends each URL it gets to the urls file; the
            // PATH change lasts for the rest of the test process.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + urls + "\n");
            run("chmod", "+x", Path.Combine(bin, "xdg-open"));
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            start(false);
            click("button_browser");
            Assert.True(wait(() => File.Exists(urls)));
            click("button_download_firmware");
            keys("Download Firmware");
            // The download dialog is still open, so only the first button's URL is recorded so
            // far.
            Assert.Equal("https://downloads.example/testkit_release/\n", File.ReadAllText(urls));
            keys("Download Firmware", "key", "Return");
            // Return accepts the dialog, after which the firmware URL follows the first line.
            Assert.True(wait(() => File.ReadAllText(urls).EndsWith("/\nhttps://downloads.example/testkit_release/firmware\n")));
        }

        [Fact]
        public void starts_with_board_checks_its_chip_and_closes_its_stream()
        {
            start();
            Assert.Equal("ON", status());
            Assert.StartsWith("Connected\nBootloader Version: 00010002\nS/N = 30-00-41-00-0D-51-33-32\n", console());
            Dispose();
            Assert.True(board.stream.closed);

            board = BoardDevice.plug_in();
            // A fresh board that reports a different chip is rejected as the wrong board, and the
            // status stays OFF.
            board.chip = "STM32F103C8";
            start();
            Assert.Equal("OFF", status());
            Assert.StartsWith("Not Correct Board\n", console());
        }

        [Fact]
        public void update_writes_decoded_file_to_flash()
        {
            byte[] file = random_bytes(3000);
            start();
            click("button_firmware_update");
            choose_file("Select file", temp_file(file));
            // 3000 bytes are written in 1024-byte steps, so the counts reach 3072, as does the
            // progress bar.
            Assert.True(wait_for("Write 1024 bytes\nWrite 2048 bytes\nWrite 3072 bytes\n"));
            Assert.True(wait_for("Done!!\nReset MCU\nDisConnected\nConnected\n"));
            // Flash from 0x8000 holds every file byte XORed with 0xff, then 72 bytes of 0xff that
            // fill 3000 up to 3072.
            Assert.Equal(file.Select(b => (byte)(b ^ 0xff)).Concat(Enumerable.Repeat((byte)0xff, 72)), board.flash.Skip(0x8000).Take(3072));
            Assert.True(board.read_protection);
            Assert.Equal(3072, on_ui(() => field<ToolStripProgressBar>("toolStripProgressBar1").Value));
        }

        [Fact]
        public void update_needs_a_file_and_a_board()
        {
            start(false);
            click("button_firmware_update");
            // Escape cancels the file dialog, which gives "No File"; a chosen file with no board
            // gives the Hardware Error box.
            keys("Select file", "key", "Escape");
            Assert.True(wait_for("No File"));
            click("button_firmware_update");
            choose_file("Select file", temp_file(random_bytes(64)));
            keys("Hardware Error");
            // The message is read through the dialog's panel and label, as the stub lays them out.
            Assert.Equal("Not in Bootloader Mode", on_ui(() => Application.OpenForms.Cast<Form>().Single(f => f.Text == "Hardware Error").Controls[0].Controls[0].Text));
            keys("Hardware Error", "key", "Return");
            // After Return closes the box, only the main form remains open.
            Assert.True(wait(() => on_ui(() => Application.OpenForms.Count) == 1));
        }

        [Fact]
        public void reset_restarts_the_board()
        {
            start();
            click("button_reset");
            // The status drops to OFF while the board restarts and returns to ON once it
            // reconnects.
            Assert.True(wait(() => status() == "OFF"));
            Assert.True(wait_for("Reset Done\nDisConnected\nConnected\n"));
            Assert.Equal("ON", status());
        }

        [Fact]
        public void erase_clears_application_flash_only()
        {
            start();
            // Flash is zeroed first, so the asserts show exactly which bytes the erase set to
            // 0xff: from 0x8000 up, and none below.
            Array.Clear(board.flash, 0, board.flash.Length);
            click("button_erase");
            Assert.True(wait_for("Erase Done"));
            Assert.All(board.flash.Take(0x8000), b => Assert.Equal(0, b));
            Assert.All(board.flash.Skip(0x8000), b => Assert.Equal(0xff, b));
        }

        [Fact]
        public void read_uid_prints_it()
        {
            start();
            click("button_read_uid");
            Assert.True(wait_for("UID = 30-00-41-00-0D-51-33-32\n"));
        }

        [Fact]
        public void read_flash_prints_each_row_read_back()
        {
            start();
            random_bytes(1024).CopyTo(board.flash, 0x8000);
            click("button_read_flash");
            // 1024 bytes make 64 rows of 16, and the last row starts at 0x080083F0. X4 prints that
            // address as 80083F0, so seeing it means the dump is complete.
            Assert.True(wait_for("80083F0 : "));
            for (int row = 0; row < 64; row++)
                Assert.Contains(string.Format("{0:X4} : {1}\n", 0x08008000 + row * 16, BitConverter.ToString(board.flash, 0x8000 + row * 16, 16)), console());
        }

        [Fact]
        public void read_protection_follows_enable()
        {
            start();
            // The checkbox starts checked, so the first click sets protection and the second,
            // after unchecking, removes it.
            click("button_set_rdp");
            Assert.True(wait_for("Set RDP\n"));
            Assert.True(board.read_protection);
            on_ui(() => field<CheckBox>("checkBox_rdp_enable").Checked = false);
            click("button_set_rdp");
            Assert.True(wait_for("Reset RDP\n"));
            Assert.False(board.read_protection);
        }

        [Fact]
        public void encode_saves_the_file_xored()
        {
            byte[] file = random_bytes(100);
            string saved = temp_file(null);
            // Encoding needs no board; it reads one file and saves it XORed with 0xff through a
            // second dialog.
            start(false);
            click("pictureBox_encode");
            choose_file("Select file", temp_file(file));
            choose_file("Save as bin file", saved);
            Assert.True(wait_for("Save to " + saved + "\n"));
            Assert.Equal(file.Select(b => (byte)(b ^ 0xff)), File.ReadAllBytes(saved));
        }

        [Fact]
        public void debug_commands_need_a_board()
        {
            start(false);
            click("button_reset");
            click("button_erase");
            click("button_set_rdp");
            // The three clicks are queued in order on the UI thread, so the refusal appears once
            // for each.
            Assert.True(wait_for("Device not in boot mode!!\nDevice not in boot mode!!\nDevice not in boot mode!!\n"));
        }
    }
}
