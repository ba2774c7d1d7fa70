/*
 * Reads the binary format that Writer produces, using a BinaryReader over either a stream the
 * caller passes in or a file this class opens itself. Values that can be null start with a marker:
 * an sbyte for strings and objects, an int for arrays and byte blocks. A marker of -1 means null,
 * and any other negative value or one above MaxFieldSize throws SerializationException. Objects
 * fill themselves by calling back into these readers from Deserialize, so they must read their
 * fields in exactly the order Writer wrote them. ReadFromBytes reads a whole buffer and detects
 * gzip by its header.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.GZip;

namespace DataModel
{
	public class Reader
	{
		public Reader(Stream input)
		{
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}
			
			stream = new BinaryReader(input);
			// The caller owns a stream passed in here, so Close leaves it open.
			internalStream = false;
		}
		
		public Reader(string path)
		{
			// FileShare.None stops other opens of the file until Close is called.
			stream = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None));
			internalStream = true;
		}
		
		public void Close()
		{
			if (internalStream)
			{
				stream.Close();
			}
		}
		
		public int ReadInt()
		{
			return stream.ReadInt32();
		}
		
		public bool ReadBool()
		{
			return stream.ReadBoolean();
		}
		
		public long ReadLong()
		{
			return stream.ReadInt64();
		}
		
		public double ReadDouble()
		{
			return stream.ReadDouble();
		}
		
		public string ReadString()
		{
			// Writer emits -1 for null, 0 for empty, or 1 followed by a BinaryWriter
			// length-prefixed string. An sbyte can never exceed MaxFieldSize, so only negative
			// values other than -1 fail here.
			int type = stream.ReadSByte();
			if (type == -1)
			{
				return null;
			}
			else if (type < 0 || type > MaxFieldSize)
			{
				throw new SerializationException();
			}
			else if (type == 0)
			{
				return string.Empty;
			}
			return stream.ReadString();
		}
		
		public byte[] ReadBytes()
		{
			int length = stream.ReadInt32();
			if (length == -1)
			{
				return null;
			}
			else if (length < 0 || length > MaxFieldSize)
			{
				throw new SerializationException();
			}
			return stream.ReadBytes(length);
		}
		
		public string[] ReadStrings()
		{
			int length = stream.ReadInt32();
			if (length == -1)
			{
				return null;
			}
			else if (length < 0 || length > MaxFieldSize)
			{
				throw new SerializationException();
			}
			
			string[] strs = new string[length];
			for (int i = 0; i < length; ++i)
			{
				strs[i] = ReadString();
			}
			return strs;
		}
		
		public ISerializable Read(ISerializable instance)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}
			
			int type = stream.ReadSByte();
			if (type == -1)
			{
				return null;
			}
			else if (type < 0 || type > MaxFieldSize)
			{
				throw new SerializationException();
			}
			instance.Deserialize(this);
			return instance;
		}
		
		public  ISerializable[] ReadArray(ISerializable elementInstance)
		{
			int length = stream.ReadInt32 ();
			
			if (length == -1)
			{
				return null;
			}
			else if (length < 0 || length > MaxFieldSize)
			{
				throw new SerializationException();
			}
			
			// The array is built from the prototype's runtime type so callers can cast the result,
			// for example to Opt_Straight[]. Each slot gets a fresh New() instance, and an element
			// whose marker is -1 ends up null.
			ISerializable[] items = (ISerializable[])Array.CreateInstance(elementInstance.GetType(), length);
			for (int i = 0; i < length; i++) {
				items[i] = elementInstance.New();
				items[i] = Read(items[i]);
			}
			return items;
		}
		
		public System.Collections.ArrayList ReadArrayList (ISerializable elementInstance)
		{
			int length = stream.ReadInt32 ();
			
			if (length == -1)
			{
				// Unlike ReadArray, a -1 count gives an empty list, so a null list written by
				// Writer reads back as empty.
				return new System.Collections.ArrayList();
			}
			else if (length < 0 || length > MaxFieldSize)
			{
				throw new SerializationException();
			}
			
			System.Collections.ArrayList items = new System.Collections.ArrayList (length);
			for(int i=0; i<length; i++) 
			{
				ISerializable o = elementInstance.New();
				items.Add (Read(o));
			}
			return items;
		}

		public static ISerializable ReadFromBytes(ISerializable o, byte[] bytes)
		{
			if (bytes == null)
			{
				return null;
			}
			
			MemoryStream ms = new MemoryStream(bytes);
			Reader r;
			// 0x1f 0x8b is the gzip header. A buffer shorter than two bytes reads -1 and is
			// treated as plain.
			bool isGzip = ms.ReadByte() == 0x1f && ms.ReadByte() == 0x8b;
			ms.Position = 0;
			GZipInputStream gs = null;
			if (isGzip)
			{
				gs = new GZipInputStream(ms);
				r = new Reader(gs);
			}
			else
			{
				r = new Reader(ms);
			}
			// No marker is read for the root object, which matches Writer.WriteToBytes.
			o.Deserialize(r);
			r.Close();
			ms.Close();
			if (gs != null) gs.Close();
			return o;
		}

		#region private

		/// <summary>
		/// Upper bound for counts and lengths, 2^20. A count of 2000000 throws before anything is
		/// allocated.
		/// </summary>
		private const int MaxFieldSize = 1048576;

		private BinaryReader stream;
		private bool internalStream;
		#endregion
	}
}
