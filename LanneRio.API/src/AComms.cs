/*
 * Handles and serial ports of the gateway API. Port numbers are the 1-based index into the
 * sorted names that SerialPort.GetPortNames gives.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace LanneRio.API
{
	public static class AComms
	{
		public enum ePortEnumStatus
		{
			Ok,
			PortInUse,
			PortUnavailable
		}

		public struct sPortEnum
		{
			public uint Size;
			public uint[] Ports;
			public ePortEnumStatus[] PortStatus;
		}

		private static int LastHandle;
		private static IntPtr[] PortNames = new IntPtr[0];

		private static string[] SortedPortNames()
		{
			string[] names = SerialPort.GetPortNames();
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}

		public static ARLErrorCodes_t Create(ref int handle)
		{
			lock (Gateway.Handles)
			{
				handle = ++LastHandle;
				Gateway.Handles[handle] = new Gateway();
			}
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t Open(int handle, uint port, int baud)
		{
			Gateway gateway = Gateway.Get(handle);
			string[] names = SortedPortNames();
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			if (port < 1 || port > names.Length) return ARLErrorCodes_t.ES0_UNSPECIFIED_COMMS;
			try { gateway.Open(names[port - 1], baud); }
			catch (Exception) { return ARLErrorCodes_t.ES0_UNSPECIFIED_COMMS; }
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t Close(int handle)
		{
			Gateway gateway = Gateway.Get(handle);
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			gateway.Close();
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t EnumerateSerialPorts(ref sPortEnum ports)
		{
			string[] names = SortedPortNames();
			foreach (IntPtr name in PortNames) Marshal.FreeHGlobal(name);
			PortNames = new IntPtr[names.Length];
			ports.Size = (uint)names.Length;
			ports.Ports = new uint[names.Length];
			ports.PortStatus = new ePortEnumStatus[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				PortNames[i] = Marshal.StringToHGlobalAnsi(names[i]);
				ports.Ports[i] = (uint)i + 1;
				try
				{
					using (SerialPort port = new SerialPort(names[i])) port.Open();
					ports.PortStatus[i] = ePortEnumStatus.Ok;
				}
				catch (UnauthorizedAccessException) { ports.PortStatus[i] = ePortEnumStatus.PortInUse; }
				catch (Exception) { ports.PortStatus[i] = ePortEnumStatus.PortUnavailable; }
			}
			return ARLErrorCodes_t.ES_NoError;
		}

		public static IntPtr EnumerateSerialPortsGetName(uint port)
		{
			return port >= 1 && port <= PortNames.Length ? PortNames[port - 1] : IntPtr.Zero;
		}
	}
}
