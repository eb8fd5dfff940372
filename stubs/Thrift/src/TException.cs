// Stand-in for the synchronous Apache Thrift C# runtime: exceptions and the processor contract.
using System;
using Thrift.Protocol;

namespace Thrift
{
    public class TException : Exception
    {
        public TException(string message) : base(message)
        {
        }
    }

    public interface TProcessor
    {
        bool Process(TProtocol iprot, TProtocol oprot);
    }

    /// <summary>An error sent back in an Exception message: field 1 message, field 2 type.</summary>
    public class TApplicationException : TException
    {
        /// <summary>
        /// Ends at ProtocolError (7), where Thrift's enum goes on with InvalidTransform,
        /// InvalidProtocol and UnsupportedClientType. Read turns those codes into unnamed values of
        /// this enum.
        /// </summary>
        public enum ExceptionType
        {
            Unknown,
            UnknownMethod,
            InvalidMessageType,
            WrongMethodName,
            BadSequenceID,
            MissingResult,
            InternalError,
            ProtocolError
        }

        public TApplicationException(ExceptionType type, string message) : base(message)
        {
            Type = type;
        }

        public ExceptionType Type { get; }

        public static TApplicationException Read(TProtocol iprot)
        {
            string message = null;
            var type = ExceptionType.Unknown;
            iprot.ReadStructBegin();
            while (true)
            {
                var field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) break;
                if (field.ID == 1 && field.Type == TType.String) message = iprot.ReadString();
                else if (field.ID == 2 && field.Type == TType.I32) type = (ExceptionType) iprot.ReadI32();
                else TProtocolUtil.Skip(iprot, field.Type);
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
            return new TApplicationException(type, message);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("TApplicationException"));
            if (!string.IsNullOrEmpty(Message))
            {
                oprot.WriteFieldBegin(new TField("message", TType.String, 1));
                oprot.WriteString(Message);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("type", TType.I32, 2));
            oprot.WriteI32((int) Type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}

namespace Thrift.Collections
{
    /// <summary>The set type of generated code.</summary>
    public class THashSet<T> : System.Collections.Generic.HashSet<T>
    {
    }
}
