/*
 * Converts text to and from the compressed bytes used for stored text, using SharpZipLib's deflate
 * streams. CompressData encodes the string as UTF-8 and deflates it into memory. DecompressData
 * inflates the bytes in 4096-byte chunks and decodes them as UTF-8, carrying partial characters
 * across chunk boundaries.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace LORVIRA.Wiser.DataAccess.Util
{
	/// <summary>
	/// Summary description for ZipUtility.
	/// </summary>
	public class ZipUtility
	{
		public ZipUtility()
		{
		}

		/// <summary>
		/// Compresses the data into a byte array
		/// </summary>
		/// <param name="data"></param>
		/// <returns>byte array compression of data</returns>
		public static byte[] CompressData(string data)
		{
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(data);
				MemoryStream memStream = new MemoryStream();
				Stream zipStream = new DeflaterOutputStream(memStream);
				zipStream.Write(bytes,0,bytes.Length);
				// Closing the stream flushes the deflater's final block into memStream; ToArray
				// still works on a closed MemoryStream.
				zipStream.Close();
				
				return memStream.ToArray();
			}
			catch(Exception e)
			{
				throw new DataAccessException("Error compressing the data!",e);
			}
		}

		/// <summary>
		/// Decompresses the data
		/// </summary>
		/// <param name="data"></param>
		/// <returns>decompressed data</returns>
		public static string DecompressData(byte[] data)
		{
			string s = "";
			int count = 0;
			byte[] decompressedBytes = new byte[ 4096 ];
			Decoder decoder = Encoding.UTF8.GetDecoder();
			// These streams are created before the try, so a null array throws
			// ArgumentNullException without being wrapped.
			Stream memStream = new MemoryStream( data );
			Stream zipStream = new InflaterInputStream( memStream );
            
			try
			{
				while( true )
				{
					// Read returns 0 once the compressed data is exhausted, which ends the loop.
					int size = zipStream.Read( decompressedBytes, 0, decompressedBytes.Length);
					if ( size <= 0 )
						break;
					count += size;
					char[] chars = new char[ decoder.GetCharCount( decompressedBytes, 0, size ) ];
					int charCount = decoder.GetChars( decompressedBytes, 0, size, chars, 0 );
					s += new string( chars, 0, charCount );
				}
				zipStream.Close();
				return s;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error decompressing the data!", e);
			}
		}
	}

}
