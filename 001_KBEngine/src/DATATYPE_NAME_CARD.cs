/*
 * Reads and writes the name card, the largest record here: identity fields, profile strings, flag
 * and level bytes, four fee floats, a nested order record, then counters, balances and times.
 * createFromStreamEx and addToStreamEx list the fields in the same sequence, and that sequence is
 * the stream layout. Inserting, dropping or retyping a field in one method but not the other makes
 * every following read take the wrong bytes.
 */
namespace KBEngine
{
	public class DATATYPE_NAME_CARD : DATATYPE_BASE
	{
		/// <summary>
		/// Holds one reader/writer for the nested orderData record, reused for every card this
		/// instance handles, so the nested layout lives in DATATYPE_ORDER_DATA and not here.
		/// </summary>
		DATATYPE_ORDER_DATA orderData_DataType = new DATATYPE_ORDER_DATA();

		public KBEngine.NAME_CARD createFromStreamEx(MemoryStream stream)
		{
			KBEngine.NAME_CARD v = new KBEngine.NAME_CARD();
			v.dbID = stream.readUint64();
			v.userID = stream.readUnicode();
			v.NIMAct = stream.readUint16();
			v.avatar = stream.readUnicode();
			v.nickname = stream.readUnicode();
			v.sex = stream.readUint8();
			v.birthday = stream.readUnicode();
			v.area = stream.readUnicode();
			v.sign = stream.readUnicode();
			v.coin = stream.readFloat();
			v.bHaveCharged = stream.readUint8();
			v.inviterID = stream.readUnicode();
			v.bSprite = stream.readUint8();
			v.spriteLevel = stream.readUint8();
			v.spriteState = stream.readUint8();
			v.character = stream.readUnicode();
			v.homePagePhoto = stream.readUnicode();
			v.orderNoticeType = stream.readUint8();
			v.orderNoticeTel = stream.readUnicode();
			v.feeText = stream.readFloat();
			v.feeVoice = stream.readFloat();
			v.feeRTVoice = stream.readFloat();
			v.feeRTVideo = stream.readFloat();
			// The nested order record sits between the four fee floats and totalServeTime, so its
			// whole encoding must be consumed here before the counters can be read.
			v.orderData = orderData_DataType.createFromStreamEx(stream);
			v.totalServeTime = stream.readUint32();
			v.totalServeCount = stream.readUint32();
			v.totalOrderCount = stream.readUint32();
			v.averageScore = stream.readFloat();
			v.residueRegFee = stream.readFloat();
			v.cash = stream.readFloat();
			v.timeLastTryChat = stream.readUint32();
			v.firstChargeType = stream.readUint8();
			v.usedTryChatCntToday = stream.readUint8();
			v.timeLastSignIn = stream.readUint32();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.NAME_CARD v)
		{
			stream.writeUint64(v.dbID);
			stream.writeUnicode(v.userID);
			stream.writeUint16(v.NIMAct);
			stream.writeUnicode(v.avatar);
			stream.writeUnicode(v.nickname);
			stream.writeUint8(v.sex);
			stream.writeUnicode(v.birthday);
			stream.writeUnicode(v.area);
			stream.writeUnicode(v.sign);
			stream.writeFloat(v.coin);
			stream.writeUint8(v.bHaveCharged);
			stream.writeUnicode(v.inviterID);
			stream.writeUint8(v.bSprite);
			stream.writeUint8(v.spriteLevel);
			stream.writeUint8(v.spriteState);
			stream.writeUnicode(v.character);
			stream.writeUnicode(v.homePagePhoto);
			stream.writeUint8(v.orderNoticeType);
			stream.writeUnicode(v.orderNoticeTel);
			stream.writeFloat(v.feeText);
			stream.writeFloat(v.feeVoice);
			stream.writeFloat(v.feeRTVoice);
			stream.writeFloat(v.feeRTVideo);
			// Writes the nested order record at the same position where createFromStreamEx reads
			// it, right after feeRTVideo.
			orderData_DataType.addToStreamEx(stream, v.orderData);
			stream.writeUint32(v.totalServeTime);
			stream.writeUint32(v.totalServeCount);
			stream.writeUint32(v.totalOrderCount);
			stream.writeFloat(v.averageScore);
			stream.writeFloat(v.residueRegFee);
			stream.writeFloat(v.cash);
			stream.writeUint32(v.timeLastTryChat);
			stream.writeUint8(v.firstChargeType);
			stream.writeUint8(v.usedTryChatCntToday);
			stream.writeUint32(v.timeLastSignIn);
		}
	}
}
