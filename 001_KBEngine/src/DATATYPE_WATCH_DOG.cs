/*
 * Reads and writes a flat statistics record of 24 fields. It has no strings or nested records, so
 * its size on the stream is fixed: 19 uint32 values and 5 floats, 4 bytes each, 96 bytes in all.
 * Both methods list the fields in one shared order, and that order is the only thing that tells
 * the fields apart.
 */
namespace KBEngine
{
	public class DATATYPE_WATCH_DOG : DATATYPE_BASE
	{
		public KBEngine.WATCH_DOG createFromStreamEx(MemoryStream stream)
		{
			KBEngine.WATCH_DOG v = new KBEngine.WATCH_DOG();
			// The first twelve fields are uint32 counters, and most come as pairs: an ...Add value
			// right before the matching total.
			v.iOrderUserCnt = stream.readUint32();
			v.iOlUserCnt = stream.readUint32();
			v.iWaitOrderUserCnt = stream.readUint32();
			v.iLoginCntToday = stream.readUint32();
			v.iSpriteCntAdd = stream.readUint32();
			v.iSpriteCnt = stream.readUint32();
			v.iUserCntAdd = stream.readUint32();
			v.iUserCnt = stream.readUint32();
			v.iOrderCntAdd = stream.readUint32();
			v.iOrderCnt = stream.readUint32();
			v.iGenOrderCntAdd = stream.readUint32();
			v.iGenOrderCnt = stream.readUint32();
			// Four floats sit between the order counters and the footstep counters; a fifth,
			// fSignInCoinToday, sits between iSignInToday and iLastSignInTime.
			v.fMoneyAdd = stream.readFloat();
			v.fMoney = stream.readFloat();
			v.fCashOutMoneyAdd = stream.readFloat();
			v.fCashOutMoney = stream.readFloat();
			v.iFootStepCntAdd = stream.readUint32();
			v.iFootStepCnt = stream.readUint32();
			v.iAvatarPoolCnt = stream.readUint32();
			v.iSignInToday = stream.readUint32();
			v.fSignInCoinToday = stream.readFloat();
			v.iLastSignInTime = stream.readUint32();
			v.iLastLoginTime = stream.readUint32();
			v.iResetTime = stream.readUint32();
			return v;
		}

		public void addToStreamEx(Bundle stream, KBEngine.WATCH_DOG v)
		{
			stream.writeUint32(v.iOrderUserCnt);
			stream.writeUint32(v.iOlUserCnt);
			stream.writeUint32(v.iWaitOrderUserCnt);
			stream.writeUint32(v.iLoginCntToday);
			stream.writeUint32(v.iSpriteCntAdd);
			stream.writeUint32(v.iSpriteCnt);
			stream.writeUint32(v.iUserCntAdd);
			stream.writeUint32(v.iUserCnt);
			stream.writeUint32(v.iOrderCntAdd);
			stream.writeUint32(v.iOrderCnt);
			stream.writeUint32(v.iGenOrderCntAdd);
			stream.writeUint32(v.iGenOrderCnt);
			stream.writeFloat(v.fMoneyAdd);
			stream.writeFloat(v.fMoney);
			stream.writeFloat(v.fCashOutMoneyAdd);
			stream.writeFloat(v.fCashOutMoney);
			stream.writeUint32(v.iFootStepCntAdd);
			stream.writeUint32(v.iFootStepCnt);
			stream.writeUint32(v.iAvatarPoolCnt);
			stream.writeUint32(v.iSignInToday);
			stream.writeFloat(v.fSignInCoinToday);
			stream.writeUint32(v.iLastSignInTime);
			stream.writeUint32(v.iLastLoginTime);
			stream.writeUint32(v.iResetTime);
		}
	}
}
