/*
 * Carries one member record (a QR code string, a name, a phone string, a double named Balanbce and
 * a FbPosMemberReportType value) and converts it to and from a Thrift protocol stream. Each
 * property setter raises a matching flag in __isset, and Read, Write and ToString all depend on
 * those flags. Write sends a field only when it is flagged, and the three strings must also be
 * non-null. Read assigns through the setters, so every field it decodes ends up flagged. ToString
 * prints exactly the fields Write would send.
 */
using System;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosMemberReportDTO : TBase
{
  private string _memberQrCodeStr;
  private string _name;
  private string _memberPhone;
  private double _balanbce;
  private FbPosMemberReportType _memberReportType;

  public string MemberQrCodeStr
  {
    get
    {
      return _memberQrCodeStr;
    }
    set
    {
      __isset.memberQrCodeStr = true;
      this._memberQrCodeStr = value;
    }
  }

  public string Name
  {
    get
    {
      return _name;
    }
    set
    {
      __isset.name = true;
      this._name = value;
    }
  }

  public string MemberPhone
  {
    get
    {
      return _memberPhone;
    }
    set
    {
      __isset.memberPhone = true;
      this._memberPhone = value;
    }
  }

  public double Balanbce
  {
    get
    {
      return _balanbce;
    }
    set
    {
      __isset.balanbce = true;
      this._balanbce = value;
    }
  }

  public FbPosMemberReportType MemberReportType
  {
    get
    {
      return _memberReportType;
    }
    set
    {
      __isset.memberReportType = true;
      this._memberReportType = value;
    }
  }


  /// <summary>
  /// Public flags that record which properties were assigned. Each setter sets its flag and nothing
  /// in the class clears one, so a caller who wants a field left out of Write must reset the flag
  /// directly.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool memberQrCodeStr;
    public bool name;
    public bool memberPhone;
    public bool balanbce;
    public bool memberReportType;
  }

  public FbPosMemberReportDTO() {
  }

  /// <summary>
  /// Decodes fields until the Stop marker, matching each by ID and checking its wire type. An
  /// unknown ID or a type mismatch is skipped rather than treated as an error, so extra fields from
  /// a peer don't stop decoding. Nothing is reset first, so fields that never arrive keep their
  /// previous values and flags.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    // Paired with the decrement in finally, so the protocol's depth count stays balanced even when
    // a read throws partway.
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
            if (field.Type == TType.String) {
              MemberQrCodeStr = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              MemberPhone = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              Balanbce = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              // A C# enum cast does not check the range, so an integer with no named member is
              // kept as is and later written back and printed as a bare number.
              MemberReportType = (FbPosMemberReportType)iprot.ReadI32();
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

  /// <summary>
  /// Writes the flagged fields in ID order 1 to 5, reusing one TField for every header, then the
  /// Stop marker that ends the reader's loop.
  /// </summary>
  public void Write(TProtocol oprot) {
    oprot.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("FbPosMemberReportDTO");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A string property set to null is flagged but left out here, so the reader sees the field
      // as absent rather than empty.
      if (MemberQrCodeStr != null && __isset.memberQrCodeStr) {
        field.Name = "memberQrCodeStr";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MemberQrCodeStr);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (MemberPhone != null && __isset.memberPhone) {
        field.Name = "memberPhone";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MemberPhone);
        oprot.WriteFieldEnd();
      }
      // Value types have no null check, so a flagged 0 is still written.
      if (__isset.balanbce) {
        field.Name = "balanbce";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Balanbce);
        oprot.WriteFieldEnd();
      }
      if (__isset.memberReportType) {
        field.Name = "memberReportType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MemberReportType);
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
  /// Builds a one-line description, and __first suppresses the separator before the first printed
  /// field. With only Name = "X" and Balanbce = 2.5 set, the result is FbPosMemberReportDTO(Name:
  /// X, Balanbce: 2.5), with the number formatted in the current culture.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosMemberReportDTO(");
    bool __first = true;
    if (MemberQrCodeStr != null && __isset.memberQrCodeStr) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("MemberQrCodeStr: ");
      __sb.Append(MemberQrCodeStr);
    }
    if (Name != null && __isset.name) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Name: ");
      __sb.Append(Name);
    }
    if (MemberPhone != null && __isset.memberPhone) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("MemberPhone: ");
      __sb.Append(MemberPhone);
    }
    if (__isset.balanbce) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Balanbce: ");
      __sb.Append(Balanbce);
    }
    if (__isset.memberReportType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("MemberReportType: ");
      __sb.Append(MemberReportType);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
