/*
 * Replies of the gateway (command 0xA0: reply id, model id u16, serial u32, error i32, payload).
 * Each getter copies the last reply of its type into the struct: the tag, then the payload's
 * little-endian bytes into the fields in declaration order.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace LanneRio.API
{
	public static class Decode
	{
		public delegate void Callback(IntPtr UserData, DecodeData_t DecodedData, DecodeReason_t DecodeReason);

		public static ARLErrorCodes_t SetCallback(int handle, Callback callback, IntPtr userData)
		{
			Gateway gateway = Gateway.Get(handle);
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			gateway.DecodeUserData = userData;
			gateway.DecodeCallback = callback;
			return ARLErrorCodes_t.ES_NoError;
		}

		public static ARLErrorCodes_t GetStartupStatus(int handle, ref sDecodeStartupStatus data) { return Get(handle, DecodeData_t.ddStartupStatus, ref data); }
		public static ARLErrorCodes_t GetTotalTime(int handle, ref sDecodeTotalTime data) { return Get(handle, DecodeData_t.ddTotalTime, ref data); }
		public static ARLErrorCodes_t GetCanConfig(int handle, ref sDecodeCanConfig data) { return Get(handle, DecodeData_t.ddCANConfig, ref data); }
		public static ARLErrorCodes_t GetHardwareInfo(int handle, ref sDecodeHardwareInfo data) { return Get(handle, DecodeData_t.ddHardwareInfo, ref data); }
		public static ARLErrorCodes_t GetPortBaudCodes(int handle, ref sDecodePortBaudCodes data) { return Get(handle, DecodeData_t.ddPortBaudCfg, ref data); }
		public static ARLErrorCodes_t GetPortPCodes(int handle, ref sDecodeArray_u8 data) { return Get(handle, DecodeData_t.ddPortPCodeCfg, ref data); }
		public static ARLErrorCodes_t GetProductInfoN2K(int handle, ref sDecodeProductInfoN2K data) { return Get(handle, DecodeData_t.ddProductInfoN2K, ref data); }
		public static ARLErrorCodes_t GetCanInfoField1(int handle, ref sDecodeCanInfoField data) { return Get(handle, DecodeData_t.ddCANInfoField1, ref data); }
		public static ARLErrorCodes_t GetCanInfoField2(int handle, ref sDecodeCanInfoField data) { return Get(handle, DecodeData_t.ddCANInfoField2, ref data); }
		public static ARLErrorCodes_t GetCanInfoField3(int handle, ref sDecodeCanInfoField data) { return Get(handle, DecodeData_t.ddCANInfoField3, ref data); }
		public static ARLErrorCodes_t GetRxPGN(int handle, ref sDecodeRxPGN data) { return Get(handle, DecodeData_t.ddEnableRxPGN, ref data); }
		public static ARLErrorCodes_t GetTxPGN(int handle, ref sDecodeTxPGN data) { return Get(handle, DecodeData_t.ddEnableTxPGN, ref data); }
		public static ARLErrorCodes_t GetRxPGNList(int handle, ref sDecodeRxPGNList data) { return Get(handle, DecodeData_t.ddRxPGNEnableList, ref data); }
		public static ARLErrorCodes_t GetTxPGNList(int handle, ref sDecodeTxPGNList data) { return Get(handle, DecodeData_t.ddTxPGNEnableList, ref data); }
		public static ARLErrorCodes_t GetHardwareBaudCodes(int handle, ref sDecodePortBaudCodes data) { return Get(handle, DecodeData_t.ddHardwareBaud, ref data); }
		public static ARLErrorCodes_t GetOperatingMode(int handle, ref sDecodeOperatingMode data) { return Get(handle, DecodeData_t.ddOperatingMode, ref data); }

		private static ARLErrorCodes_t Get<T>(int handle, DecodeData_t type, ref T data)
		{
			Gateway gateway = Gateway.Get(handle);
			byte[] reply;
			if (gateway == null) return ARLErrorCodes_t.ES11_COMMS_UNINITIALISED;
			lock (gateway.Replies)
				if (!gateway.Replies.TryGetValue(type, out reply) || reply.Length < 11) return ARLErrorCodes_t.ES0_COMMS_QUEUE_EMPTY;
			sDecodeTag tag = new sDecodeTag();
			tag.DataType = type;
			tag.SrcStream = stream_t.CmdStreamBST;
			tag.ModelID = BitConverter.ToUInt16(reply, 1);
			tag.Serial = BitConverter.ToUInt32(reply, 3);
			tag.Error = BitConverter.ToInt32(reply, 7);
			tag.PCTickCount = (uint)Environment.TickCount;
			int position = 11;
			data = (T)Fill(typeof(T), tag, reply, ref position);
			return ARLErrorCodes_t.ES_NoError;
		}

		// Fills a struct's fields from the reply, past its end with zeros.
		private static object Fill(Type type, sDecodeTag tag, byte[] reply, ref int position)
		{
			object target = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				field.SetValue(target, field.FieldType == typeof(sDecodeTag) ? tag : Value(field, field.FieldType, tag, reply, ref position));
			return target;
		}

		private static object Value(FieldInfo field, Type type, sDecodeTag tag, byte[] reply, ref int position)
		{
			MarshalAsAttribute marshal = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
			if (type == typeof(string))
			{
				string text = Encoding.ASCII.GetString(reply, Math.Min(position, reply.Length), Math.Max(0, Math.Min(marshal.SizeConst, reply.Length - position)));
				position += marshal.SizeConst;
				return text.Split('\0')[0];
			}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), marshal.SizeConst);
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Value(field, type.GetElementType(), tag, reply, ref position), i);
				return array;
			}
			if (type.IsEnum)
				return Enum.ToObject(type, Value(field, Enum.GetUnderlyingType(type), tag, reply, ref position));
			if (!type.IsPrimitive)
				return Fill(type, tag, reply, ref position);
			int size = Marshal.SizeOf(type);
			byte[] bytes = new byte[8];
			for (int i = 0; i < size; i++)
				if (position + i < reply.Length) bytes[i] = reply[position + i];
			position += size;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte: return bytes[0];
				case TypeCode.SByte: return (sbyte)bytes[0];
				case TypeCode.Int16: return BitConverter.ToInt16(bytes, 0);
				case TypeCode.UInt16: return BitConverter.ToUInt16(bytes, 0);
				case TypeCode.Int32: return BitConverter.ToInt32(bytes, 0);
				case TypeCode.UInt32: return BitConverter.ToUInt32(bytes, 0);
				case TypeCode.Single: return BitConverter.ToSingle(bytes, 0);
				default: return BitConverter.ToUInt64(bytes, 0);
			}
		}
	}
}
