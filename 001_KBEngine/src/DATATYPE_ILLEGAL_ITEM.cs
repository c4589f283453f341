/*
 * Reads and writes a record holding a uint64 id, two strings, a float amount, a uint32 time and a
 * final string. The order is the stream layout, so createFromStreamEx and addToStreamEx must keep
 * it in step.
 */
namespace KBEngine
{
	public class DATATYPE_ILLEGAL_ITEM : DATATYPE_BASE
	{
		public KBEngine.ILLEGAL_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.ILLEGAL_ITEM v = new KBEngine.ILLEGAL_ITEM();
			v.dbID = stream.readUint64();
			v.realName = stream.readUnicode();
			v.alipayAccount = stream.readUnicode();
			v.applyCashCount = stream.readFloat();
			v.applyCashTime = stream.readUint32();
			v.tel = stream.readUnicode();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.ILLEGAL_ITEM v)
		{
			stream.writeUint64(v.dbID);
			stream.writeUnicode(v.realName);
			stream.writeUnicode(v.alipayAccount);
			stream.writeFloat(v.applyCashCount);
			stream.writeUint32(v.applyCashTime);
			stream.writeUnicode(v.tel);
		}
	}
}
