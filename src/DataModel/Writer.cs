/*
 * Writes the binary format that Reader consumes, to a stream the caller passes in or to a file
 * this class creates. Strings and objects get an sbyte marker, while arrays, lists and byte blocks
 * get an int count; -1 stands for null in both. Each object writes its own fields through these
 * methods inside Serialize. WriteToBytes turns a whole object into a buffer, optionally
 * gzip-compressed.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using System.Collections;


namespace DataModel
{
	public class Writer
	{
		public Writer(Stream output)
		{
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}
			
			stream = new BinaryWriter(output);
			internalStream = false;
		}
		
		public Writer(string path, FileMode mode)
		{
			stream = new BinaryWriter(new FileStream(path, mode));
			internalStream = true;
		}

		public Writer(string path)
		{
		    FileInfo fi = new FileInfo(path);
            // Missing parent folders are created first. FileMode.Create then truncates any
            // existing file.
            if(!Directory.Exists(fi.DirectoryName))
            {
                Directory.CreateDirectory(fi.DirectoryName);	
            }
			stream = new BinaryWriter( new FileStream(path, FileMode.Create));
			internalStream = true;
		}
		
		public void Close()
		{
			// The flush always runs so buffered bytes reach a caller-owned stream, which is then
			// left open.
			stream.Flush();
			if (internalStream)
			{
				stream.Close();
			}
		}
		
		public void Write(int data)
		{
			stream.Write(data);
		}
		
		public void Write(bool data)
		{
			stream.Write(data);
		}
		
		public void Write(long data)
		{
			stream.Write(data);
		}
		
		public void Write(double data)
		{
			stream.Write(data);
		}
		
		public void Write(string data)
		{
			if (data == null)
			{
				stream.Write((sbyte)-1);
				return;
			}
			else if (data.Length == 0)
			{
				stream.Write((sbyte)0);
				return;
			}
			// Marker 1 comes before a length-prefixed string. Reader turns marker 0 into
			// string.Empty without reading further.
			stream.Write((sbyte)1);
			stream.Write(data);
		}
		
		public void Write(byte[] data)
		{
			if (data == null)
			{
				stream.Write(-1);
				return;
			}
			stream.Write(data.Length);
			stream.Write(data);
		}
		
		public void Write(string[] data)
		{
			if (data == null)
			{
				stream.Write(-1);
				return;
			}
			stream.Write(data.Length);
			for (int i=0, Length=data.Length; i<Length;i++)
			{
				Write(data[i]);
			}
		}
		
		public void Write(ISerializable data)
		{
			if (data == null)
			{
				stream.Write((sbyte)-1);
				return;
			}
			// Every element inside arrays and lists is tagged too, so a null element costs one
			// byte.
			stream.Write((sbyte)1);
			data.Serialize(this);
		}
		
		public void Write(ISerializable[] data)
		{
			if (data == null)
			{
				stream.Write(-1);
				return;
			}
            stream.Write(data.Length);
			for (int i=0, Length=data.Length; i<Length;i++)
			{
				Write(data[i]);
			}
		}
		
		public void Write(System.Collections.ArrayList data)
		{
			if (data == null)
			{
				stream.Write(-1);
				return;
			}
            stream.Write(data.Count);
			for (int i=0, Length=data.Count; i<Length;i++)
			{
				// Every element must implement ISerializable, or the cast throws.
				Write((ISerializable)data[i]);
			}
		}
		
		public static byte[] WriteToBytes(ISerializable o)
		{
			if (o == null)
			{
				return null;
			}
			
			MemoryStream ms = new MemoryStream();
			Writer w = new Writer(ms);
			o.Serialize(w);
			w.Close();
			// The root object gets no marker, so it has to be read back with Reader.ReadFromBytes.
			return ms.ToArray();
		}

		public static byte[] WriteToBytes(ISerializable o, bool gzip)
		{
			if (o == null)
			{
				return null;
			}
			if (gzip)
			{
				try
				{
					byte[] bitData = WriteToBytes(o);
                    MemoryStream ms = new MemoryStream();
                    Stream gs = new GZipOutputStream(ms);
					gs.Write(bitData, 0 ,bitData.Length);
					// Closing the gzip stream before ToArray finishes the compressed output. Any
					// exception during serializing or compressing makes the method return null.
					gs.Close();
					return ms.ToArray();
				}
				catch
				{
					return null;
				}
			}
			return WriteToBytes(o);
		}
		
		#region private
		private BinaryWriter stream;
		private bool internalStream;


		#endregion
	}
}
