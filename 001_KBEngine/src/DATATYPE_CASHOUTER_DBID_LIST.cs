/*
 * Reads and writes a CASHOUTER_DBID_LIST as a UInt32 count followed by one UInt64 per entry. The
 * reader consumes exactly what the writer produces.
 */
namespace KBEngine
{
	using System;
	using UnityEngine;
	using System.IO;
	using KBEngine;
	using System.Net.Sockets;
	
	public class DATATYPE_CASHOUTER_DBID_LIST : DATATYPE_BASE
	{
		public DATATYPE_CASHOUTER_DBID_LIST()
		{
		}

        public CASHOUTER_DBID_LIST createFromStreamEx(MemoryStream stream)
        {
			UInt32 size = stream.readUint32();
			CASHOUTER_DBID_LIST v = new CASHOUTER_DBID_LIST();

			while(size > 0)
			{
				--size;
		        v.Add(stream.readUint64());
			};

			return v;
        }
		
        public void addToStreamEx(Bundle stream, CASHOUTER_DBID_LIST v)
		{
			// For example, a list of 3 ids is written as count 3 and then three UInt64 values,
			// while an empty list writes only the count 0.
			stream.writeUint32((UInt32)v.Count);
			for (int i = 0; i < v.Count; i++)
			{
                stream.writeUint64(v[i]);
			}
        }
	}
}
