using System;

namespace NORREFEN.Common {
	public static class BitOperations {
		/// <summary>
		/// Retrieves a <see cref="Boolean"/> value representing a flag value at specified bit position.
		/// </summary>
		/// <param name="bitIndex">The zero indexed <see cref="Byte">byte's</see> bit index.</param>
		/// <param name="originalValue">The original <see cref="Byte"/> value to retrieve bit value from.</param>
		/// <returns>A <see cref="Boolean"/> value representing a flag value at the specified bit index of 
		/// the original value from argument <paramref name="originalValue"/>.
		/// </returns>
		public static bool GetBitValue(byte bitIndex, byte originalValue) {
			// Indices above 7 read as false instead of throwing.
			if (bitIndex > 7)
				return false;

			byte singleBitValue = (byte)Math.Pow(2, bitIndex);
			bool ret = (originalValue & singleBitValue) == singleBitValue;
			return ret;
		}

		/// <summary>
		/// Sets a single <see cref="Byte"/> bit value where the byte bit index is an value between 0(zero) and 7 inclusively.
		/// </summary>
		/// <param name="bitIndex">The zero indexed bit index of the byte.</param>
		/// <param name="originalValue">The original value to act upon for bit setting.</param>
		/// <param name="newValue">The <see cref="Byte"/>'s new bit value.</param>
		/// <returns>The modified <see cref="Byte"/> value where the <see cref="Byte"/> bit value was set.</returns>
		public static byte SetBitValue(byte bitIndex, byte originalValue, bool newValue) {
			// Indices above 7 leave the byte unchanged.
			if (bitIndex > 7)
				return originalValue;
			byte ret;
			byte singleBitValue = (byte)(1 << bitIndex);

			if (newValue)
				ret = (byte)(originalValue | singleBitValue);
			else
				ret = (byte)(originalValue & (~singleBitValue & 0xFF));

			return ret;
		}

		/// <summary>
		/// Shifts the original <see cref="Byte"/> value by the specified bit offset and returns the number of bits specified
		/// from the specified amount of bit count to extract.
		/// </summary>
		/// <param name="bitOffset">The bit offset to shift the original value by.</param>
		/// <param name="bitCountToExtract">The bit count to extract from the shifted value.</param>
		/// <param name="originalValue">The original <see cref="Byte"/> numeral value to act upon.</param>
		/// <returns>The extracted <see cref="Byte"/> from the shifted amount of bytes from the originalValue.
		/// </returns>
		public static byte ShiftAndExtract(int bitOffset, int bitCountToExtract, byte originalValue) {
			if (bitOffset < 0)
				throw new ArgumentOutOfRangeException(nameof(bitOffset));

			// Offset 2 with count 3 on 0b10110100 shifts to 0b00101101, and masking with 7 gives
			// 5. A count of zero or less throws.
			byte result = bitCountToExtract > 0
				? (byte)((originalValue >> bitOffset) & ((byte)(Math.Pow(2, bitCountToExtract) - 1)))
				: throw new ArgumentOutOfRangeException(nameof(bitCountToExtract));

			return result;
		}

		/// <summary>
		/// Shifts the injection <see cref="Byte"/> value by the specified bit offset and applies its value to the original <see cref="Byte"/> value.
		/// </summary>
		/// <param name="bitOffset">The <see cref="Byte"/> value to shift the injection value by.</param>
		/// <param name="bitCountToInject">The bit count of the injection value to apply.</param>
		/// <param name="originalValue">The original <see cref="Byte"/> numeral value to act upon.</param>
		/// <param name="newValue">The injectable <see cref="Byte"/> value to shift and apply to the original <see cref="Byte"/> value.</param>
		public static byte ShiftAndInject(byte bitOffset, int bitCountToInject, byte originalValue, byte newValue) {
			if (bitOffset < 0)
				throw new ArgumentOutOfRangeException(nameof(bitOffset));

			// The masked value is ORed in, so bits already set at the target positions stay set.
			// Value 5 with count 3 at offset 2 ORs in 0b00010100.
			return bitCountToInject > 0
				? (byte)(originalValue | (byte)(((byte)(newValue & (byte)(Math.Pow(2, bitCountToInject) - 1))) << bitOffset))
				: throw new ArgumentOutOfRangeException(nameof(bitCountToInject));
		}
	}
}
