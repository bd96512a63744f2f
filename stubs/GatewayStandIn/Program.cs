/*
 * Stand-in for the serial NMEA 2000 gateway and the bus behind it, with one trim-tab node.
 * It speaks the gateway's framing on stdin/stdout (reach it as a serial port through socat's
 * pty): startup status once the host first talks to it (when a gateway on USB comes up), address claims on an ISO request, EEPROM reads by group
 * function, trim-tab positions a few times a second, and a pause of that data on calibrate or
 * reset, reset also restoring the default EEPROM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

static class GatewayStandIn
{
	const byte DLE = 0x10, STX = 0x02, ETX = 0x03;
	const byte Gateway = 0, Node = 35;
	static readonly byte[] DefaultEeprom = { 0, 7, 0, 50, 50 };
	static byte[] Eeprom = (byte[])DefaultEeprom.Clone();
	static DateTime PausedUntil = DateTime.MinValue;
	static bool Started;
	static readonly Stream Output = Console.OpenStandardOutput();

	static void Main()
	{
		new Thread(Trim) { IsBackground = true }.Start();
		Stream input = Console.OpenStandardInput();
		List<byte> frame = new List<byte>();
		bool inFrame = false, afterDle = false;
		int b;
		while ((b = input.ReadByte()) >= 0)
		{
			if (afterDle)
			{
				afterDle = false;
				if (b == STX) { frame.Clear(); inFrame = true; }
				else if (b == ETX && inFrame) { inFrame = false; Handle(frame.ToArray()); }
				else if (b == DLE && inFrame) frame.Add(DLE);
			}
			else if (b == DLE) afterDle = true;
			else if (inFrame) frame.Add((byte)b);
		}
	}

	static void Handle(byte[] frame)
	{
		int sum = 0;
		foreach (byte b in frame) sum += b;
		if (frame.Length < 9 || sum % 256 != 0 || frame[0] != 0x94) return;
		if (!Started) Send(0xA0, new byte[] { 0xF0, 0x34, 0x12, 0x78, 0x56, 0x34, 0x12, 0, 0, 0, 0, 210, 0, 0, 0, 0, 0 });
		Started = true;
		uint pgn = (uint)(frame[3] | frame[4] << 8 | frame[5] << 16);
		byte dest = frame[6];
		byte[] data = new byte[frame[7]];
		Array.Copy(frame, 8, data, 0, Math.Min(data.Length, frame.Length - 9));
		if (pgn == 59904 && data.Length >= 3 && data[0] == 0x00 && data[1] == 0xEE && data[2] == 0x00)
		{
			SendN2k(60928, Gateway, Name(273, 25, 130, 1001));
			SendN2k(60928, Node, Name(502, 40, 170, 2002));
		}
		else if (pgn == 126208 && dest == Node && data.Length >= 8 && data[0] == 3)
		{
			byte address = data[7];
			SendN2k(126208, Node, new byte[] { 3, 2, 242, 1, 0, address, 2, address < Eeprom.Length ? Eeprom[address] : (byte)0xFF });
		}
		else if (pgn == 65289 && data.Length >= 4 && data[3] == Node)
		{
			PausedUntil = DateTime.Now.AddSeconds(3);
			if (data[2] == 1) Eeprom = (byte[])DefaultEeprom.Clone();
			else Eeprom[2] = 1;
		}
	}

	// NAME: identity 21 bits and manufacturer code 11 bits, function, class shifted by one
	static byte[] Name(int manufacturer, int deviceClass, int function, int identity)
	{
		uint low = (uint)(manufacturer << 21 | identity);
		return new byte[] { (byte)low, (byte)(low >> 8), (byte)(low >> 16), (byte)(low >> 24), 0, (byte)function, (byte)(deviceClass << 1), 0xC0 };
	}

	static void Trim()
	{
		for (int tick = 0; ; tick++)
		{
			Thread.Sleep(250);
			if (DateTime.Now < PausedUntil) continue;
			byte left = (byte)(tick % 101), right = (byte)(100 - tick % 101);
			SendN2k(130576, Node, new byte[] { left, right, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
		}
	}

	static void SendN2k(uint pgn, byte src, byte[] data)
	{
		uint time = (uint)Environment.TickCount;
		List<byte> body = new List<byte> { 6, (byte)pgn, (byte)(pgn >> 8), (byte)(pgn >> 16), 255, src, (byte)time, (byte)(time >> 8), (byte)(time >> 16), (byte)(time >> 24), (byte)data.Length };
		body.AddRange(data);
		Send(0x93, body.ToArray());
	}

	static void Send(byte command, byte[] data)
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
		lock (Output)
		{
			Output.Write(frame.ToArray(), 0, frame.Count);
			Output.Flush();
		}
	}
}
