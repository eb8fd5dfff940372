// Stand-in for the synchronous Apache Thrift C# runtime: the binary protocol, big-endian as the
// Thrift specification gives it; messages are written strict (versioned), read strict or not.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TBinaryProtocol : TProtocol
    {
        private const uint Version1 = 0x80010000;
        private const uint VersionMask = 0xffff0000;

        private readonly byte[] _buffer = new byte[8];

        /// <summary>
        /// Has no strict-read or strict-write switches. Messages are always written with the
        /// version word and read with or without it, as Thrift's defaults do. Thrift can also be
        /// set to refuse the unversioned form, or to write it.
        /// </summary>
        public TBinaryProtocol(TTransport trans) : base(trans)
        {
        }

        public class Factory : TProtocolFactory
        {
            public TProtocol GetProtocol(TTransport trans)
            {
                return new TBinaryProtocol(trans);
            }
        }

        public override void WriteMessageBegin(TMessage message)
        {
            WriteI32((int) (Version1 | (uint) message.Type));
            WriteString(message.Name);
            WriteI32(message.SeqID);
        }

        public override void WriteMessageEnd()
        {
        }

        public override void WriteStructBegin(TStruct struc)
        {
        }

        public override void WriteStructEnd()
        {
        }

        public override void WriteFieldBegin(TField field)
        {
            WriteByte((byte) field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd()
        {
        }

        public override void WriteFieldStop()
        {
            WriteByte((byte) TType.Stop);
        }

        public override void WriteListBegin(TList list)
        {
            WriteByte((byte) list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd()
        {
        }

        public override void WriteBool(bool b)
        {
            WriteByte(b ? (byte) 1 : (byte) 0);
        }

        /// <summary>
        /// Private here, where Thrift's binary protocol exposes its byte and i16 writers publicly.
        /// </summary>
        private void WriteByte(byte b)
        {
            _buffer[0] = b;
            Transport.Write(_buffer, 0, 1);
        }

        private void WriteI16(short i16)
        {
            WriteBigEndian(i16, 2);
        }

        public override void WriteI32(int i32)
        {
            WriteBigEndian(i32, 4);
        }

        public override void WriteI64(long i64)
        {
            WriteBigEndian(i64, 8);
        }

        public override void WriteDouble(double d)
        {
            WriteI64(BitConverter.DoubleToInt64Bits(d));
        }

        public override void WriteString(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            WriteI32(bytes.Length);
            Transport.Write(bytes, 0, bytes.Length);
        }

        private void WriteBigEndian(long value, int size)
        {
            for (var i = 0; i < size; i++)
            {
                _buffer[i] = (byte) (value >> (8 * (size - 1 - i)));
            }
            Transport.Write(_buffer, 0, size);
        }

        public override TMessage ReadMessageBegin()
        {
            var size = ReadI32();
            if (size < 0)
            {
                if (((uint) size & VersionMask) != Version1)
                {
                    throw new TProtocolException("Bad version in ReadMessageBegin: " + size);
                }
                var type = (TMessageType) (size & 0xff);
                var name = ReadString();
                return new TMessage(name, type, ReadI32());
            }
            var oldName = Encoding.UTF8.GetString(ReadBytes(size));
            var oldType = (TMessageType) ReadByte();
            return new TMessage(oldName, oldType, ReadI32());
        }

        public override void ReadMessageEnd()
        {
        }

        public override TStruct ReadStructBegin()
        {
            return new TStruct();
        }

        public override void ReadStructEnd()
        {
        }

        public override TField ReadFieldBegin()
        {
            var type = (TType) ReadByte();
            return type == TType.Stop ? new TField(null, type, 0) : new TField(null, type, ReadI16());
        }

        public override void ReadFieldEnd()
        {
        }

        public override TList ReadListBegin()
        {
            var type = (TType) ReadByte();
            return new TList(type, ReadSize());
        }

        public override void ReadListEnd()
        {
        }

        public override TSet ReadSetBegin()
        {
            var type = (TType) ReadByte();
            return new TSet(type, ReadSize());
        }

        public override void ReadSetEnd()
        {
        }

        public override TMap ReadMapBegin()
        {
            var keyType = (TType) ReadByte();
            var valueType = (TType) ReadByte();
            return new TMap(keyType, valueType, ReadSize());
        }

        public override void ReadMapEnd()
        {
        }

        public override bool ReadBool()
        {
            return ReadByte() == 1;
        }

        public override sbyte ReadByte()
        {
            Transport.ReadAll(_buffer, 0, 1);
            return (sbyte) _buffer[0];
        }

        public override short ReadI16()
        {
            return (short) ReadBigEndian(2);
        }

        public override int ReadI32()
        {
            return (int) ReadBigEndian(4);
        }

        public override long ReadI64()
        {
            return ReadBigEndian(8);
        }

        public override double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadI64());
        }

        public override string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBinary());
        }

        public override byte[] ReadBinary()
        {
            return ReadBytes(ReadSize());
        }

        private int ReadSize()
        {
            var size = ReadI32();
            if (size < 0)
            {
                throw new TProtocolException("Negative length: " + size);
            }
            return size;
        }

        private byte[] ReadBytes(int size)
        {
            var bytes = new byte[size];
            Transport.ReadAll(bytes, 0, size);
            return bytes;
        }

        private long ReadBigEndian(int size)
        {
            Transport.ReadAll(_buffer, 0, size);
            long value = 0;
            for (var i = 0; i < size; i++)
            {
                value = (value << 8) | _buffer[i];
            }
            // sign-extend the narrower integers
            var shift = 64 - 8 * size;
            return (value << shift) >> shift;
        }
    }
}
