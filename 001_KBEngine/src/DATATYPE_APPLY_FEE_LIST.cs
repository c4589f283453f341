/*
 * Reads and writes a list of floats as a uint32 count followed by that many floats. A count of 0
 * gives an empty list, and writing puts the list's Count first.
 */
namespace KBEngine
{
	using System;

	public class DATATYPE_APPLY_FEE_LIST : DATATYPE_BASE
	{
		public KBEngine.APPLY_FEE_LIST createFromStreamEx(MemoryStream stream)
		{
			UInt32 size = stream.readUint32();
			KBEngine.APPLY_FEE_LIST v = new KBEngine.APPLY_FEE_LIST();
			while(size > 0)
			{
				--size;
				v.Add(stream.readFloat());
			}
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.APPLY_FEE_LIST v)
		{
			stream.writeUint32((UInt32)v.Count);
			for(int i = 0; i < v.Count; i++)
			{
				stream.writeFloat(v[i]);
			}
		}
	}
}
