using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

/// <summary>
/// Static class for handling compression and decompression of Strings.
/// </summary>
public class BinaryDataConverter {
    /// <summary>
    /// Compresses the given string using ZLIB.
    /// </summary>
    /// <param name="s">The String to compress</param>
    /// <returns>A compressed byte array of the input string.</returns>
    public static byte[] Compress(string s) {
        try {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            MemoryStream memoryStream = new MemoryStream();
            // The deflater writes zlib framing. Close flushes the last block and also closes
            // memoryStream, and ToArray still works on a closed MemoryStream.
            Stream deflater = new DeflaterOutputStream(memoryStream);

            deflater.Write(bytes, 0, bytes.Length);
            deflater.Close();

            return memoryStream.ToArray();
        } catch (Exception e) {
            // Every failure is wrapped, including a null input rejected by GetBytes.
            throw new ChartException("Error compressing the data!", e);
        }
    }

    /// <summary>
    /// Decompresses a String from its compressed form as a byte array.
    /// </summary>
    /// <param name="b">The byte array to decompress.</param>
    /// <returns>The decompressed string.</returns>
    public static string Decompress(byte[] b) {
        StringBuilder stringBuilder = new StringBuilder();
        int length = 0;
        byte[] buffer = new Byte[4096];
        Decoder decoder = Encoding.UTF8.GetDecoder();

        // This is built outside the try, so a null array surfaces as the raw exception rather than
        // ChartException.
        Stream inflater = new InflaterInputStream(new MemoryStream(b));

        try {
            while (true) {
                int len = inflater.Read(buffer, 0, buffer.Length);
                if (len <= 0)
                    break;
                length += len;
                char[] chars = new char[decoder.GetCharCount(buffer, 0, len)];
                decoder.GetChars(buffer, 0, len, chars, 0);
                stringBuilder.Append(chars);
            }

            inflater.Close();
            return stringBuilder.ToString();
        } catch (Exception e) {
            throw new ChartException("Error decompressing the data!", e);
        }
    }
}
