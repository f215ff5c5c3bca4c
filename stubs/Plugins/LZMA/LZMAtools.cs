// Stand-in for the LZMA plug-in's LZMAtools: compresses and decompresses byte arrays in the .lzma
// format (5 property bytes, the uncompressed size as 8 little-endian bytes, then the LZMA stream;
// a size of -1 means "until the end marker"), handed to the SharpCompress package.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

public class LZMAtools
{
	public static byte[] CompressByteArrayToLZMAByteArray(byte[] data)
	{
		MemoryStream body = new MemoryStream();
		byte[] properties;
		using (LzmaStream lzma = LzmaStream.Create(new LzmaEncoderProperties(), false, body))
		{
			lzma.Write(data, 0, data.Length);
			properties = lzma.Properties;
		}
		MemoryStream result = new MemoryStream();
		result.Write(properties, 0, properties.Length);
		result.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
		byte[] compressed = body.ToArray();
		result.Write(compressed, 0, compressed.Length);
		return result.ToArray();
	}

	public static byte[] DecompressLZMAByteArrayToByteArray(byte[] data)
	{
		byte[] properties = new byte[5];
		Array.Copy(data, properties, 5);
		long size = BitConverter.ToInt64(data, 5);
		if (size == 0) return new byte[0];
		MemoryStream result = new MemoryStream();
		using (LzmaStream lzma = LzmaStream.Create(properties, new MemoryStream(data, 13, data.Length - 13), data.Length - 13, size, false))
			lzma.CopyTo(result);
		return result.ToArray();
	}
}
