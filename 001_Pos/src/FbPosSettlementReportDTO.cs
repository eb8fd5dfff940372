/*
 * Thrift struct for the settlement report, with seven fields that are each tracked by a presence
 * flag in __isset. Every setter raises its field's flag. Write sends only the flagged fields, in
 * ID order 1 to 7, and then a stop marker. Read takes fields by ID until it meets the stop marker
 * and assigns them through the setters, so the flags get set. ToString lists only the flagged
 * fields.
 */
using System;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosSettlementReportDTO : TBase
{
  /// <summary>
  /// When flags are off, the defaults 0, false and enum 0 look the same as real values. Only
  /// __isset tells a value that was set apart from one that was never assigned.
  /// </summary>
  private double _actuallyAmount;
  private double _discountAmount;
  private bool _isMemberCharge;
  private double _discountValue;
  private FbPosSettlementReportType _settlementReportType;
  private bool _settlementPageShowMemberBalanceDiscout;
  private double _shouldTotalAmount;

  public double ActuallyAmount
  {
    get
    {
      return _actuallyAmount;
    }
    set
    {
      // Any assignment marks the field as present, even zero. For example, DiscountAmount = 0
      // still makes Write send field 2 with the value 0.0.
      __isset.actuallyAmount = true;
      this._actuallyAmount = value;
    }
  }

  public double DiscountAmount
  {
    get
    {
      return _discountAmount;
    }
    set
    {
      __isset.discountAmount = true;
      this._discountAmount = value;
    }
  }

  public bool IsMemberCharge
  {
    get
    {
      return _isMemberCharge;
    }
    set
    {
      __isset.isMemberCharge = true;
      this._isMemberCharge = value;
    }
  }

  public double DiscountValue
  {
    get
    {
      return _discountValue;
    }
    set
    {
      __isset.discountValue = true;
      this._discountValue = value;
    }
  }

  /// <summary>
  /// On the wire this enum travels as a 32-bit integer, field ID 5.
  /// </summary>
  public FbPosSettlementReportType SettlementReportType
  {
    get
    {
      return _settlementReportType;
    }
    set
    {
      __isset.settlementReportType = true;
      this._settlementReportType = value;
    }
  }

  public bool SettlementPageShowMemberBalanceDiscout
  {
    get
    {
      return _settlementPageShowMemberBalanceDiscout;
    }
    set
    {
      __isset.settlementPageShowMemberBalanceDiscout = true;
      this._settlementPageShowMemberBalanceDiscout = value;
    }
  }

  public double ShouldTotalAmount
  {
    get
    {
      return _shouldTotalAmount;
    }
    set
    {
      __isset.shouldTotalAmount = true;
      this._shouldTotalAmount = value;
    }
  }


  /// <summary>
  /// The flags are public. Clearing one by hand drops that field from Write and ToString but leaves
  /// the stored value in place.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool actuallyAmount;
    public bool discountAmount;
    public bool isMemberCharge;
    public bool discountValue;
    public bool settlementReportType;
    public bool settlementPageShowMemberBalanceDiscout;
    public bool shouldTotalAmount;
  }

  /// <summary>
  /// A new instance has every flag off, so Write on it sends only the struct header and a stop
  /// marker.
  /// </summary>
  public FbPosSettlementReportDTO() {
  }

  public void Read (TProtocol iprot)
  {
    // Depth tracking guards against nesting that goes too deep. The finally block lowers the depth
    // again even when reading throws.
    iprot.IncrementRecursionDepth();
    try
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker closes the struct, and it is the only way out of this loop.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The wire type is checked before the value is read. If field 1 arrives with any other
            // type it is skipped, so its value and flag stay as they were.
            if (field.Type == TType.Double) {
              ActuallyAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Double) {
              DiscountAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool) {
              IsMemberCharge = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              DiscountValue = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              // The integer is cast straight to the enum without checking it against the declared
              // members.
              SettlementReportType = (FbPosSettlementReportType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              SettlementPageShowMemberBalanceDiscout = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              ShouldTotalAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped, so extra fields from a sender with a wider struct do
          // not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every field, whether read or skipped, is closed before the next field header is read.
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
      TStruct struc = new TStruct("FbPosSettlementReportDTO");
      oprot.WriteStructBegin(struc);
      // A single TField object is reused for all fields, with Name, Type and ID overwritten before
      // each write.
      TField field = new TField();
      // For example, if only ActuallyAmount = 12.5 and IsMemberCharge = true are set, Write sends
      // field 1 as a Double 12.5, then field 3 as a Bool true, then the stop marker.
      if (__isset.actuallyAmount) {
        field.Name = "actuallyAmount";
        field.Type = TType.Double;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ActuallyAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.discountAmount) {
        field.Name = "discountAmount";
        field.Type = TType.Double;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DiscountAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.isMemberCharge) {
        field.Name = "isMemberCharge";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsMemberCharge);
        oprot.WriteFieldEnd();
      }
      if (__isset.discountValue) {
        field.Name = "discountValue";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DiscountValue);
        oprot.WriteFieldEnd();
      }
      if (__isset.settlementReportType) {
        field.Name = "settlementReportType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)SettlementReportType);
        oprot.WriteFieldEnd();
      }
      if (__isset.settlementPageShowMemberBalanceDiscout) {
        field.Name = "settlementPageShowMemberBalanceDiscout";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(SettlementPageShowMemberBalanceDiscout);
        oprot.WriteFieldEnd();
      }
      if (__isset.shouldTotalAmount) {
        field.Name = "shouldTotalAmount";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ShouldTotalAmount);
        oprot.WriteFieldEnd();
      }
      // Without this marker the reader's loop would never end.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    finally
    {
      oprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// For the example above this gives "FbPosSettlementReportDTO(ActuallyAmount: 12.5,
  /// IsMemberCharge: True)". Doubles are formatted with the current culture.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosSettlementReportDTO(");
    bool __first = true;
    if (__isset.actuallyAmount) {
      // The __first flag puts a separator only before the second and later entries, so a struct
      // with no flags set gives "FbPosSettlementReportDTO()".
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ActuallyAmount: ");
      __sb.Append(ActuallyAmount);
    }
    if (__isset.discountAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("DiscountAmount: ");
      __sb.Append(DiscountAmount);
    }
    if (__isset.isMemberCharge) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("IsMemberCharge: ");
      __sb.Append(IsMemberCharge);
    }
    if (__isset.discountValue) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("DiscountValue: ");
      __sb.Append(DiscountValue);
    }
    if (__isset.settlementReportType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SettlementReportType: ");
      // The enum is appended through its ToString: the member name when it is defined, otherwise
      // the number.
      __sb.Append(SettlementReportType);
    }
    if (__isset.settlementPageShowMemberBalanceDiscout) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SettlementPageShowMemberBalanceDiscout: ");
      __sb.Append(SettlementPageShowMemberBalanceDiscout);
    }
    if (__isset.shouldTotalAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ShouldTotalAmount: ");
      __sb.Append(ShouldTotalAmount);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
