/*
 * Carries a time value and a report type as a Thrift struct with two fields. Property setters mark
 * __isset entries. Write sends each flagged field, Read fills fields by ID and skips mismatches,
 * and ToString prints what was set.
 */
using System;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosCurrentTimeReportDTO : TBase
{
  /// <summary>
  /// Wire field 1, a 64-bit integer passed through unchanged in both directions.
  /// </summary>
  private long _time;
  private FbPosCurrentTimeReportType _currentTimeReportType;

  public long Time
  {
    get
    {
      return _time;
    }
    set
    {
      __isset.time = true;
      this._time = value;
    }
  }

  public FbPosCurrentTimeReportType CurrentTimeReportType
  {
    get
    {
      return _currentTimeReportType;
    }
    set
    {
      __isset.currentTimeReportType = true;
      this._currentTimeReportType = value;
    }
  }


  /// <summary>
  /// Both fields are value types, so these flags alone decide whether Write sends them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool time;
    public bool currentTimeReportType;
  }

  public FbPosCurrentTimeReportDTO() {
  }

  public void Read (TProtocol iprot)
  {
    iprot.IncrementRecursionDepth();
    try
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I64) {
              Time = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // The raw I32 is cast without a check, so unnamed numbers are kept as they are.
              CurrentTimeReportType = (FbPosCurrentTimeReportType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    finally
    {
      iprot.DecrementRecursionDepth();
    }
  }

  public void Write(TProtocol oprot) {
    oprot.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("FbPosCurrentTimeReportDTO");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Sent whenever flagged, even when Time is 0. A Time that was never set is left out, and the
      // reader then keeps 0 with its flag false.
      if (__isset.time) {
        field.Name = "time";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time);
        oprot.WriteFieldEnd();
      }
      if (__isset.currentTimeReportType) {
        field.Name = "currentTimeReportType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)CurrentTimeReportType);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    finally
    {
      oprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// Prints only flagged fields; an object with nothing set prints "FbPosCurrentTimeReportDTO()".
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosCurrentTimeReportDTO(");
    bool __first = true;
    if (__isset.time) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Time: ");
      __sb.Append(Time);
    }
    if (__isset.currentTimeReportType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("CurrentTimeReportType: ");
      __sb.Append(CurrentTimeReportType);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
