/*
 * Reads and writes a list of comments as a uint32 count followed by that many comments. Each
 * comment goes through the one DATATYPE_SPRITE_COMMENT in itemType, and a count of 0 leaves the
 * list empty.
 */
namespace KBEngine
{
	using System;

	public class DATATYPE_SPRITE_COMMENT_LIST : DATATYPE_BASE
	{
		DATATYPE_SPRITE_COMMENT itemType = new DATATYPE_SPRITE_COMMENT();

		public KBEngine.SPRITE_COMMENT_LIST createFromStreamEx(MemoryStream stream)
		{
			UInt32 size = stream.readUint32();
			KBEngine.SPRITE_COMMENT_LIST v = new KBEngine.SPRITE_COMMENT_LIST();
			while(size > 0)
			{
				--size;
				v.Add(itemType.createFromStreamEx(stream));
			}
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.SPRITE_COMMENT_LIST v)
		{
			stream.writeUint32((UInt32)v.Count);
			for(int i = 0; i < v.Count; i++)
			{
				itemType.addToStreamEx(stream, v[i]);
			}
		}
	}
}
