/*
 * Reads and writes a sprite entry of ten fields: a uint64 id, strings for the profile text, bytes
 * for sex, level and state, and a float average score. The strings and bytes are interleaved, so
 * createFromStreamEx must repeat addToStreamEx's order exactly; moving one byte field past a
 * string would misalign everything after it.
 */
namespace KBEngine
{
	public class DATATYPE_SPRITE_ITEM : DATATYPE_BASE
	{
		public KBEngine.SPRITE_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.SPRITE_ITEM v = new KBEngine.SPRITE_ITEM();
			v.dbID = stream.readUint64();
			v.avatar = stream.readUnicode();
			v.nickname = stream.readUnicode();
			v.birthday = stream.readUnicode();
			v.sex = stream.readUint8();
			v.area = stream.readUnicode();
			v.spriteLevel = stream.readUint8();
			v.character = stream.readUnicode();
			v.spriteState = stream.readUint8();
			v.averageScore = stream.readFloat();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.SPRITE_ITEM v)
		{
			stream.writeUint64(v.dbID);
			stream.writeUnicode(v.avatar);
			stream.writeUnicode(v.nickname);
			stream.writeUnicode(v.birthday);
			stream.writeUint8(v.sex);
			stream.writeUnicode(v.area);
			stream.writeUint8(v.spriteLevel);
			stream.writeUnicode(v.character);
			stream.writeUint8(v.spriteState);
			stream.writeFloat(v.averageScore);
		}
	}
}
