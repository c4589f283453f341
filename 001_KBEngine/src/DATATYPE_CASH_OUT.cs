/*
 * Reads and writes a cash-out record field by field: a flag byte, two strings, a float amount and
 * a uint32 time. Both methods must keep this order, or every later field is misread.
 */
namespace KBEngine
{
	public class DATATYPE_CASH_OUT : DATATYPE_BASE
	{
		public KBEngine.CASH_OUT createFromStreamEx(MemoryStream stream)
		{
			KBEngine.CASH_OUT v = new KBEngine.CASH_OUT();
			v.bApplyCashOut = stream.readUint8();
			v.realName = stream.readUnicode();
			v.alipayAccount = stream.readUnicode();
			v.applyCashCount = stream.readFloat();
			v.applyCashTime = stream.readUint32();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.CASH_OUT v)
		{
			stream.writeUint8(v.bApplyCashOut);
			stream.writeUnicode(v.realName);
			stream.writeUnicode(v.alipayAccount);
			stream.writeFloat(v.applyCashCount);
			stream.writeUint32(v.applyCashTime);
		}
	}
}
