// Jobs of the main window as the program joins them, under Xvfb, against the gateway stand-in at /dev/ttyUSB0
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EngineInterfaceConfigNet;

static partial class Tests
{
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	static MainForm Form;

	[DllImport("libc")]
	static extern int symlink(string target, string link);

	static T Get<T>(string name)
	{
		return (T)typeof(MainForm).GetField(name, Private).GetValue(Form);
	}

	static object Call(string name, params object[] args)
	{
		return typeof(MainForm).GetMethod(name, Private).Invoke(Form, args);
	}

	static bool Until(Func<bool> done, int ms)
	{
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(20))
		{
			if (DateTime.Now > end) return false;
			Application.DoEvents();
		}
		return true;
	}

	static bool Select(ComboBox box, string end)
	{
		foreach (object item in box.Items)
			if (item.ToString().EndsWith(end)) { box.SelectedItem = item; return true; }
		return false;
	}

	// Clicks the button and gives the text of the message box it shows, closing it
	static string MessageOf(Button button)
	{
		string text = null;
		System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 300 };
		closer.Tick += (s, e) =>
		{
			foreach (Form open in Application.OpenForms)
				if (open != Form)
				{
					text = (string)open.GetType().GetField("msgbox_text", Private).GetValue(open);
					open.Close();
					closer.Stop();
					return;
				}
		};
		closer.Start();
		button.PerformClick();
		return text;
	}

	static byte ReadEeprom(byte address)
	{
		Task<byte> read = (Task<byte>)Call("ReadByteTask", address);
		return Until(() => read.IsCompleted, 5000) ? read.Result : (byte)255;
	}

	static void Jobs()
	{
		StringWriter trace = new StringWriter();
		((TraceSource)typeof(MainForm).GetField("mySource", Private).GetValue(null)).Listeners.Add(new TextWriterTraceListener(trace));
		Form = new MainForm();
		Form.Show();
		Check("main window opens", Until(() => Form.Visible && Form.IsHandleCreated, 3000));

		ComboBox ports = Get<ComboBox>("PortName");
		Check("serial ports are listed", Select(ports, "/dev/ttyUSB0"));

		File.Delete("/dev/ttyUSB8");
		symlink("/dev/null", "/dev/ttyUSB8");
		IntPtr header = Marshal.AllocHGlobal(12);
		Marshal.Copy(new int[] { 12, MainForm.DBT_DEVTYP_PORT, 0 }, 0, header, 3);
		Call("WndProc", Message.Create(Form.Handle, MainForm.WM_DEVICECHANGE, (IntPtr)MainForm.DBT_DEVICEARRIVAL, header));
		Check("port list refreshes on a device change", Select(ports, "/dev/ttyUSB8"));

		Button connect = Get<Button>("ConnectButton");
		Check("unavailable port gives its message", MessageOf(connect) == "Port is unavailable" && connect.Text == "Connect");
		File.Delete("/dev/ttyUSB8");

		Select(ports, "/dev/ttyUSB0");
		connect.PerformClick();
		ComboBox devices = Get<ComboBox>("comboBoxDeviceAddress");
		Check("connect finds the bus devices", connect.Text == "Disconnect" && Until(() => devices.Items.Contains("000: Actisense - Internetwork Device, PC Gateway") && devices.Items.Contains("035: Attwood - Steering and Control Surfaces, Trim (Tabs)/Interceptors"), 3000));
		Check("decoded gateway replies reach the trace output", Until(() => trace.ToString().Contains("FirmwareVersion = 210"), 3000));

		Button calibrate = Get<Button>("buttonCalibrate"), reset = Get<Button>("buttonReset");
		Select(devices, "Interceptors");
		Get<Button>("buttonSelectDevice").PerformClick();
		Check("selecting a device reads its module type", Until(() => MainForm.Globals.Modultype == 7, 3000) && calibrate.Enabled && reset.Enabled);

		TextBox left = Get<TextBox>("textBoxTrimTabLeft"), right = Get<TextBox>("textBoxTrimTabRight"), state = Get<TextBox>("textBoxCalibrate");
		ProgressBarVertikal leftBar = Get<ProgressBarVertikal>("progressBarVertikalLeft"), rightBar = Get<ProgressBarVertikal>("progressBarVertikalRight");
		Check("live trim-tab values show", Until(() => left.Text != "" && leftBar.Value == 100 - int.Parse(left.Text) && rightBar.Value == 100 - int.Parse(right.Text), 3000));

		calibrate.PerformClick();
		Check("calibrate is active", state.Text == "Calibration aktive..." && !calibrate.Enabled);
		Check("trim-tab values clear when data stops", Until(() => left.Text == "" && right.Text == "" && leftBar.Value == 0, 2500));
		Check("calibrate gets ready", Until(() => state.Text == "Calibration ready...", 5000) && ReadEeprom(2) == 1);

		reset.PerformClick();
		Check("reset restores the defaults", Until(() => ReadEeprom(2) == 0, 12000));

		connect.PerformClick();
		Check("disconnect", connect.Text == "Connect" && devices.Items.Count == 0 && !calibrate.Enabled);
		Form.Close();
	}
}
