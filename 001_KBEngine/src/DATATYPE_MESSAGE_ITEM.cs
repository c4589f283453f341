/*
 * Reads and writes a message entry: a string avatar, a uint64 id, a string nickname, two uint32
 * values and a level byte. The reads must follow the writes in addToStreamEx one for one, or later
 * fields pick up the wrong bytes.
 */
namespace KBEngine
{
	public class DATATYPE_MESSAGE_ITEM : DATATYPE_BASE
	{
		public KBEngine.MESSAGE_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.MESSAGE_ITEM v = new KBEngine.MESSAGE_ITEM();
			v.avatar = stream.readUnicode();
			v.dbID = stream.readUint64();
			v.nickname = stream.readUnicode();
			v.meetTime = stream.readUint32();
			v.totalChatMinute = stream.readUint32();
			v.spriteLevel = stream.readUint8();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.MESSAGE_ITEM v)
		{
			stream.writeUnicode(v.avatar);
			stream.writeUint64(v.dbID);
			stream.writeUnicode(v.nickname);
			stream.writeUint32(v.meetTime);
			stream.writeUint32(v.totalChatMinute);
			stream.writeUint8(v.spriteLevel);
		}
	}
}
