/*
 * Reads and writes a step entry: avatar string, uint64 id, nickname, sex byte, birthday, level
 * byte, content, uint32 time and voice url. The reads mirror the writes in addToStreamEx field for
 * field, which is the only thing that keeps the mixed strings and numbers aligned.
 */
namespace KBEngine
{
	public class DATATYPE_STEP_ITEM : DATATYPE_BASE
	{
		public KBEngine.STEP_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.STEP_ITEM v = new KBEngine.STEP_ITEM();
			v.avatar = stream.readUnicode();
			v.dbID = stream.readUint64();
			v.nickname = stream.readUnicode();
			v.sex = stream.readUint8();
			v.birthday = stream.readUnicode();
			v.spriteLevel = stream.readUint8();
			v.content = stream.readUnicode();
			v.time = stream.readUint32();
			v.voiceUrl = stream.readUnicode();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.STEP_ITEM v)
		{
			stream.writeUnicode(v.avatar);
			stream.writeUint64(v.dbID);
			stream.writeUnicode(v.nickname);
			stream.writeUint8(v.sex);
			stream.writeUnicode(v.birthday);
			stream.writeUint8(v.spriteLevel);
			stream.writeUnicode(v.content);
			stream.writeUint32(v.time);
			stream.writeUnicode(v.voiceUrl);
		}
	}
}
