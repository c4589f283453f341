// Stand-in for the KBEngine client plugin's packet streams: MemoryStream reads and Bundle writes
// the values of the entity protocol in little-endian binary (text as a UInt32 length, then the bytes).
namespace KBEngine
{
    using System.IO;
    using System.Text;
    using UnityEngine;

    public class MemoryStream
    {
        private BinaryReader reader;

        public MemoryStream(byte[] datas)
        {
            reader = new BinaryReader(new System.IO.MemoryStream(datas));
        }

        public sbyte readInt8() { return reader.ReadSByte(); }
        public short readInt16() { return reader.ReadInt16(); }
        public int readInt32() { return reader.ReadInt32(); }
        public long readInt64() { return reader.ReadInt64(); }
        public byte readUint8() { return reader.ReadByte(); }
        public ushort readUint16() { return reader.ReadUInt16(); }
        public uint readUint32() { return reader.ReadUInt32(); }
        public ulong readUint64() { return reader.ReadUInt64(); }
        public float readFloat() { return reader.ReadSingle(); }
        public double readDouble() { return reader.ReadDouble(); }

        public byte[] readBlob()
        {
            int size = (int)readUint32();
            byte[] v = reader.ReadBytes(size);
            if (v.Length != size)
                throw new EndOfStreamException();
            return v;
        }

        /// <summary>
        /// Text is read here as a UInt32 length followed by ASCII bytes, unlike the KBEngine
        /// plugin, whose readString reads bytes up to a terminating zero byte.
        /// </summary>
        public string readString() { return Encoding.ASCII.GetString(readBlob()); }
        public string readUnicode() { return Encoding.UTF8.GetString(readBlob()); }
        public Vector2 readVector2() { return new Vector2(readFloat(), readFloat()); }
        public Vector3 readVector3() { return new Vector3(readFloat(), readFloat(), readFloat()); }
        public Vector4 readVector4() { return new Vector4(readFloat(), readFloat(), readFloat(), readFloat()); }

        public long length()
        {
            return reader.BaseStream.Length - reader.BaseStream.Position;
        }
    }

    public class Bundle
    {
        private System.IO.MemoryStream buffer = new System.IO.MemoryStream();
        private BinaryWriter writer;

        public Bundle()
        {
            writer = new BinaryWriter(buffer);
        }

        public void writeInt8(sbyte v) { writer.Write(v); }
        public void writeInt16(short v) { writer.Write(v); }
        public void writeInt32(int v) { writer.Write(v); }
        public void writeInt64(long v) { writer.Write(v); }
        public void writeUint8(byte v) { writer.Write(v); }
        public void writeUint16(ushort v) { writer.Write(v); }
        public void writeUint32(uint v) { writer.Write(v); }
        public void writeUint64(ulong v) { writer.Write(v); }
        public void writeFloat(float v) { writer.Write(v); }
        public void writeDouble(double v) { writer.Write(v); }
        public void writeBlob(byte[] v) { writer.Write((uint)v.Length); writer.Write(v); }
        /// <summary>
        /// Text is written here as a UInt32 length followed by ASCII bytes, unlike the KBEngine
        /// plugin, whose writeString writes the bytes followed by a zero byte.
        /// </summary>
        public void writeString(string v) { writeBlob(Encoding.ASCII.GetBytes(v ?? string.Empty)); }
        public void writeUnicode(string v) { writeBlob(Encoding.UTF8.GetBytes(v ?? string.Empty)); }
        public void writeVector2(Vector2 v) { writeFloat(v.x); writeFloat(v.y); }
        public void writeVector3(Vector3 v) { writeFloat(v.x); writeFloat(v.y); writeFloat(v.z); }
        public void writeVector4(Vector4 v) { writeFloat(v.x); writeFloat(v.y); writeFloat(v.z); writeFloat(v.w); }

        public byte[] getBuffer()
        {
            return buffer.ToArray();
        }

        public void send(NetworkInterface networkInterface)
        {
            networkInterface.send(getBuffer());
        }
    }
}
