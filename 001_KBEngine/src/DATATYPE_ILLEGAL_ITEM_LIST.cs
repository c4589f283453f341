/*
 * Reads and writes a list of these records as a uint32 count followed by the records. Each record
 * goes through the one DATATYPE_ILLEGAL_ITEM in itemType, and a count of 0 gives an empty list.
 */
namespace KBEngine
{
	using System;

	public class DATATYPE_ILLEGAL_ITEM_LIST : DATATYPE_BASE
	{
		DATATYPE_ILLEGAL_ITEM itemType = new DATATYPE_ILLEGAL_ITEM();

		public KBEngine.ILLEGAL_ITEM_LIST createFromStreamEx(MemoryStream stream)
		{
			UInt32 size = stream.readUint32();
			KBEngine.ILLEGAL_ITEM_LIST v = new KBEngine.ILLEGAL_ITEM_LIST();
			while(size > 0)
			{
				--size;
				v.Add(itemType.createFromStreamEx(stream));
			}
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.ILLEGAL_ITEM_LIST v)
		{
			stream.writeUint32((UInt32)v.Count);
			for(int i = 0; i < v.Count; i++)
			{
				itemType.addToStreamEx(stream, v[i]);
			}
		}
	}
}
