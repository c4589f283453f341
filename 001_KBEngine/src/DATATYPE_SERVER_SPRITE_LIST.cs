/*
 * Reads and writes a SERVER_SPRITE_LIST in the same count-prefixed layout: a UInt32 length and
 * then one UInt64 per element.
 */
namespace KBEngine
{
	using System;
	using UnityEngine;
	using System.IO;
	using KBEngine;
	using System.Net.Sockets;
	
	public class DATATYPE_SERVER_SPRITE_LIST : DATATYPE_BASE
	{
		public DATATYPE_SERVER_SPRITE_LIST()
		{
		}

        public SERVER_SPRITE_LIST createFromStreamEx(MemoryStream stream)
        {
			UInt32 size = stream.readUint32();
			SERVER_SPRITE_LIST v = new SERVER_SPRITE_LIST();

			// Each pass consumes one UInt64 from the stream, so a stream holding fewer values than
			// the count runs out partway through.
			while(size > 0)
			{
				--size;
		        v.Add(stream.readUint64());
			};

			return v;
        }
		
        public void addToStreamEx(Bundle stream, SERVER_SPRITE_LIST v)
		{
			stream.writeUint32((UInt32)v.Count);
			for (int i = 0; i < v.Count; i++)
			{
                stream.writeUint64(v[i]);
			}
        }
	}
}
