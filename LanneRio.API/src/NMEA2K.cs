/*
 * NMEA 2000 messages through the gateway: the received ones wait in a queue until Read takes
 * them, Write sends one.
 */
using System;

namespace LanneRio.API
{
	public static class NMEA2K
	{
		public struct N2KMsg_s
		{
			public uint PGN;
			public uint Timestamp;
			public byte Src;
			public byte Dest;
			public uint Size;
			public byte Priority;
			public byte[] Data;
		}

		public static ARLErrorCodes_t Read(int handle, ref N2KMsg_s msg)
		{
			Gateway gateway = Gateway.Get(handle);
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			lock (gateway.Received)
			{
				if (gateway.Received.Count == 0) return ARLErrorCodes_t.ES0_COMMS_QUEUE_EMPTY;
				msg = gateway.Received.Dequeue();
			}
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t Write(int handle, ref N2KMsg_s msg)
		{
			Gateway gateway = Gateway.Get(handle);
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			byte[] data = new byte[6 + msg.Size];
			data[0] = msg.Priority;
			data[1] = (byte)msg.PGN;
			data[2] = (byte)(msg.PGN >> 8);
			data[3] = (byte)(msg.PGN >> 16);
			data[4] = msg.Dest;
			data[5] = (byte)msg.Size;
			Array.Copy(msg.Data, 0, data, 6, msg.Size);
			try { gateway.Write(Gateway.N2kSend, data); }
			catch (Exception) { return ARLErrorCodes_t.ES0_UNSPECIFIED_COMMS; }
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t SetRxCallback(int handle, Callback callback, IntPtr userData)
		{
			Gateway gateway = Gateway.Get(handle);
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			gateway.RxUserData = userData;
			gateway.RxCallback = callback;
			return ARLErrorCodes_t.ES_NoError;
		}
	}
}
