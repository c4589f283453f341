/*
 * Reads and writes a currency entry as a float, a string, two bytes and a string.
 * createFromStreamEx must take the fields in the same order that addToStreamEx writes them.
 */
namespace KBEngine
{
	public class DATATYPE_CURRENCY_ITEM : DATATYPE_BASE
	{
		public KBEngine.CURRENCY_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.CURRENCY_ITEM v = new KBEngine.CURRENCY_ITEM();
			v.money = stream.readFloat();
			v.title = stream.readUnicode();
			v.type = stream.readUint8();
			v.state = stream.readUint8();
			v.orderNo = stream.readUnicode();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.CURRENCY_ITEM v)
		{
			stream.writeFloat(v.money);
			stream.writeUnicode(v.title);
			stream.writeUint8(v.type);
			stream.writeUint8(v.state);
			stream.writeUnicode(v.orderNo);
		}
	}
}
