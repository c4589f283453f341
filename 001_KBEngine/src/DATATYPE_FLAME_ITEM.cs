/*
 * Reads and writes a record made of two parallel triples, current and then next. Each triple is a
 * uint64 id, a string nickname and a uint32 expiry. Reordering either method without the other
 * would shift every field after the change.
 */
namespace KBEngine
{
	public class DATATYPE_FLAME_ITEM : DATATYPE_BASE
	{
		public KBEngine.FLAME_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.FLAME_ITEM v = new KBEngine.FLAME_ITEM();
			v.curDBID = stream.readUint64();
			v.curNickname = stream.readUnicode();
			v.curExpireTime = stream.readUint32();
			v.nextDBID = stream.readUint64();
			v.nextNickname = stream.readUnicode();
			v.nextExpireTime = stream.readUint32();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.FLAME_ITEM v)
		{
			stream.writeUint64(v.curDBID);
			stream.writeUnicode(v.curNickname);
			stream.writeUint32(v.curExpireTime);
			stream.writeUint64(v.nextDBID);
			stream.writeUnicode(v.nextNickname);
			stream.writeUint32(v.nextExpireTime);
		}
	}
}
