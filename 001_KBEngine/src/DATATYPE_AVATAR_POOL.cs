/*
 * Reads and writes an AVATAR_POOL as a UInt32 element count followed by that many strings.
 * createFromStreamEx reads back exactly the layout that addToStreamEx writes.
 */
namespace KBEngine
{
	using System;
	using UnityEngine;
	using System.IO;
	using KBEngine;
	using System.Net.Sockets;
	
	public class DATATYPE_AVATAR_POOL : DATATYPE_BASE
	{
		public DATATYPE_AVATAR_POOL()
		{
		}

        public AVATAR_POOL createFromStreamEx(MemoryStream stream)
        {
			UInt32 size = stream.readUint32();
			AVATAR_POOL v = new AVATAR_POOL();

			// The loop runs once per counted entry, so a zero count returns an empty pool.
			while(size > 0)
			{
				--size;
		        v.Add(stream.readUnicode());
			};

			return v;
        }
		
        public void addToStreamEx(Bundle stream, AVATAR_POOL v)
		{
			stream.writeUint32((UInt32)v.Count);
			for (int i = 0; i < v.Count; i++)
			{
                stream.writeUnicode(v[i]);
			}
        }
	}
}
