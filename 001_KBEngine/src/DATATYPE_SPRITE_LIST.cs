/*
 * Reads and writes a list of sprite entries as a uint32 count followed by the entries. Each entry
 * goes through the one DATATYPE_SPRITE_ITEM in itemType, and a count of 0 yields an empty list.
 */
namespace KBEngine
{
	using System;

	public class DATATYPE_SPRITE_LIST : DATATYPE_BASE
	{
		DATATYPE_SPRITE_ITEM itemType = new DATATYPE_SPRITE_ITEM();

		public KBEngine.SPRITE_LIST createFromStreamEx(MemoryStream stream)
		{
			UInt32 size = stream.readUint32();
			KBEngine.SPRITE_LIST v = new KBEngine.SPRITE_LIST();
			while(size > 0)
			{
				--size;
				v.Add(itemType.createFromStreamEx(stream));
			}
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.SPRITE_LIST v)
		{
			stream.writeUint32((UInt32)v.Count);
			for(int i = 0; i < v.Count; i++)
			{
				itemType.addToStreamEx(stream, v[i]);
			}
		}
	}
}
