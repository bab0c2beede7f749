/*
 * 32-bit ARGB color value with a byte accessor for each channel and equality by the packed value.
 */
using System;
using UIT.Converters;

namespace UIT.Style
{
	[System.ComponentModel.TypeConverter(typeof(ColorConverter))]
	public struct Color : IEquatable<Color>
	{
		private uint value;

		public Color(uint argb)
		{
			value = argb;
		}

		/// <summary>
		/// True only when the value matches Colors.Empty; Transparent has nonzero color bits, so it
		/// does not count as empty.
		/// </summary>
		public bool IsEmpty { get 
		{
			return Value == Colors.Empty.Value;
		} }

		/// <summary>
		/// Alpha is the top byte; each getter shifts its byte to the top, then down to the low
		/// eight bits, so Green of 0xff12ab34 is 0xab.
		/// </summary>
		public byte Alpha { get { return (byte)(value >> 24); } set { SetByte(24, value); } }

		public byte Red { get { return (byte)((value << 8) >> 24); } set { SetByte(16, value); } }

		public byte Green { get { return (byte)((value << 16) >> 24); } set { SetByte(8, value); } }

		public byte Blue { get { return (byte)((value << 24) >> 24); } set { SetByte(0, value); } }

		/// <summary>
		/// Replaces the byte that starts at the given bit.
		/// </summary>
		private void SetByte(int shift, byte component)
		{
			// Clears the eight bits at shift, then ORs in the new byte, so setting Red to 0x12 on
			// 0xff000000 gives 0xff120000; as this is a struct, only the copy being set changes.
			this.value = (this.value & ~(0xffu << shift)) | ((uint)component << shift);
		}

		public uint Value { get { return value; } }

		public bool Equals(Color other)
		{
			return value == other.value;
		}
	}
}
