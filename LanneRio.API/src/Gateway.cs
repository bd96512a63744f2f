/*
 * One open connection to the gateway: the serial port, the reader thread that takes the frames
 * apart, the queue of received NMEA 2000 messages and the last reply of each decoded type.
 * Frame: DLE STX, command, length, data, checksum, DLE ETX; a DLE inside is sent twice and
 * command + length + data + checksum sum to 0 mod 256.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace LanneRio.API
{
	internal class Gateway
	{
		internal const byte DLE = 0x10, STX = 0x02, ETX = 0x03;
		internal const byte N2kReceived = 0x93, N2kSend = 0x94, Reply = 0xA0;

		internal static readonly Dictionary<int, Gateway> Handles = new Dictionary<int, Gateway>();

		internal readonly Queue<NMEA2K.N2KMsg_s> Received = new Queue<NMEA2K.N2KMsg_s>();
		internal readonly Dictionary<DecodeData_t, byte[]> Replies = new Dictionary<DecodeData_t, byte[]>();
		internal Callback RxCallback;
		internal IntPtr RxUserData;
		internal Decode.Callback DecodeCallback;
		internal IntPtr DecodeUserData;

		private SerialPort Port;
		private Thread Reader;
		private readonly List<byte> Frame = new List<byte>();
		private bool InFrame, AfterDle;

		internal static Gateway Get(int handle)
		{
			Gateway gateway;
			lock (Handles) return Handles.TryGetValue(handle, out gateway) ? gateway : null;
		}

		internal void Open(string name, int baud)
		{
			SerialPort port = new SerialPort(name, baud);
			port.ReadTimeout = 100;
			port.Open();
			Port = port;
			Reader = new Thread(() => Read(port)) { IsBackground = true };
			Reader.Start();
		}

		internal void Close()
		{
			SerialPort port = Port;
			Port = null;
			if (port == null) return;
			Reader.Join();
			port.Close();
		}

		private void Read(SerialPort port)
		{
			byte[] buffer = new byte[512];
			while (Port == port)
			{
				int count;
				try { count = port.Read(buffer, 0, buffer.Length); }
				catch (TimeoutException) { continue; }
				catch (IOException) { return; }
				for (int i = 0; i < count; i++) Feed(buffer[i]);
			}
		}

		internal void Write(byte command, byte[] data)
		{
			byte[] frame = Encode(command, data);
			lock (Frame) Port.Write(frame, 0, frame.Length);
		}

		internal static byte[] Encode(byte command, byte[] data)
		{
			List<byte> body = new List<byte> { command, (byte)data.Length };
			body.AddRange(data);
			int sum = 0;
			foreach (byte b in body) sum += b;
			body.Add((byte)(256 - sum & 0xFF));
			List<byte> frame = new List<byte> { DLE, STX };
			foreach (byte b in body)
			{
				if (b == DLE) frame.Add(DLE);
				frame.Add(b);
			}
			frame.Add(DLE);
			frame.Add(ETX);
			return frame.ToArray();
		}

		private void Feed(byte b)
		{
			if (AfterDle)
			{
				AfterDle = false;
				if (b == STX) { Frame.Clear(); InFrame = true; }
				else if (b == ETX && InFrame) { InFrame = false; Handle(Frame.ToArray()); }
				else if (b == DLE && InFrame) Frame.Add(DLE);
			}
			else if (b == DLE) AfterDle = true;
			else if (InFrame) Frame.Add(b);
		}

		private void Handle(byte[] frame)
		{
			if (frame.Length < 3 || frame[1] != frame.Length - 3) return;
			int sum = 0;
			foreach (byte b in frame) sum += b;
			byte[] data = new byte[frame[1]];
			Array.Copy(frame, 2, data, 0, data.Length);
			if (frame[0] == N2kReceived && sum % 256 == 0 && data.Length >= 11)
			{
				NMEA2K.N2KMsg_s msg = new NMEA2K.N2KMsg_s();
				msg.Priority = data[0];
				msg.PGN = (uint)(data[1] | data[2] << 8 | data[3] << 16);
				msg.Dest = data[4];
				msg.Src = data[5];
				msg.Timestamp = BitConverter.ToUInt32(data, 6);
				msg.Size = Math.Min(data[10], (uint)(data.Length - 11));
				msg.Data = new byte[223];
				Array.Copy(data, 11, msg.Data, 0, msg.Size);
				lock (Received) Received.Enqueue(msg);
				Callback callback = RxCallback;
				if (callback != null) callback(RxUserData);
			}
			else if (frame[0] == Reply && data.Length > 0)
			{
				DecodeData_t type = (DecodeData_t)(0xA000 | data[0]);
				if (sum % 256 == 0) lock (Replies) Replies[type] = data;
				Decode.Callback callback = DecodeCallback;
				if (callback != null) callback(DecodeUserData, type, sum % 256 == 0 ? DecodeReason_t.drDecodeDataArrived : DecodeReason_t.drDecodeDataInvalid);
			}
		}
	}
}
