/*
 * Converts an ORDER_DATA record to and from the network byte stream. createFromStreamEx reads the
 * fields in a fixed order, and addToStreamEx writes them in that same order and at the same
 * widths. Both methods must stay in step for a record to survive a round trip.
 */
namespace KBEngine
{
using UnityEngine; 
public class DATATYPE_ORDER_DATA : DATATYPE_BASE {
public DATATYPE_ORDER_DATA()
{
}

/// <summary>
/// Each read moves the stream forward. Reordering a read, or changing its width, shifts every later
/// field.
/// </summary>
public KBEngine.ORDER_DATA createFromStreamEx(MemoryStream stream)
{
KBEngine.ORDER_DATA v = new KBEngine.ORDER_DATA();
 v.state = stream.readUint8();
 v.timeGenOrder = stream.readUint32();
 v.timeStartCharge = stream.readUint32();
 v.timeStopCharge = stream.readUint32();
 v.bTimeOut = stream.readUint8();
 v.iTryChatMinu = stream.readUint8();
 // The fixed-width fields from state through mode take 41 bytes: 1+4+4+4+1+1+4+8+8+2+2+1+1.
 v.price = stream.readFloat();
 v.dbIDClient = stream.readUint64();
 v.dbIDServer = stream.readUint64();
 v.NIMActClient = stream.readUint16();
 v.NIMActServer = stream.readUint16();
 v.type = stream.readUint8();
 v.mode = stream.readUint8();
 v.argv = stream.readUnicode();
 v.avatarClient = stream.readUnicode();
 v.nicknameClient = stream.readUnicode();
 // This one-byte field sits between strings, so its offset depends on the lengths of the strings
 // before it.
 v.sexClient = stream.readUint8();
 v.birthdayClient = stream.readUnicode();
 v.avatarServer = stream.readUnicode();
 v.nicknameServer = stream.readUnicode();
 v.homePagePhotoServer = stream.readUnicode();
 return v;
}

/// <summary>
/// Must mirror createFromStreamEx exactly, so a change to one method needs the same change in the
/// other.
/// </summary>
public void addToStreamEx(Bundle stream, KBEngine.ORDER_DATA v)
{
 stream.writeUint8(v.state);
 stream.writeUint32(v.timeGenOrder);
 stream.writeUint32(v.timeStartCharge);
 stream.writeUint32(v.timeStopCharge);
 stream.writeUint8(v.bTimeOut);
 stream.writeUint8(v.iTryChatMinu);
 stream.writeFloat(v.price);
 stream.writeUint64(v.dbIDClient);
 stream.writeUint64(v.dbIDServer);
 stream.writeUint16(v.NIMActClient);
 stream.writeUint16(v.NIMActServer);
 stream.writeUint8(v.type);
 stream.writeUint8(v.mode);
 stream.writeUnicode(v.argv);
 stream.writeUnicode(v.avatarClient);
 stream.writeUnicode(v.nicknameClient);
 stream.writeUint8(v.sexClient);
 stream.writeUnicode(v.birthdayClient);
 stream.writeUnicode(v.avatarServer);
 stream.writeUnicode(v.nicknameServer);
 stream.writeUnicode(v.homePagePhotoServer);
}
}
}
