/*
 * Converts an album entry to a stream and back: createFromStreamEx reads url, upload time, content
 * and like count in the exact order addToStreamEx writes them.
 */
namespace KBEngine
{
	public class DATATYPE_ALBUM_ITEM : DATATYPE_BASE
	{
		public KBEngine.ALBUM_ITEM createFromStreamEx(MemoryStream stream)
		{
			KBEngine.ALBUM_ITEM v = new KBEngine.ALBUM_ITEM();
			v.url = stream.readUnicode();
			v.uploadTime = stream.readUint32();
			v.content = stream.readUnicode();
			v.likeCnt = stream.readUint32();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.ALBUM_ITEM v)
		{
			stream.writeUnicode(v.url);
			stream.writeUint32(v.uploadTime);
			stream.writeUnicode(v.content);
			stream.writeUint32(v.likeCnt);
		}
	}
}
