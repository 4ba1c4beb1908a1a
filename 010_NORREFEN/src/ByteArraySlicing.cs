/*
 * Copies a run of bytes out of an array into a new array.
 */
using System;

static class ByteArraySlicing
{
	public static Byte[] Slice(this Byte[] data, Int32 index, Int32 length)
	{
		Byte[] result = new Byte[length];

		// Throws if index plus length runs past the end of data.
		Buffer.BlockCopy(data, index, result, 0, length);

		return result;
	}
}
