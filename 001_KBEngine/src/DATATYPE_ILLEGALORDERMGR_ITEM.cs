/*
 * Reads and writes an order record: a string key, a uint32 time, a byte state, a float coin and
 * then two strings. The reads in createFromStreamEx mirror addToStreamEx step for step, so a field
 * added to one must be added to the other at the same position.
 */
namespace KBEngine
{
	public class DATATYPE_ILLEGALORDERMGR_ITEM : DATATYPE_BASE
	{
		public KBEngine.ILLEGALORDERMGR_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.ILLEGALORDERMGR_ITEM v = new KBEngine.ILLEGALORDERMGR_ITEM();
			v.orderKey = stream.readUnicode();
			v.orderTime = stream.readUint32();
			v.orderState = stream.readUint8();
			v.clientCoin = stream.readFloat();
			v.serverNickname = stream.readUnicode();
			v.serverTel = stream.readUnicode();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.ILLEGALORDERMGR_ITEM v)
		{
			stream.writeUnicode(v.orderKey);
			stream.writeUint32(v.orderTime);
			stream.writeUint8(v.orderState);
			stream.writeFloat(v.clientCoin);
			stream.writeUnicode(v.serverNickname);
			stream.writeUnicode(v.serverTel);
		}
	}
}
