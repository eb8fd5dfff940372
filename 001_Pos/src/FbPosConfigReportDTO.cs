/*
 * Carries display settings for a scale as a Thrift struct with three fields: two booleans and a
 * unit string. Property setters mark __isset entries. Write sends a boolean whenever its flag is
 * set and the string only when it is both flagged and not null. Read fills properties by field ID
 * and skips anything unexpected, and ToString prints the same subset Write would send.
 */
using System;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosConfigReportDTO : TBase
{
  private bool _showScaleWeightNumber;
  private string _scaleWeightUnit;
  /// <summary>
  /// Wire field 3, a Bool. When it was never assigned, it reads false and is left out by Write.
  /// </summary>
  private bool _customeAlwaysShowScale;

  public bool ShowScaleWeightNumber
  {
    get
    {
      return _showScaleWeightNumber;
    }
    set
    {
      __isset.showScaleWeightNumber = true;
      this._showScaleWeightNumber = value;
    }
  }

  public string ScaleWeightUnit
  {
    get
    {
      return _scaleWeightUnit;
    }
    set
    {
      __isset.scaleWeightUnit = true;
      this._scaleWeightUnit = value;
    }
  }

  public bool CustomeAlwaysShowScale
  {
    get
    {
      return _customeAlwaysShowScale;
    }
    set
    {
      __isset.customeAlwaysShowScale = true;
      this._customeAlwaysShowScale = value;
    }
  }


  /// <summary>
  /// The only record of which fields were assigned. Without it a false boolean could not be told
  /// apart from one never set.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool showScaleWeightNumber;
    public bool scaleWeightUnit;
    public bool customeAlwaysShowScale;
  }

  public FbPosConfigReportDTO() {
  }

  /// <summary>
  /// Reads until the Stop marker. A field with the right ID but the wrong type is skipped and its
  /// flag stays as it was.
  /// </summary>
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
            if (field.Type == TType.Bool) {
              ShowScaleWeightNumber = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A string read here sets the flag even if the sender wrote an empty string.
            if (field.Type == TType.String) {
              ScaleWeightUnit = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool) {
              CustomeAlwaysShowScale = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any ID other than 1 to 3 is skipped, so input carrying extra fields still parses.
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
  /// Emits the flagged fields in ID order, then the Stop marker that Read's loop waits for.
  /// </summary>
  public void Write(TProtocol oprot) {
    oprot.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("FbPosConfigReportDTO");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.showScaleWeightNumber) {
        field.Name = "showScaleWeightNumber";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(ShowScaleWeightNumber);
        oprot.WriteFieldEnd();
      }
      // Setting ScaleWeightUnit = null still sets the flag; this null check keeps Write from
      // passing null to WriteString.
      if (ScaleWeightUnit != null && __isset.scaleWeightUnit) {
        field.Name = "scaleWeightUnit";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ScaleWeightUnit);
        oprot.WriteFieldEnd();
      }
      if (__isset.customeAlwaysShowScale) {
        field.Name = "customeAlwaysShowScale";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(CustomeAlwaysShowScale);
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
  /// Output looks like "FbPosConfigReportDTO(ShowScaleWeightNumber: True)" when only that field was
  /// set; booleans print as True or False.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosConfigReportDTO(");
    bool __first = true;
    if (__isset.showScaleWeightNumber) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ShowScaleWeightNumber: ");
      __sb.Append(ShowScaleWeightNumber);
    }
    if (ScaleWeightUnit != null && __isset.scaleWeightUnit) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ScaleWeightUnit: ");
      __sb.Append(ScaleWeightUnit);
    }
    if (__isset.customeAlwaysShowScale) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("CustomeAlwaysShowScale: ");
      __sb.Append(CustomeAlwaysShowScale);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
