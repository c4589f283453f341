/*
 * Reads and writes a comment as a uint32 date followed by two strings, nickname and content, in
 * the same order in both methods.
 */
namespace KBEngine
{
	public class DATATYPE_SPRITE_COMMENT : DATATYPE_BASE
	{
		public KBEngine.SPRITE_COMMENT createFromStreamEx(MemoryStream stream)
		{
			KBEngine.SPRITE_COMMENT v = new KBEngine.SPRITE_COMMENT();
			v.date = stream.readUint32();
			v.nickname = stream.readUnicode();
			v.content = stream.readUnicode();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.SPRITE_COMMENT v)
		{
			stream.writeUint32(v.date);
			stream.writeUnicode(v.nickname);
			stream.writeUnicode(v.content);
		}
	}
}
