/*
 * Runs a Windows Forms tool that talks to an NMEA 2000 bus through the LanneRio library's serial
 * interface, to show and calibrate the trim tab readings of one chosen device. When the user picks
 * a port and connects, the form opens the interface, registers a receive callback and a decode
 * callback, and broadcasts an ISO request. The address-claim replies fill the device list, and the
 * device the user selects sets the address that filters later group-function and trim-tab frames.
 * Library callbacks reach the UI thread through BeginInvoke, and the nested Globals class carries
 * the selected address and the latest EEPROM reply from the frame handler to the awaiting read.
 * Two timers blank stale trim data after one second and end a calibration wait after thirty
 * seconds, while WndProc follows serial ports being plugged in and removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Reflection;

using System.Diagnostics;
using LanneRio;
using LanneRio.API;
using N2KMsg_s = LanneRio.API.NMEA2K.N2KMsg_s;

namespace EngineInterfaceConfigNet
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static state shared by the frame handler UpdatePgnList, the EEPROM read in ReadByteTask,
        /// the button handlers and the display timer. Every write shown here happens on the UI
        /// thread, because frames arrive through BeginInvoke and the awaits in the async handlers
        /// resume on that thread.
        /// </summary>
        public static class Globals
        {
            /// <summary>
            /// Receives the byte read from EEPROM address 1 when a device is selected.
            /// </summary>
            public static byte Modultype = 0;
            /// <summary>
            /// Latch set by UpdatePgnList when a group-function reply from the selected device
            /// arrives, and cleared by ReadByteTask after its wait. While it is true, further
            /// replies are ignored, so the bytes of the first reply are not overwritten.
            /// </summary>
            public static bool MessageAvailable = false;
            /// <summary>
            /// Source address of the chosen device. It stays 255 until a device is selected, and
            /// incoming group-function and trim-tab frames count only when their source equals it.
            /// </summary>
            public static byte SelectedDeviceAddress = 255;
            /// <summary>
            /// Byte 0 of the last group-function reply that was accepted.
            /// </summary>
            public static byte GroupFunctionCode = 0;
            /// <summary>
            /// Byte 5 of the last group-function reply that was accepted.
            /// </summary>
            public static byte EEpromAddress = 0;
            /// <summary>
            /// Byte 7 of the accepted reply, which is what ReadByteTask returns. It is preset to
            /// 255 before each device selection, so a read with no reply yields 255.
            /// </summary>
            public static byte EEpromValue = 0;
            /// <summary>
            /// Set true when a trim-tab frame from the selected device is shown, and set false when
            /// timerTrimdataCheck blanks the display.
            /// </summary>
            public static bool TrimTabData = false;
        }
        /*
                 * Win API
                 */

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient,
                                                                IntPtr NotificationFilter,
                                                                Int32 Flags);
        /// <summary>
        /// Header shared by the WM_DEVICECHANGE broadcast structures. WndProc reads only
        /// dbcc_devicetype from it, to tell port events from other device events. C# structs keep
        /// declaration order by default, so the fields line up with the native header.
        /// </summary>
        private struct DEV_BROADCAST_HDR
        {
            public Int32 dbcc_size;
            public Int32 dbcc_devicetype;
            public Int32 dbcc_reserved;
        }
        /// <summary>
        /// Port form of the broadcast structure: the three header fields followed by the port name
        /// stored inline, up to 256 characters. CharSet.Auto marshals that name as Unicode on
        /// Windows NT-based systems.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DEV_BROADCAST_PORT
        {
            public Int32 dbcc_size;
            public Int32 dbcc_devicetype;
            public Int32 dbcc_reserved;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public System.String dbcc_name;
        }

        /// <summary>
        /// Windows codes tested in WndProc: the device-change message, its arrival and
        /// removal-complete event types, and the port device type found in the broadcast header.
        /// </summary>
        public const int WM_DEVICECHANGE = 0x0219;
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVTYP_PORT = 0x00000003;

        /// <summary>
        /// Library handle filled by AComms.Create in the constructor and passed to every open,
        /// close, read, write and decode call. Disconnect treats 0 as meaning no handle.
        /// </summary>
        private int ActiHandle;
        /// <summary>
        /// Result code of the most recent library call that assigns it. The constructor tests it to
        /// decide whether connecting can work at all.
        /// </summary>
        private ARLErrorCodes_t Error = ARLErrorCodes_t.ES_NoError;
        /// <summary>
        /// Incremented once for each call of N2kRxCallbackHandler.
        /// </summary>
        private int Counter = 0;
        /// <summary>
        /// Held in a field so the delegate handed to Decode.SetCallback stays reachable while
        /// native code may call it. A delegate that only unmanaged code refers to can be collected
        /// by the garbage collector.
        /// </summary>
        private LanneRio.API.Decode.Callback ResponseReceivedDelegate;
        private DecodeData_t ExpectedSetResponse;
        /// <summary>
        /// True from a successful connect click until a disconnect click or the removal of the open
        /// port. ConnectButton_Click and WndProc both branch on it.
        /// </summary>
        private bool Connected;
        /// <summary>
        /// Port chosen at connect time. WndProc compares its ToString text with the name of a
        /// removed port.
        /// </summary>
        private SerialPortInfo CurrentSerialPort;
        private UpdateResponseListDelegate updateResponseListDelegate;
        /// <summary>
        /// PGNs compared with incoming frames in UpdatePgnList or written into the outgoing frames
        /// built below.
        /// </summary>
        const int CAN_ADDCLAIM_PGN = 60928;
        const int CAN_ISOREQ_PGN = 59904;
        const int CAN_PRODUCTINFO_PGN = 126996;
        const int CAN_GROUPFUNCTION_PGN = 126208;
        const int CAN_CONFIGURATIONINFORMATION_PGN = 126998;
        const int CAN_MODULCOFIGURATION_PGN = 127490;
        const int CAN_ALMENEX_TRIMTAB_CALIBRATION_PGN = 65289;
        const int CAN_TRIMTAB_PGN = 130576;

        /// <summary>
        /// Receive buffer that each NMEA2K.Read in N2kRxCallbackHandler fills before the message is
        /// queued to the UI thread.
        /// </summary>
        private N2KMsg_s N2KMsg = new N2KMsg_s();
        /// <summary>
        /// Kept in a field for the same reason as ResponseReceivedDelegate: the receive callback
        /// must stay alive while it is registered.
        /// </summary>
        private Callback RxCallback;
        private UpdateN2KListDelegate updateN2KListDelegate;

        private System.Windows.Forms.GroupBox PortGroupBox;
        private System.Windows.Forms.ComboBox PortName;
        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.GroupBox groupBoxDeviceAdress;
        private System.Windows.Forms.ComboBox comboBoxDeviceAddress;
        private System.Windows.Forms.Button buttonSelectDevice;
        /// <summary>
        /// The bars show 100 minus each trim-tab reading, while the two text boxes below show the
        /// raw readings.
        /// </summary>
        private ProgressBarVertikal progressBarVertikalLeft;
        private ProgressBarVertikal progressBarVertikalRight;
        private System.Windows.Forms.TextBox textBoxTrimTabLeft;
        private System.Windows.Forms.TextBox textBoxTrimTabRight;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.TextBox textBoxInstruction;
        private System.Windows.Forms.TextBox textBoxCalibrate;
        /// <summary>
        /// Restarted by every trim-tab frame from the selected device. Its Tick blanks the
        /// readings.
        /// </summary>
        private System.Windows.Forms.Timer timerTrimdataCheck;
        /// <summary>
        /// Started by buttonCalibrate_Click, and stopped either by the next trim-tab frame that
        /// ends the wait or by its own Tick.
        /// </summary>
        private System.Windows.Forms.Timer timerCalibrationTimeout;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Label labelCopyright;

        /// <summary>
        /// Destination of the decode output. UpdateResponseList writes each line as an Information
        /// event to the source named TraceSourceApp, so where the lines appear depends on the
        /// listeners configured for that name.
        /// </summary>
        private static TraceSource mySource = new TraceSource("TraceSourceApp");


        /// <summary>
        /// Builds the form in a fixed order: marshalling delegates, then controls, then the port
        /// list, then the library handle, then device-change registration.
        /// </summary>
        public MainForm()
        {
            // The delegates are created once and reused, so each callback only has to pass one of
            // them to BeginInvoke.
            updateN2KListDelegate = new UpdateN2KListDelegate(UpdatePgnList);
            updateResponseListDelegate = new UpdateResponseListDelegate(UpdateResponseList);

            InitializeComponent();
            // Must follow InitializeComponent because it fills PortName. It lists the ports and
            // selects the first one when any exist.
            InitializeSerialPort();

            // Initialise the library
            Error = AComms.Create(ref ActiHandle);
            // Without a library handle no connection can work, so Connect stays disabled for the
            // rest of the session while the form still opens.
            if (Error != ARLErrorCodes_t.ES_NoError)
            {
                MessageBox.Show("The library could not be initialised");
                ConnectButton.Enabled = false;
            }

            // Flag 0 names the recipient as a window handle. Reading this.Handle creates the
            // form's window if it does not exist yet, and the returned notification handle is
            // discarded.
            const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;

            IntPtr NotificationFilter = IntPtr.Zero;
            Int32 Flags = DEVICE_NOTIFY_WINDOW_HANDLE;
            RegisterDeviceNotification(this.Handle, NotificationFilter, Flags);

            // Steps shown to the user. The OK button, buttonCalibrate, stays disabled until
            // trim-tab frames from the selected device arrive or a device is selected.
            textBoxInstruction.Text = "Calibration Instruction\r\n\r\n\r\n1) Rise trim tabs to full up position.\r\n2) Verify trim tabs are all the way up.\r\n3) Press OK to start calibration process.\r\n4) Lower trim tabs to full down.\r\n5) Wait for device to finish calibration.";


        }

        System.ComponentModel.IContainer components;

        /// <summary>
        /// Asks the library for all serial ports and rebuilds PortName from scratch, with one
        /// SerialPortInfo per port holding its number, name and availability status. The current
        /// selection is lost, so every caller selects index 0 again afterwards.
        /// </summary>
        private void UpdatePortList()
        {
            AComms.sPortEnum Ports = new AComms.sPortEnum();
            Error = AComms.EnumerateSerialPorts(ref Ports);
            if (Error != ARLErrorCodes_t.ES_NoError)
            {
            }

            // Clearing before adding keeps ports that have disappeared out of the list.
            PortName.Items.Clear();

            // Ports.Ports and Ports.PortStatus are parallel arrays read with the same index i, for
            // Ports.Size entries.
            for (uint i = 0; i < Ports.Size; i++)
            {
                IntPtr portName = AComms.EnumerateSerialPortsGetName(Ports.Ports[i]);
                // The library returns each name as a pointer to an ANSI string, which is copied
                // here into a managed string.
                string text = Marshal.PtrToStringAnsi(portName);
                PortName.Items.Add(new SerialPortInfo(text, Ports.Ports[i], Ports.PortStatus[i]));
            }
        }

        public void InitializeSerialPort()
        {
            UpdatePortList();
            // Index 0 is selected only when the list is not empty, which avoids an out-of-range
            // selection.
            if (PortName.Items.Count > 0) PortName.SelectedIndex = 0;
        }
        // This function will connect to the port
        private void Connect(uint Port, int BaudRate)
        {
            // Opens the chosen port number on the existing handle. ConnectButton_Click passes
            // 115200 baud.
            Error = AComms.Open(ActiHandle, Port, BaudRate);
            if (Error != ARLErrorCodes_t.ES_NoError)
            {
            }
            // From here on, received frames go to N2kRxCallbackHandler and decoded interface
            // responses go to ResponseReceived. Both receive IntPtr.Zero as user data, and neither
            // handler reads it.
            RxCallback = new Callback(N2kRxCallbackHandler);
            NMEA2K.SetRxCallback(ActiHandle, RxCallback, IntPtr.Zero);
            ResponseReceivedDelegate = new Decode.Callback(ResponseReceived);
            Decode.SetCallback(ActiHandle, ResponseReceivedDelegate, IntPtr.Zero);
        }
        // This function will disconnect to the port
        private void Disconnect()
        {
            // Acts only when a handle exists. It closes the port, unregisters the receive callback
            // by passing null, and disables calibrate and reset because no device can answer any
            // more.
            if (ActiHandle != 0)
            {
                Error = AComms.Close(ActiHandle);
                if (Error != ARLErrorCodes_t.ES_NoError)
                {
                }
                NMEA2K.SetRxCallback(ActiHandle, null, IntPtr.Zero);
                buttonCalibrate.Enabled = false;
                buttonReset.Enabled = false;

            }
        }

        // This function will connect or disconnect from the port on button press
        private void ConnectButton_Click(object sender, EventArgs e)
        {
            // One button toggles between connecting and disconnecting, depending on Connected. Any
            // exception in either branch ends in the generic message box.
            try
            {
                if (!Connected)
                {
                    int BaudRate = 115200;

                    // With an empty port list SelectedItem is null, so the cast yields null and
                    // reading status below throws, which lands in the catch.
                    CurrentSerialPort = (SerialPortInfo)PortName.SelectedItem;
                    
                    // Only an Ok status opens the port. PortInUse and PortUnavailable each explain
                    // the refusal, and any other status does nothing.
                    if (CurrentSerialPort.status == AComms.ePortEnumStatus.Ok)
                    {
                        uint Port = CurrentSerialPort.port;
                        Connect(Port, BaudRate);

                        // The form switches to the connected state before the broadcast request,
                        // so the select button and the locked port list match the open port.
                        Connected = true;
                        buttonSelectDevice.Enabled = true;
                        ConnectButton.Text = "Disconnect";
                        PortName.Enabled = false;
                        // Blocks the UI thread for one second before the broadcast. Replies are
                        // processed only after this handler returns, because they are queued with
                        // BeginInvoke.
                        Thread.Sleep(1000);
                        // Each device that answers sends an address claim, which UpdatePgnList
                        // turns into an entry of comboBoxDeviceAddress.
                        AskN2KDevicesForCANName();
                    }
                    else if(CurrentSerialPort.status == AComms.ePortEnumStatus.PortInUse)
                    {
                        MessageBox.Show("Another application has already openned the port");
                    }
                    else if (CurrentSerialPort.status == AComms.ePortEnumStatus.PortUnavailable)
                    {
                        MessageBox.Show("Port is unavailable");
                    }
                }
                else
                {
                    // The port is closed before the flag is cleared. The device list is emptied so
                    // that addresses from the old bus cannot be selected.
                    Disconnect();
                    Connected = false;

                    PortName.Enabled = true;
                    ConnectButton.Text = "Connect";
                    buttonSelectDevice.Enabled = false;
                    comboBoxDeviceAddress.Items.Clear();
                    comboBoxDeviceAddress.Text = "";


                }
            }
            catch (Exception)
            {
                MessageBox.Show("Oops something went wrong :-)");
            }
        }
        private void comboBoxDeviceAdress_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // Processes received N2K PGN data on the UI thread
        private void UpdatePgnList(N2KMsg_s Msg)
        {
            // Runs on the UI thread for each forwarded frame and branches on its PGN. Frames with
            // other PGNs are ignored.
            if (Msg.PGN == CAN_ADDCLAIM_PGN)
            {
                string ListText = "";

                UInt32 ManufacturerNameCode;
                UInt32 rhs;
                string ManufacturerName;


                // The first four data bytes of the claim are read as one 32-bit value in the
                // machine's byte order, which is little-endian on x86 and x64. Shifting right by
                // 21 keeps its top 11 bits, a code from 0 to 2047 that is looked up in
                // ManufacturerText.
                ManufacturerNameCode = System.BitConverter.ToUInt32(Msg.Data, 0);
                rhs = ManufacturerNameCode >> 21;
                ManufacturerName = ManufacturerText(Convert.ToInt32(rhs));


                // Pads the source address to three digits, so 7 becomes "007" and 42 becomes
                // "042". This matters because buttonSelectDevice_Click parses the address from
                // exactly the first three characters. Byte 6 shifted right by one drops its lowest
                // bit and is passed as the device class; byte 5 is passed as the function.
                if (Msg.Src < 10)
                {
                    ListText = "00" + Msg.Src + ": " + ManufacturerName + DeviceClassFunctionName((Msg.Data[6] >> 1),Msg.Data[5]);
                }
                else
                {
                    if (Msg.Src < 100)
                        ListText = "0" + Msg.Src + ": " + ManufacturerName + DeviceClassFunctionName((Msg.Data[6] >> 1), Msg.Data[5]);
                    if (Msg.Src >= 100)
                        ListText = Msg.Src + ": " + ManufacturerName + DeviceClassFunctionName((Msg.Data[6] >> 1), Msg.Data[5]);
                }


                // Contains keeps repeated claims from the same device, for example after a second
                // request, from adding duplicate entries. A device appears twice only if its text
                // changes.
                if (!comboBoxDeviceAddress.Items.Contains(ListText)) comboBoxDeviceAddress.Items.Add(ListText);
                comboBoxDeviceAddress.Items.Remove("");
                if (comboBoxDeviceAddress.Items.Count > 0)
                {
                    // The first entry is selected only while nothing is selected, so a choice the
                    // user has made survives later claims.
                    if (comboBoxDeviceAddress.SelectedIndex == -1) { comboBoxDeviceAddress.SelectedIndex = 0;}

                }

            }

            // A group-function frame counts as the pending EEPROM reply only if it comes from the
            // selected device and no earlier reply is still waiting to be taken by ReadByteTask.
            if (Msg.PGN == CAN_GROUPFUNCTION_PGN)
            {
                if ((Msg.Src == Globals.SelectedDeviceAddress) && (!Globals.MessageAvailable))
                {
                    // Only bytes 0, 5 and 7 are kept; byte 7 carries the value that ReadByteTask
                    // returns.
                    Globals.GroupFunctionCode = Msg.Data[0];
                    Globals.EEpromAddress = Msg.Data[5];
                    Globals.EEpromValue = Msg.Data[7];

                    // Set after the bytes are stored. ReadByteTask checks this flag every 10 ms.
                    Globals.MessageAvailable = true;

                   

                } 
            }
            // Bytes 0 and 1 are the left and right readings. The bars show 100 minus each reading
            // while the text boxes show the raw byte, so a left reading of 30 gives a bar value of
            // 70 and the text "30".
            if (Msg.PGN == CAN_TRIMTAB_PGN)
            {
                if (Msg.Src == Globals.SelectedDeviceAddress)
                {



                    progressBarVertikalLeft.Value = (100-Msg.Data[0]);
                    progressBarVertikalRight.Value = (100- Msg.Data[1]);

                    textBoxTrimTabLeft.Text = Convert.ToString(Msg.Data[0]);
                    textBoxTrimTabRight.Text = Convert.ToString(Msg.Data[1]);

                    // Restarting the one-second timer postpones its Tick, which blanks the
                    // display. The readings therefore vanish one second after the last frame from
                    // the selected device.
                    timerTrimdataCheck.Stop();
                    timerTrimdataCheck.Start();

                    // The calibrate button is disabled at start, after a disconnect and while a
                    // calibration runs. The first frame in any of these states sets the status to
                    // ready and stops the 30-second timeout, and the line below then enables the
                    // button.
                    if (buttonCalibrate.Enabled == false)
                    {
                        textBoxCalibrate.Text = "Calibration ready...";
                        timerCalibrationTimeout.Enabled = false;
                    }

                    buttonCalibrate.Enabled = true;

                    Globals.TrimTabData = true;


                }
            }
        }

        // This is the callback function registered with the library to receive N2K PGN data
        private void N2kRxCallbackHandler(IntPtr UserData)
        {
            // Called by the library when a frame is available. It reads the frame into N2KMsg and
            // queues UpdatePgnList on the UI thread.
            Counter++;

            // On an error result nothing is forwarded, and the frame is dropped.
            Error = NMEA2K.Read(ActiHandle, ref N2KMsg);
            if (Error != ARLErrorCodes_t.ES_NoError)
            {
            }
            else
            {
                // comboBoxDeviceAddress only serves to find the thread that owns the form. A call
                // that arrives on the UI thread itself is not forwarded.
                if (comboBoxDeviceAddress.InvokeRequired)
                {
                    // BeginInvoke returns at once, so the library's callback thread is not held
                    // while the UI handles the frame.
                    comboBoxDeviceAddress.BeginInvoke(updateN2KListDelegate, new object[] { N2KMsg });
                }
                else
                {
                }
            }

        }
        /// <summary>
        /// Watches device-change broadcasts so the port list follows serial devices being plugged
        /// in and removed. Every message, handled or not, is then passed to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_DEVICECHANGE:   // some specific device change event detected
                    // WParam carries the event type. Event types other than arrival and
                    // removal-complete are left to the base handler.
                    switch (m.WParam.ToInt32())
                    {
                        case DBT_DEVICEARRIVAL:
                            // A device was arrived.

                            DEV_BROADCAST_HDR HDR1 = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                            // we are only interested in COM port arrivals
                            if (HDR1.dbcc_devicetype == DBT_DEVTYP_PORT)
                            {
                                // update our combo box
                                if (!Connected)
                                {
                                    // The list is refreshed only while disconnected, because while
                                    // connected PortName is disabled and must keep showing the
                                    // open port.
                                    UpdatePortList();
                                    if (PortName.Items.Count > 0) PortName.SelectedIndex = 0;
                                }
                            }
                            break;

                        // On removal, the header is read first. The larger port structure is read
                        // only when the device type is a port and a connection is open.
                        case DBT_DEVICEREMOVECOMPLETE:
                            // device removed

                            DEV_BROADCAST_HDR HDR2 = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                            // we are only interested in COM port removals
                            if (HDR2.dbcc_devicetype == DBT_DEVTYP_PORT)
                            {
                                // check if our currently connected port went away
                                // if it did then disconnect it
                                // else just update the combo box
                                if (Connected)
                                {
                                    // this struct contains the human readable port description
                                    // name is a string field

                                    DEV_BROADCAST_PORT Port = (DEV_BROADCAST_PORT)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_PORT));

                                    // check against out currently connected port
                                    // this is done by checking for the port number in the description
                                    if (CurrentSerialPort.ToString().Contains(Port.dbcc_name))
                                    {
                                        // CurrentSerialPort's text has the form "COM<n>: <name>",
                                        // and dbcc_name holds the removed port's name, such as
                                        // "COM3", so a match means the open port has gone. The
                                        // form then takes the same steps as a disconnect click,
                                        // except that the device list is kept, and it reloads the
                                        // port list.
                                        Disconnect();
                                        Connected = false;
                                        PortName.Enabled = true;
                                        buttonSelectDevice.Enabled = false;
                                        UpdatePortList();
                                        if (PortName.Items.Count > 0) PortName.SelectedIndex = 0;
                                        ConnectButton.Text = "Connect";
                                    }
                                }
                                else
                                {
                                    UpdatePortList();
                                    if (PortName.Items.Count > 0) PortName.SelectedIndex = 0;
                                }
                            }
                            break;
                    }
                    break;
            }
            // Runs for every message, so the default window behaviour is kept alongside the device
            // handling above.
            base.WndProc(ref m);
        }
 
        /// <summary>
        /// Broadcasts an ISO request, PGN 59904, for the address-claim PGN. Bytes 0 to 2 hold the
        /// requested PGN least significant byte first: 0 + 238 × 256 + 0 × 65536 = 60928, which is
        /// CAN_ADDCLAIM_PGN. Replies are handled in UpdatePgnList, and a failed write is reported
        /// in a message box.
        /// </summary>
        private void AskN2KDevicesForCANName()
        {
            N2KMsg_s RequestMessage = new N2KMsg_s();
            
            RequestMessage.PGN = CAN_ISOREQ_PGN; // PGN requested
            RequestMessage.Timestamp = 0; // no timer here! set to 0
            RequestMessage.Src = 255; // source address of the PC interface
            RequestMessage.Dest = 255; // requested device address -> 255 means global request = all participants
            RequestMessage.Size = 3; // this is not the CAN message size -> set it always to 3
            RequestMessage.Priority = 7; // leave it at 7
            //assign data bytes
            RequestMessage.Data = new byte [223];         
            RequestMessage.Data[0] = 0;  // LSB
            RequestMessage.Data[1] = 238;
            RequestMessage.Data[2] = 0;
            RequestMessage.Data[3] = 0;
            RequestMessage.Data[4] = 0;
            RequestMessage.Data[5] = 0;
            RequestMessage.Data[6] = 0;
            RequestMessage.Data[7] = 0; // MSB


            ARLErrorCodes_t errorCode = LanneRio.API.NMEA2K.Write(ActiHandle, ref RequestMessage);
            if (errorCode != ARLErrorCodes_t.ES_NoError)
            {
                MessageBox.Show("Sending to the bus failed");
            }
        }
        /// <summary>
        /// Sends a group-function frame to the selected device with the EEPROM address in byte 7.
        /// It returns whether the library accepted the write, after showing a message box on
        /// failure. The reply is not awaited here; ReadByteTask polls for it.
        /// </summary>
        private bool SendGroupFunctionReadEeprom(byte EEpAddress)
        {
            N2KMsg_s RequestMessage = new N2KMsg_s();


            RequestMessage.PGN = CAN_GROUPFUNCTION_PGN; // PGN requested
            RequestMessage.Timestamp = 0; // no timer here! set to 0
            RequestMessage.Src = 255; // source address of the PC interface
            // Globals.SelectedDeviceAddress must be set first; otherwise the frame goes to 255,
            // the global destination used by AskN2KDevicesForCANName.
            RequestMessage.Dest = Globals.SelectedDeviceAddress; // requested device address
            RequestMessage.Size = 8; // this is not the CAN message size
            RequestMessage.Priority = 7; // leave it at 7
            //assign data bytes
            RequestMessage.Data = new byte[223];
            RequestMessage.Data[0] = 3;  // LSB Function Code
            RequestMessage.Data[1] = 2;
            RequestMessage.Data[2] = 242; // Instance
            RequestMessage.Data[3] = 1;  // Selector -> read
            RequestMessage.Data[4] = 0;
            RequestMessage.Data[5] = 1;
            RequestMessage.Data[6] = 2;
            RequestMessage.Data[7] = EEpAddress;  // EEprom address


            ARLErrorCodes_t errorCode = LanneRio.API.NMEA2K.Write(ActiHandle, ref RequestMessage);
            if (errorCode != ARLErrorCodes_t.ES_NoError)
            {
                MessageBox.Show("Sending to the bus failed");
            }
            // True only for a successful write. It says nothing about whether the device will
            // answer.
            return errorCode == ARLErrorCodes_t.ES_NoError;
        }

        /// <summary>
        /// Broadcasts the calibration PGN with the target address in byte 3 and a function byte in
        /// byte 2, so the device is named inside the data rather than by the frame destination.
        /// buttonCalibrate_Click passes 0 and buttonReset_Click passes 1.
        /// </summary>
        private bool SendTrimTabCalibration(byte DeviceAddress , byte DeviceFunction)
        {
            N2KMsg_s RequestMessage = new N2KMsg_s();


            RequestMessage.PGN = CAN_ALMENEX_TRIMTAB_CALIBRATION_PGN; // PGN requested
            RequestMessage.Timestamp = 0; // no timer here! set to 0
            RequestMessage.Src = 255; // source address of the PC interface
            RequestMessage.Dest = 255; // requested device, 255 global request
            RequestMessage.Size = 8; // this is not the CAN message size
            RequestMessage.Priority = 6;
            //assign data bytes
            RequestMessage.Data = new byte[223];
            RequestMessage.Data[0] = 140;
            RequestMessage.Data[1] = 128;
            RequestMessage.Data[2] = DeviceFunction;
            RequestMessage.Data[3] = DeviceAddress;
            RequestMessage.Data[4] = 0;
            RequestMessage.Data[5] = 255;
            RequestMessage.Data[6] = 255;
            RequestMessage.Data[7] = 255;


            ARLErrorCodes_t errorCode = LanneRio.API.NMEA2K.Write(ActiHandle, ref RequestMessage);
            if (errorCode != ARLErrorCodes_t.ES_NoError)
            {
                MessageBox.Show("Sending to the bus failed");
            }
            return errorCode == ARLErrorCodes_t.ES_NoError;
        }

        /// <summary>
        /// Last step for decode output, reached through ThreadSafe_UpdateResponseList, so it runs
        /// on the UI thread.
        /// </summary>
        private void UpdateResponseList(string output)
        {
            mySource.TraceEvent(TraceEventType.Information, 0, output);
        }

        /// <summary>
        /// Lets DumpStructure and ResponseReceived write output from any thread. A call from
        /// another thread is queued with BeginInvoke without waiting, and a call on the UI thread
        /// runs at once.
        /// </summary>
        private void ThreadSafe_UpdateResponseList(string output)
        {
            if (InvokeRequired)
                BeginInvoke(updateResponseListDelegate, output);
            else
                UpdateResponseList(output);
        }

        /// <summary>
        /// Takes the address from the chosen list entry, enables calibrate and reset, and reads
        /// EEPROM address 1 into Globals.Modultype. Awaiting keeps the UI thread free during the
        /// wait of up to about two seconds.
        /// </summary>
        private async void buttonSelectDevice_Click(object sender, EventArgs e)
        {
            if (comboBoxDeviceAddress.SelectedIndex != -1)
            {
                // Preset so that a read with no reply returns 255, the same value ReadByteTask
                // returns when sending fails.
                Globals.EEpromValue = 255;
                string Auswahl = comboBoxDeviceAddress.SelectedItem.ToString();  // "015: Inclinometer"
                // Entries start with a three-digit address, so Remove(3) leaves a string such as
                // "015", which converts to 15. This relies on the padding done in UpdatePgnList.
                Globals.SelectedDeviceAddress = Convert.ToByte(Auswahl.Remove(3));

                // Enabled before the read, so calibration does not depend on what the read
                // returns.
                buttonCalibrate.Enabled = true;
                buttonReset.Enabled = true;

                Globals.Modultype = await ReadByteTask(1);


                
                
                     


            }
            else
            {
            }
        }
        /// <summary>
        /// Sends the read request, then checks Globals.MessageAvailable every 10 ms, up to 200
        /// times. UpdatePgnList sets the flag, and it runs on the same UI thread between the
        /// awaits. With or without a reply, the flag is cleared and the current Globals.EEpromValue
        /// is returned, so a timeout returns whatever value was stored before the call.
        /// </summary>
        private async Task<byte> ReadByteTask(byte Address)
        {
            // A failed send returns 255 at once, without waiting.
            if (!SendGroupFunctionReadEeprom(Address)) return 255;

            // 2 sek. warten bis Antwort verfügbar ist
            for (int i = 0; i < 200; i++)
            {
                await Task.Delay(10);
                if (Globals.MessageAvailable)
                { break; }
            }

      
            // Clearing the flag lets UpdatePgnList accept the next reply.
            Globals.MessageAvailable = false;

            return Globals.EEpromValue;

        }

        /// <summary>
        /// Starts a calibration. The button is disabled and the status set before sending with
        /// function 0; if the send fails both are restored. Otherwise the 30-second timeout starts,
        /// and the next trim-tab frame from the selected device ends the wait in UpdatePgnList.
        /// </summary>
        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            buttonCalibrate.Enabled = false;
            textBoxCalibrate.Text = "Calibration aktive...";
            if (!SendTrimTabCalibration(Globals.SelectedDeviceAddress, 0)) { textBoxCalibrate.Text = ""; buttonCalibrate.Enabled = true; return; }

            buttonCalibrate.Enabled = false;
            // Setting Enabled and calling Start both start the same timer; its Tick reports the
            // timeout.
            timerCalibrationTimeout.Enabled = true;
            timerCalibrationTimeout.Start();
        }

        /// <summary>
        /// Fires one second after the last restart in UpdatePgnList, and every second after that
        /// while no frames arrive, since the timer is not stopped here. Each tick blanks both text
        /// boxes and both bars and clears Globals.TrimTabData.
        /// </summary>
        private void timerTrimdataCheck_Tick(object sender, EventArgs e)
        {
            Globals.TrimTabData = false;
            textBoxTrimTabLeft.Text = "";
            textBoxTrimTabRight.Text = "";

            progressBarVertikalLeft.Value = 0;
            progressBarVertikalRight.Value = 0;


        }

        /// <summary>
        /// Runs when 30 seconds pass after a calibration start without a trim-tab frame ending the
        /// wait. It reports the timeout, clears the status text and re-enables the OK button so the
        /// user can try again.
        /// </summary>
        private void timerCalibrationTimeout_Tick(object sender, EventArgs e)
        {
            MessageBox.Show("Calibration Timeout try again");
            textBoxCalibrate.Text = "";
            timerCalibrationTimeout.Stop();
            buttonCalibrate.Enabled = true;
        }

        /// <summary>
        /// Sends the calibration PGN with function byte 1 for the selected device. Nothing changes
        /// on screen beyond the message box that SendTrimTabCalibration shows on failure.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            SendTrimTabCalibration(Globals.SelectedDeviceAddress, 1);
        }

        /// <summary>
        /// Disposes the designer container, which owns both timers because they were created with
        /// this.components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and timers. PortName and comboBoxDeviceAddress are
        /// drop-down lists, so only listed entries can be chosen. Select, calibrate and reset start
        /// disabled. timerTrimdataCheck runs from the start with a 1000 ms interval, while
        /// timerCalibrationTimeout has a 30000 ms interval and starts only from
        /// buttonCalibrate_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.PortGroupBox = new System.Windows.Forms.GroupBox();
            this.PortName = new System.Windows.Forms.ComboBox();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.groupBoxDeviceAdress = new System.Windows.Forms.GroupBox();
            this.comboBoxDeviceAddress = new System.Windows.Forms.ComboBox();
            this.buttonSelectDevice = new System.Windows.Forms.Button();
            this.textBoxTrimTabLeft = new System.Windows.Forms.TextBox();
            this.textBoxTrimTabRight = new System.Windows.Forms.TextBox();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.textBoxInstruction = new System.Windows.Forms.TextBox();
            this.progressBarVertikalRight = new ProgressBarVertikal();
            this.progressBarVertikalLeft = new ProgressBarVertikal();
            this.textBoxCalibrate = new System.Windows.Forms.TextBox();
            this.timerTrimdataCheck = new System.Windows.Forms.Timer(this.components);
            this.timerCalibrationTimeout = new System.Windows.Forms.Timer(this.components);
            this.buttonReset = new System.Windows.Forms.Button();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.PortGroupBox.SuspendLayout();
            this.groupBoxDeviceAdress.SuspendLayout();
            this.SuspendLayout();
            // 
            // PortGroupBox
            // 
            this.PortGroupBox.Controls.Add(this.PortName);
            this.PortGroupBox.Controls.Add(this.ConnectButton);
            this.PortGroupBox.Location = new System.Drawing.Point(8, 6);
            this.PortGroupBox.Name = "PortGroupBox";
            this.PortGroupBox.Size = new System.Drawing.Size(460, 50);
            this.PortGroupBox.TabIndex = 0;
            this.PortGroupBox.TabStop = false;
            this.PortGroupBox.Text = "Port [Actisence NGT-1 or compatible Device]";
            // 
            // PortName
            // 
            this.PortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortName.FormattingEnabled = true;
            this.PortName.Location = new System.Drawing.Point(6, 17);
            this.PortName.Name = "PortName";
            this.PortName.Size = new System.Drawing.Size(350, 21);
            this.PortName.TabIndex = 1;
            // 
            // ConnectButton
            // 
            this.ConnectButton.Location = new System.Drawing.Point(364, 15);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(90, 25);
            this.ConnectButton.TabIndex = 0;
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.UseVisualStyleBackColor = true;
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // groupBoxDeviceAdress
            // 
            this.groupBoxDeviceAdress.Controls.Add(this.comboBoxDeviceAddress);
            this.groupBoxDeviceAdress.Location = new System.Drawing.Point(8, 62);
            this.groupBoxDeviceAdress.Name = "groupBoxDeviceAdress";
            this.groupBoxDeviceAdress.Size = new System.Drawing.Size(460, 50);
            this.groupBoxDeviceAdress.TabIndex = 1;
            this.groupBoxDeviceAdress.TabStop = false;
            this.groupBoxDeviceAdress.Text = "Device";
            // 
            // comboBoxDeviceAddress
            // 
            this.comboBoxDeviceAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceAddress.FormattingEnabled = true;
            this.comboBoxDeviceAddress.Location = new System.Drawing.Point(6, 17);
            this.comboBoxDeviceAddress.Name = "comboBoxDeviceAddress";
            this.comboBoxDeviceAddress.Size = new System.Drawing.Size(448, 21);
            this.comboBoxDeviceAddress.TabIndex = 0;
            this.comboBoxDeviceAddress.SelectedIndexChanged += new System.EventHandler(this.comboBoxDeviceAdress_SelectedIndexChanged);
            // 
            // buttonSelectDevice
            // 
            this.buttonSelectDevice.Enabled = false;
            this.buttonSelectDevice.Location = new System.Drawing.Point(372, 118);
            this.buttonSelectDevice.Name = "buttonSelectDevice";
            this.buttonSelectDevice.Size = new System.Drawing.Size(90, 25);
            this.buttonSelectDevice.TabIndex = 3;
            this.buttonSelectDevice.Text = "Select Device";
            this.buttonSelectDevice.UseVisualStyleBackColor = true;
            this.buttonSelectDevice.Click += new System.EventHandler(this.buttonSelectDevice_Click);
            // 
            // textBoxTrimTabLeft
            // 
            this.textBoxTrimTabLeft.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBoxTrimTabLeft.Location = new System.Drawing.Point(14, 363);
            this.textBoxTrimTabLeft.Name = "textBoxTrimTabLeft";
            this.textBoxTrimTabLeft.Size = new System.Drawing.Size(100, 20);
            this.textBoxTrimTabLeft.TabIndex = 9;
            this.textBoxTrimTabLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxTrimTabRight
            // 
            this.textBoxTrimTabRight.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBoxTrimTabRight.Location = new System.Drawing.Point(360, 363);
            this.textBoxTrimTabRight.Name = "textBoxTrimTabRight";
            this.textBoxTrimTabRight.Size = new System.Drawing.Size(100, 20);
            this.textBoxTrimTabRight.TabIndex = 10;
            this.textBoxTrimTabRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Enabled = false;
            this.buttonCalibrate.Location = new System.Drawing.Point(187, 326);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(100, 25);
            this.buttonCalibrate.TabIndex = 11;
            this.buttonCalibrate.Text = "OK";
            this.buttonCalibrate.UseVisualStyleBackColor = true;
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
            // 
            // textBoxInstruction
            // 
            this.textBoxInstruction.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxInstruction.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxInstruction.Enabled = false;
            this.textBoxInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInstruction.Location = new System.Drawing.Point(120, 157);
            this.textBoxInstruction.Multiline = true;
            this.textBoxInstruction.Name = "textBoxInstruction";
            this.textBoxInstruction.ReadOnly = true;
            this.textBoxInstruction.Size = new System.Drawing.Size(234, 136);
            this.textBoxInstruction.TabIndex = 12;
            // 
            // progressBarVertikalRight
            // 
            this.progressBarVertikalRight.Location = new System.Drawing.Point(360, 157);
            this.progressBarVertikalRight.Name = "progressBarVertikalRight";
            this.progressBarVertikalRight.Size = new System.Drawing.Size(100, 200);
            this.progressBarVertikalRight.Step = 5;
            this.progressBarVertikalRight.TabIndex = 7;
            // 
            // progressBarVertikalLeft
            // 
            this.progressBarVertikalLeft.Location = new System.Drawing.Point(14, 157);
            this.progressBarVertikalLeft.Name = "progressBarVertikalLeft";
            this.progressBarVertikalLeft.Size = new System.Drawing.Size(100, 200);
            this.progressBarVertikalLeft.Step = 5;
            this.progressBarVertikalLeft.TabIndex = 6;
            // 
            // textBoxCalibrate
            // 
            this.textBoxCalibrate.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBoxCalibrate.Location = new System.Drawing.Point(120, 299);
            this.textBoxCalibrate.Name = "textBoxCalibrate";
            this.textBoxCalibrate.Size = new System.Drawing.Size(234, 20);
            this.textBoxCalibrate.TabIndex = 13;
            this.textBoxCalibrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // timerTrimdataCheck
            // 
            this.timerTrimdataCheck.Enabled = true;
            this.timerTrimdataCheck.Interval = 1000;
            this.timerTrimdataCheck.Tick += new System.EventHandler(this.timerTrimdataCheck_Tick);
            // 
            // timerCalibrationTimeout
            // 
            this.timerCalibrationTimeout.Interval = 30000;
            this.timerCalibrationTimeout.Tick += new System.EventHandler(this.timerCalibrationTimeout_Tick);
            // 
            // buttonReset
            // 
            this.buttonReset.Enabled = false;
            this.buttonReset.Location = new System.Drawing.Point(187, 359);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(100, 25);
            this.buttonReset.TabIndex = 14;
            this.buttonReset.Text = "Reset defaults";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new System.Drawing.Point(12, 124);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(103, 13);
            this.labelCopyright.TabIndex = 15;
            this.labelCopyright.Text = "(C) 2013 Jan Novak";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 397);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxCalibrate);
            this.Controls.Add(this.textBoxInstruction);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.textBoxTrimTabRight);
            this.Controls.Add(this.textBoxTrimTabLeft);
            this.Controls.Add(this.progressBarVertikalRight);
            this.Controls.Add(this.progressBarVertikalLeft);
            this.Controls.Add(this.buttonSelectDevice);
            this.Controls.Add(this.groupBoxDeviceAdress);
            this.Controls.Add(this.PortGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Almenex NMEA1 TrimTab Calibration Tool";
            this.PortGroupBox.ResumeLayout(false);
            this.groupBoxDeviceAdress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Response Received

        /// <summary>
        /// One PortName entry: the library's port number, its enumeration status and the name
        /// string. ToString supplies both the text shown in the list and the text in which WndProc
        /// looks for a removed port's name.
        /// </summary>
        private class SerialPortInfo
        {
            public string name;
            public UInt32 port;
            public AComms.ePortEnumStatus status;

            public SerialPortInfo(string name, UInt32 port, AComms.ePortEnumStatus status)
            {
                this.name = name;
                this.port = port;
                this.status = status;
            }

            public override string ToString()
            {
                // Port 3 with the name X, for example, gives "COM3: X".
                return (String.Format("COM{0}: {1}", port, name));
            }
        }

        /// <summary>
        /// Formats a frame as one tab-separated line: PGN, source, destination, size padded to
        /// three digits and timestamp, followed by each of the first Size data bytes as two hex
        /// digits.
        /// </summary>
        private class N2kMsgInfo
        {

            public string text;
            public uint PGN;
            public uint SRC;
            public N2kMsgInfo(N2KMsg_s Msg)
            {
                if (Msg.PGN == CAN_ADDCLAIM_PGN)
                {
                    // In the custom format 00:00:00:00 the colons are literal characters. A
                    // timestamp of 12345678 prints as 12:34:56:78 and 123 as 00:00:01:23, and a
                    // size of 8 prints as 008.
                    text = String.Format("{0}\t{1}\t{2}\t{3:000}\t{4:00:00:00:00}\t", Msg.PGN, Msg.Src, Msg.Dest, Msg.Size, Msg.Timestamp);

                }
                else
                    text = String.Format("{0}\t{1}\t{2}\t{3:000}\t{4:00:00:00:00}\t", Msg.PGN, Msg.Src, Msg.Dest, Msg.Size, Msg.Timestamp);
                // Msg.Size bounds the loop, so it must not exceed the length of Data.
                for (uint i = 0; i < Msg.Size; i++)
                    text = text + " " + Msg.Data[i].ToString("X2");
                PGN = Msg.PGN;
                SRC = Msg.Src;

                // Address claims get a marker appended after the hex bytes.
                if (Msg.PGN == CAN_ADDCLAIM_PGN)

                    text = text + "   -> Iso Addr Claim";
            }
            public override string ToString()
            {
                return (text);
            }

        }
        #endregion

        #region Point Of Contact
        // create the 'point of contact' with other threads

        private delegate void UpdateN2KListDelegate(N2KMsg_s Msg);
        /// <summary>
        /// Delegates passed to BeginInvoke to move frames and output lines onto the UI thread.
        /// </summary>
        private delegate void UpdateResponseListDelegate(string output);
        #endregion

        /// <summary>
        /// Uses reflection to write each public field of a decoded structure as one indented line.
        /// Nested sDecodeTag fields print their name and recurse one level deeper. Arrays print as
        /// "name = " followed by their elements, sExcelDate and sExcelTime fields are skipped, and
        /// any other field prints as "name = value".
        /// </summary>
        private void DumpStructure(object structure, Type type, int level)
        {

            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(sDecodeTag))
                {
                    StringBuilder indent = new StringBuilder();
                    // The indent is three spaces for each level plus one more, so top-level fields
                    // get three spaces and fields nested once get six.
                    for (int i = 0; i <= level; i++)
                        indent.Append("   ");
                    indent.Append(field.Name);
                    ThreadSafe_UpdateResponseList(indent.ToString());
                    // ++level raises the depth for the recursive call and level-- restores it, so
                    // later fields of this structure keep their own indent.
                    DumpStructure(field.GetValue(structure), field.FieldType, ++level);
                    level--;
                }
                else if (field.FieldType == typeof(sExcelDate))
                {
                }
                else if (field.FieldType == typeof(sExcelTime))
                {
                }
                else if (field.FieldType.IsArray)
                {
                    StringBuilder indent = new StringBuilder();
                    for (int i = 0; i <= level; i++)
                        indent.Append("   ");
                    indent.Append(field.Name);
                    indent.Append(" = ");
                    Array ary = ((Array)field.GetValue(structure));
                    // Each element is followed by ", ", so an array {1, 2} prints as "name = 1, 2,
                    // " with a trailing separator.
                    for (int i = 0; i < ary.Length; ++i)
                        indent.Append(ary.GetValue(i).ToString() + ", ");
                    ThreadSafe_UpdateResponseList(indent.ToString());
                }
                else
                {
                    StringBuilder indent = new StringBuilder();
                    for (int i = 0; i <= level; i++)
                        indent.Append("   ");
                    indent.Append(field.Name);
                    indent.Append(" = ");
                    // StringBuilder.Append(object) uses the value's ToString and appends nothing
                    // for null.
                    indent.Append(field.GetValue(structure));
                    ThreadSafe_UpdateResponseList(indent.ToString());
                }
            }
        }

        /// <summary>
        /// Entry point: it takes the runtime type of the passed structure and starts at level 0.
        /// </summary>
        private void DumpStructure(object structure)
        {
            Type type = structure.GetType();
            DumpStructure(structure, type, 0);

        }

        /// <summary>
        /// Decode callback registered in Connect. For each newly arrived response kind it fetches
        /// the matching structure from the library with the same handle and dumps it. Kinds not
        /// listed are ignored, and any other decode reason is logged as an "Error" line with both
        /// enum names.
        /// </summary>
        public void ResponseReceived(IntPtr UserData, DecodeData_t DecodedData, DecodeReason_t DecodeReason)
        {
            if (DecodeReason == DecodeReason_t.drDecodeDataArrived)
            {
                // Each case pairs a decode kind with its getter. ddPortBaudCfg and ddHardwareBaud
                // share the sDecodePortBaudCodes layout, and the three CAN info fields share
                // sDecodeCanInfoField.
                switch (DecodedData)
                {
                    case DecodeData_t.ddStartupStatus:
                        {
                            sDecodeStartupStatus data = new sDecodeStartupStatus();
                            Decode.GetStartupStatus(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddTotalTime:
                        {
                            sDecodeTotalTime data = new sDecodeTotalTime();
                            Decode.GetTotalTime(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddCANConfig:
                        {
                            sDecodeCanConfig data = new sDecodeCanConfig();
                            Decode.GetCanConfig(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddHardwareInfo:
                        {
                            sDecodeHardwareInfo data = new sDecodeHardwareInfo();
                            Decode.GetHardwareInfo(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddPortBaudCfg:
                        {
                            sDecodePortBaudCodes data = new sDecodePortBaudCodes();
                            Decode.GetPortBaudCodes(ActiHandle, ref data);
                            DumpStructure(data);

                        }
                        break;

                    case DecodeData_t.ddPortPCodeCfg:
                        {
                            sDecodeArray_u8 data = new sDecodeArray_u8();
                            Decode.GetPortPCodes(ActiHandle, ref data);
                            DumpStructure(data);

                        }
                        break;

                    case DecodeData_t.ddProductInfoN2K:
                        {
                            sDecodeProductInfoN2K data = new sDecodeProductInfoN2K();
                            Decode.GetProductInfoN2K(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddCANInfoField1:
                        {
                            sDecodeCanInfoField data = new sDecodeCanInfoField();
                            Decode.GetCanInfoField1(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddCANInfoField2:
                        {
                            sDecodeCanInfoField data = new sDecodeCanInfoField();
                            Decode.GetCanInfoField2(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddCANInfoField3:
                        {
                            sDecodeCanInfoField data = new sDecodeCanInfoField();
                            Decode.GetCanInfoField3(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddEnableRxPGN:
                        {
                            sDecodeRxPGN data = new sDecodeRxPGN();
                            Decode.GetRxPGN(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddEnableTxPGN:
                        {
                            sDecodeTxPGN data = new sDecodeTxPGN();
                            Decode.GetTxPGN(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddRxPGNEnableList:
                        {
                            sDecodeRxPGNList data = new sDecodeRxPGNList();
                            Decode.GetRxPGNList(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddTxPGNEnableList:
                        {
                            sDecodeTxPGNList data = new sDecodeTxPGNList();
                            Decode.GetTxPGNList(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddHardwareBaud:
                        {
                            sDecodePortBaudCodes data = new sDecodePortBaudCodes();
                            Decode.GetHardwareBaudCodes(ActiHandle, ref data);
                            DumpStructure(data);
                        }
                        break;

                    case DecodeData_t.ddOperatingMode:
                        {
                            sDecodeOperatingMode data = new sDecodeOperatingMode();
                            Decode.GetOperatingMode(ActiHandle, ref data);
                            DumpStructure(data);

                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Enum.GetName returns null for a value with no name, and concatenation turns that
                // into an empty string.
                ThreadSafe_UpdateResponseList("Error: " + Enum.GetName(typeof(DecodeData_t), DecodedData) + " " + Enum.GetName(typeof(DecodeReason_t), DecodeReason));
            }
        }

        /// <summary>
        /// Maps the 11-bit manufacturer code from an address claim to a display name. A code that
        /// is not in the table returns an empty string, so the list entry then shows only the
        /// address and the class text.
        /// </summary>
        private static string ManufacturerText(Int32 MCode)
        {
            string manufacturerName = "";

            switch (MCode)
            {
                case 199: manufacturerName = "Actia Corporation"; break;
                case 273: manufacturerName = "Actisense"; break;
                case 215: manufacturerName = "Aetna Engineering/Fireboy-Xintex"; break;
                case 135: manufacturerName = "Airmar"; break;
                case 459: manufacturerName = "Alltek"; break;
                case 274: manufacturerName = "Amphenol LTW"; break;
                case 502: manufacturerName = "Attwood"; break;
                case 381: manufacturerName = "B&G"; break;
                case 185: manufacturerName = "Beede Electrical"; break;
                case 295: manufacturerName = "BEP"; break;
                case 396: manufacturerName = "Beyond Measure"; break;
                case 148: manufacturerName = "Blue Water Data"; break;
                case 163: manufacturerName = "Evinrude/Bombardier"; break;
                case 394: manufacturerName = "CAPI 2"; break;
                case 176: manufacturerName = "Carling"; break;
                case 165: manufacturerName = "CPAC"; break;
                case 286: manufacturerName = "Coelmo"; break;
                case 404: manufacturerName = "ComNav"; break;
                case 440: manufacturerName = "Cummins"; break;
                case 329: manufacturerName = "Dief"; break;
                case 437: manufacturerName = "Digital Yacht"; break;
                case 201: manufacturerName = "Disenos Y Technologia"; break;
                case 211: manufacturerName = "DNA Group"; break;
                case 426: manufacturerName = "Egersund Marine"; break;
                case 373: manufacturerName = "Electronic Design"; break;
                case 427: manufacturerName = "Em-Trak"; break;
                case 224: manufacturerName = "EMMI Network"; break;
                case 304: manufacturerName = "Empirbus"; break;
                case 243: manufacturerName = "eRide"; break;
                case 1863: manufacturerName = "Faria Instruments"; break;
                case 356: manufacturerName = "Fischer Panda"; break;
                case 192: manufacturerName = "Floscan"; break;
                case 1855: manufacturerName = "Furuno"; break;
                case 419: manufacturerName = "Fusion"; break;
                case 78: manufacturerName = "FW Murphy"; break;
                case 229: manufacturerName = "Garmin"; break;
                case 385: manufacturerName = "Geonav"; break;
                case 378: manufacturerName = "Glendinning"; break;
                case 475: manufacturerName = "GME / Standard"; break;
                case 272: manufacturerName = "Groco"; break;
                case 283: manufacturerName = "Hamilton Jet"; break;
                case 88: manufacturerName = "Hemisphere GPS"; break;
                case 257: manufacturerName = "Honda"; break;
                case 467: manufacturerName = "Hummingbird"; break;
                case 315: manufacturerName = "ICOM"; break;
                case 1853: manufacturerName = "JRC"; break;
                case 1859: manufacturerName = "Kvasar"; break;
                case 85: manufacturerName = "Kohler"; break;
                case 345: manufacturerName = "Korea Maritime University"; break;
                case 499: manufacturerName = "LCJ Capteurs"; break;
                case 1858: manufacturerName = "Litton"; break;
                case 400: manufacturerName = "Livorsi"; break;
                case 140: manufacturerName = "Lowrance"; break;
                case 137: manufacturerName = "Maretron"; break;
                case 571: manufacturerName = "Marinecraft (SK)"; break;
                case 307: manufacturerName = "MBW"; break;
                case 355: manufacturerName = "Mastervolt"; break;
                case 144: manufacturerName = "Mercury"; break;
                case 1860: manufacturerName = "MMP"; break;
                case 198: manufacturerName = "Mystic Valley Comms"; break;
                case 529: manufacturerName = "National Instruments"; break;
                case 147: manufacturerName = "Nautibus"; break;
                case 275: manufacturerName = "Navico"; break;
                case 1852: manufacturerName = "Navionics"; break;
                case 503: manufacturerName = "Naviop"; break;
                case 193: manufacturerName = "Nobeltec"; break;
                case 517: manufacturerName = "Noland"; break;
                case 374: manufacturerName = "Northern Lights"; break;
                case 1854: manufacturerName = "Northstar"; break;
                case 305: manufacturerName = "Novatel"; break;
                case 478: manufacturerName = "Ocean Sat"; break;
                case 161: manufacturerName = "Offshore Systems"; break;
                case 573: manufacturerName = "Orolia (McMurdo)"; break;
                case 328: manufacturerName = "Qwerty"; break;
                case 451: manufacturerName = "Parker Hannifin"; break;
                case 1851: manufacturerName = "Raymarine"; break;
                case 370: manufacturerName = "Rolls Royce"; break;
                case 384: manufacturerName = "Rose Point"; break;
                case 235: manufacturerName = "SailorMade/Tetra"; break;
                case 580: manufacturerName = "San Jose"; break;
                case 1862: manufacturerName = "Sanshin (Yamaha)"; break;
                case 471: manufacturerName = "Sea Cross"; break;
                case 285: manufacturerName = "Sea Recovery"; break;
                case 1857: manufacturerName = "Simrad"; break;
                case 470: manufacturerName = "Sitex"; break;
                case 306: manufacturerName = "Sleipner"; break;
                case 1850: manufacturerName = "Teleflex"; break;
                case 351: manufacturerName = "Thrane and Thrane"; break;
                case 431: manufacturerName = "Tohatsu"; break;
                case 518: manufacturerName = "Transas"; break;
                case 1856: manufacturerName = "Trimble"; break;
                case 422: manufacturerName = "True Heading"; break;
                case 80: manufacturerName = "Twin Disc"; break;
                case 591: manufacturerName = "US Coast Guard"; break;
                case 1861: manufacturerName = "Vector Cantech"; break;
                case 466: manufacturerName = "Veethree"; break;
                case 421: manufacturerName = "Vertex"; break;
                case 504: manufacturerName = "Vesper"; break;
                case 358: manufacturerName = "Victron"; break;
                case 174: manufacturerName = "Volvo"; break;
                case 493: manufacturerName = "Watcheye"; break;
                case 154: manufacturerName = "Westerbeke"; break;
                case 168: manufacturerName = "Xantrex"; break;
                case 583: manufacturerName = "Yachtcontrol"; break;
                case 233: manufacturerName = "Yacht Monitoring Solutions"; break;
                case 172: manufacturerName = "Yanmar"; break;
                case 228: manufacturerName = "ZF"; break;
            }
            return (manufacturerName);
        }

        /// <summary>
        /// Returns " - class, function" for a class code and a function code. Function codes mean
        /// different things in different classes; for example, 130 is "Diagnostic" in class 10 and
        /// "Temperature" in class 75, so the class decides which table applies.
        /// </summary>
        private static string DeviceClassFunctionName(Int32 ClassName, Int32 FunctionName)
        {
            String Name = "";

            String DeviceClassName = "";
            String DeviceFunctionName = "";

            // Device Class to device name
            if (ClassName == 10)
            {
                DeviceClassName = "System Tools";
                // Each one-case switch sets the function name only for its own value. Because
                // FunctionName is fixed, at most one of them matches within a class.
                switch (FunctionName) { case 130: DeviceFunctionName = "Diagnostic"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Bus Traffic Logger"; break; }
            }

            if (ClassName == 20)
            {
                DeviceClassName = "Safety Systems";
                switch (FunctionName) { case 110: DeviceFunctionName = "Alarm Enunciator"; break; }
                switch (FunctionName) { case 130: DeviceFunctionName = "Emergency Position Indicating Radio Beacon(EPIRB)"; break; }
                switch (FunctionName) { case 135: DeviceFunctionName = "Man Overboard"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Voyage Data Recorder"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Camera"; break; }
            }

            if (ClassName == 25)
            {
                DeviceClassName = "Internetwork Device";
                switch (FunctionName) { case 130: DeviceFunctionName = "PC Gateway"; break; }
                switch (FunctionName) { case 131: DeviceFunctionName = "NMEA 2000 to Analog Gateway"; break; }
                switch (FunctionName) { case 132: DeviceFunctionName = "Analog to NMEA 2000 Gateway"; break; }
                switch (FunctionName) { case 135: DeviceFunctionName = "NMEA 0183 Gateway"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Router"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Bridge"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Repeater"; break; }
            }

            if (ClassName == 30)
            {
                DeviceClassName = "Electrical Distribution";
                switch (FunctionName) { case 130: DeviceFunctionName = "Binary Event Monitor"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Load Controller"; break; }
                switch (FunctionName) { case 141: DeviceFunctionName = "AC/DC Input"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Function Controller"; break; }
            }

            if (ClassName == 35)
            {
                DeviceClassName = "Electrical Generation";
                switch (FunctionName) { case 130: DeviceFunctionName = "Follow-up Controller"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Engine"; break; }
                switch (FunctionName) { case 141: DeviceFunctionName = "DC Generator/Alternator"; break; }
                switch (FunctionName) { case 142: DeviceFunctionName = "Solar Panel (Solar Array)"; break; }
                switch (FunctionName) { case 143: DeviceFunctionName = "Wind Generator (DC)"; break; }
                switch (FunctionName) { case 144: DeviceFunctionName = "Fuel Cell"; break; }
                switch (FunctionName) { case 145: DeviceFunctionName = "Network Power Supply"; break; }
                switch (FunctionName) { case 151: DeviceFunctionName = "AC Generator"; break; }
                switch (FunctionName) { case 152: DeviceFunctionName = "AC Bus"; break; }
                switch (FunctionName) { case 153: DeviceFunctionName = "AC Mains (Utility/Shore)"; break; }
                switch (FunctionName) { case 154: DeviceFunctionName = "AC Output"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Power Converter - Battery Charger"; break; }
                switch (FunctionName) { case 161: DeviceFunctionName = "Power Converter - Battery Charger + Inverter"; break; }
                switch (FunctionName) { case 162: DeviceFunctionName = "Power Converter - Inverter"; break; }
                switch (FunctionName) { case 163: DeviceFunctionName = "Power Converter - DC"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "Battery"; break; }
                switch (FunctionName) { case 180: DeviceFunctionName = "Engine Gateway"; break; }
            }

            if (ClassName == 40)
            {
                DeviceClassName = "Steering and Control Surfaces";
                switch (FunctionName) { case 130: DeviceFunctionName = "Follow-up Controller"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Mode Controller"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Autopilot"; break; }
                switch (FunctionName) { case 155: DeviceFunctionName = "Rudder"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Heading Sensors"; break; }
                // Class 40 with function 170, for example, yields " - Steering and Control
                // Surfaces, Trim (Tabs)/Interceptors".
                switch (FunctionName) { case 170: DeviceFunctionName = "Trim (Tabs)/Interceptors"; break; }
                switch (FunctionName) { case 180: DeviceFunctionName = "Attitude (Pitch, Roll, Yaw) Control"; break; }
            }

            if (ClassName == 50)
            {
                DeviceClassName = "Propulsion systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "Engineroom monitoring"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Engine Interface"; break; }
                switch (FunctionName) { case 141: DeviceFunctionName = "DC Generator/Alternator"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Engine Controller"; break; }
                switch (FunctionName) { case 151: DeviceFunctionName = "AC Generator"; break; }
                switch (FunctionName) { case 155: DeviceFunctionName = "Motor"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Engine Gateway"; break; }
                switch (FunctionName) { case 165: DeviceFunctionName = "Transmission"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "Throttle/Shift Control"; break; }
                switch (FunctionName) { case 180: DeviceFunctionName = "Actuator"; break; }
                switch (FunctionName) { case 190: DeviceFunctionName = "Gauge Interface"; break; }
                switch (FunctionName) { case 200: DeviceFunctionName = "Gauge Lage"; break; }
                switch (FunctionName) { case 210: DeviceFunctionName = "Gauge small"; break; }
            }

            if (ClassName == 60)
            {
                DeviceClassName = "Navigation systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "Sounder, depth"; break; }
                switch (FunctionName) { case 135: DeviceFunctionName = "Bottom Depth/Speed"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Ownship Attitude"; break; }
                switch (FunctionName) { case 145: DeviceFunctionName = "Ownship Position (GNSS)"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Ownship Position (Loran C)"; break; }
                switch (FunctionName) { case 155: DeviceFunctionName = "Speed Sensor"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Turn Rate Indicator"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "Integrated Navigation"; break; }
                switch (FunctionName) { case 175: DeviceFunctionName = "Integrated Navigation System"; break; }
                switch (FunctionName) { case 190: DeviceFunctionName = "Navigation Management"; break; }
                switch (FunctionName) { case 195: DeviceFunctionName = "Automatic Identification System (AIS)"; break; }
                switch (FunctionName) { case 200: DeviceFunctionName = "Radar and/or Radar Plotting"; break; }
                switch (FunctionName) { case 201: DeviceFunctionName = "Infrared Imaging"; break; }
                switch (FunctionName) { case 205: DeviceFunctionName = "Electronic Chart Display & Information System (ECDIS)"; break; }
                switch (FunctionName) { case 210: DeviceFunctionName = "Electronic Chart System (ECS)"; break; }
                switch (FunctionName) { case 220: DeviceFunctionName = "Direction Finder"; break; }
                switch (FunctionName) { case 230: DeviceFunctionName = "Voyage Status"; break; }
            }


            if (ClassName == 70)
            {
                DeviceClassName = "Communications systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "Emergency Position Indicating Beacon (EPIRB)"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Automatic Identification System"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Digital Selective Calling (DSC)"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Data Receiver"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "Satellite"; break; }
                switch (FunctionName) { case 180: DeviceFunctionName = "Radio-Telephone (MF/HF)"; break; }
                switch (FunctionName) { case 190: DeviceFunctionName = "Radio-Telephone (VHF)"; break; }
            }

            if (ClassName == 75)
            {
                DeviceClassName = "Sensor Communication Interface";
                switch (FunctionName) { case 130: DeviceFunctionName = "Temperature"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Pressure"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Fluid Level"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Flow"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "Humidity"; break; }
            }

            if (ClassName == 80)
            {
                DeviceClassName = "Instrumentation/general systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "Time/Date systems"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Voyage Data Recorder"; break; }
                switch (FunctionName) { case 150: DeviceFunctionName = "Integrated Instrumentation"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "General Purpose Displays"; break; }
                switch (FunctionName) { case 170: DeviceFunctionName = "General Sensor Box"; break; }
                switch (FunctionName) { case 180: DeviceFunctionName = "Weather Instruments"; break; }
                switch (FunctionName) { case 190: DeviceFunctionName = "Transducer/general"; break; }
                switch (FunctionName) { case 200: DeviceFunctionName = "NMEA 0183 Converter"; break; }
            }

            if (ClassName == 85)
            {
                DeviceClassName = "External Environment";
                switch (FunctionName) { case 130: DeviceFunctionName = "Atmospheric"; break; }
                switch (FunctionName) { case 160: DeviceFunctionName = "Aquatic"; break; }
            }

            if (ClassName == 90)
            {
                DeviceClassName = "Environmental (HVAC) systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "HVAC"; break; }
            }

            if (ClassName == 100)
            {
                DeviceClassName = "Deck, cargo, and fishing equipment systems";
                switch (FunctionName) { case 130: DeviceFunctionName = "Scale (Catch)"; break; }
            }

            if (ClassName == 120)
            {
                DeviceClassName = "Display";
                switch (FunctionName) { case 130: DeviceFunctionName = "Display"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Alarm Enunciator"; break; }
            }

            if (ClassName == 125)
            {
                DeviceClassName = "Entertainment";
                switch (FunctionName) { case 130: DeviceFunctionName = "Multimedia Player"; break; }
                switch (FunctionName) { case 140: DeviceFunctionName = "Multimedia Controller"; break; }
            }

            // Unknown codes leave both parts empty, giving " - , ". The leading " - " lets the
            // result follow the manufacturer name directly in UpdatePgnList.
            Name = " - " + DeviceClassName + ", " + DeviceFunctionName;

            return (Name);
        }
    }
}
