/*
 * Describes one goods line as a Thrift struct with 14 fields: identifying strings, six double
 * amounts, member-price data, a valuation type, an image string and a boolean flag. Every property
 * setter marks its __isset entry. Write sends value fields whenever flagged and string fields only
 * when they are also not null. Read fills fields by ID and skips mismatched or unknown ones.
 * ToString prints the same subset Write sends. Other structs, such as FbPosCashierReportDTO, nest
 * this one, so its Read and Write run inside theirs and share the protocol's recursion count.
 */
using System;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosGoodsDTO : TBase
{
  /// <summary>
  /// Wire fields 1 to 4 are strings. A setter marks the field even when the value is null.
  /// </summary>
  private string _name;
  private string _goodsId;
  private string _skuGuid;
  private string _unit;
  /// <summary>
  /// Wire fields 5 to 10 are doubles. Each is sent whenever flagged, so an assigned 0 goes on the
  /// wire but an unassigned one does not.
  /// </summary>
  private double _singleRealSaleAmount;
  private double _singleShouldSaleAmount;
  private double _quantity;
  private double _totalAmount;
  private double _shouldTotalAmount;
  private double _memberPrice;
  /// <summary>
  /// Wire field 11, a Bool. When never set, it reads false and is omitted.
  /// </summary>
  private bool _isMemberPrice;
  /// <summary>
  /// Wire field 12, filled by casting a raw I32 without checking it against the enum's named
  /// values.
  /// </summary>
  private FbPosMerchandiseValuationType _valuationType;
  /// <summary>
  /// Wire field 13, a string sent only when it is flagged and not null.
  /// </summary>
  private string _goodsImage;
  /// <summary>
  /// Wire field 14, a Bool handled like field 11.
  /// </summary>
  private bool _isResort;

  /// <summary>
  /// Assigning Name, even to null or an empty string, marks it as set. Only a null Name is left out
  /// by Write.
  /// </summary>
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

  public string GoodsId
  {
    get
    {
      return _goodsId;
    }
    set
    {
      __isset.goodsId = true;
      this._goodsId = value;
    }
  }

  public string SkuGuid
  {
    get
    {
      return _skuGuid;
    }
    set
    {
      __isset.skuGuid = true;
      this._skuGuid = value;
    }
  }

  public string Unit
  {
    get
    {
      return _unit;
    }
    set
    {
      __isset.unit = true;
      this._unit = value;
    }
  }

  public double SingleRealSaleAmount
  {
    get
    {
      return _singleRealSaleAmount;
    }
    set
    {
      __isset.singleRealSaleAmount = true;
      this._singleRealSaleAmount = value;
    }
  }

  public double SingleShouldSaleAmount
  {
    get
    {
      return _singleShouldSaleAmount;
    }
    set
    {
      __isset.singleShouldSaleAmount = true;
      this._singleShouldSaleAmount = value;
    }
  }

  /// <summary>
  /// Stored as a double, so fractional quantities pass through unchanged.
  /// </summary>
  public double Quantity
  {
    get
    {
      return _quantity;
    }
    set
    {
      __isset.quantity = true;
      this._quantity = value;
    }
  }

  public double TotalAmount
  {
    get
    {
      return _totalAmount;
    }
    set
    {
      __isset.totalAmount = true;
      this._totalAmount = value;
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

  public double MemberPrice
  {
    get
    {
      return _memberPrice;
    }
    set
    {
      __isset.memberPrice = true;
      this._memberPrice = value;
    }
  }

  public bool IsMemberPrice
  {
    get
    {
      return _isMemberPrice;
    }
    set
    {
      __isset.isMemberPrice = true;
      this._isMemberPrice = value;
    }
  }

  public FbPosMerchandiseValuationType ValuationType
  {
    get
    {
      return _valuationType;
    }
    set
    {
      __isset.valuationType = true;
      this._valuationType = value;
    }
  }

  public string GoodsImage
  {
    get
    {
      return _goodsImage;
    }
    set
    {
      __isset.goodsImage = true;
      this._goodsImage = value;
    }
  }

  public bool IsResort
  {
    get
    {
      return _isResort;
    }
    set
    {
      __isset.isResort = true;
      this._isResort = value;
    }
  }


  /// <summary>
  /// One flag per property. Value-type fields cannot be null, so these flags are the only way to
  /// tell a value that was never set from 0 or false. Setting a flag here directly makes Write send
  /// whatever the backing field holds.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool name;
    public bool goodsId;
    public bool skuGuid;
    public bool unit;
    public bool singleRealSaleAmount;
    public bool singleShouldSaleAmount;
    public bool quantity;
    public bool totalAmount;
    public bool shouldTotalAmount;
    public bool memberPrice;
    public bool isMemberPrice;
    public bool valuationType;
    public bool goodsImage;
    public bool isResort;
  }

  public FbPosGoodsDTO() {
  }

  /// <summary>
  /// Reads fields until the Stop marker. Fields may arrive in any order, since each one is
  /// dispatched by its ID. Assignments go through the setters, so each field read also sets its
  /// flag.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    // Counts nesting depth against the protocol's limit. The finally block undoes the count even
    // when a read throws.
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
            // Each case checks the wire type before reading. A field with ID 1 but a non-String
            // type is skipped, leaving Name and its flag as they were.
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              GoodsId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              SkuGuid = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Unit = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // A double sent as another type, such as an I32, is skipped rather than converted, so
            // SingleRealSaleAmount keeps its old value.
            if (field.Type == TType.Double) {
              SingleRealSaleAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              SingleShouldSaleAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              Quantity = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Double) {
              TotalAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Double) {
              ShouldTotalAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Double) {
              MemberPrice = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Bool) {
              IsMemberPrice = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            // An out-of-range number still becomes a ValuationType value through the cast.
            if (field.Type == TType.I32) {
              ValuationType = (FbPosMerchandiseValuationType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.String) {
              GoodsImage = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.Bool) {
              IsResort = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so input with extra fields still parses.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every handled or skipped field, before the next header is read.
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
  /// Emits flagged fields in ID order from 1 to 14, then the Stop marker that ends Read's loop.
  /// </summary>
  public void Write(TProtocol oprot) {
    oprot.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("FbPosGoodsDTO");
      oprot.WriteStructBegin(struc);
      // A single TField is reused for every field; each block sets Name, Type and ID before
      // writing.
      TField field = new TField();
      // Both checks are needed: the flag shows that Name was assigned, and the null check keeps a
      // null string from being written.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (GoodsId != null && __isset.goodsId) {
        field.Name = "goodsId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GoodsId);
        oprot.WriteFieldEnd();
      }
      if (SkuGuid != null && __isset.skuGuid) {
        field.Name = "skuGuid";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SkuGuid);
        oprot.WriteFieldEnd();
      }
      if (Unit != null && __isset.unit) {
        field.Name = "unit";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Unit);
        oprot.WriteFieldEnd();
      }
      if (__isset.singleRealSaleAmount) {
        field.Name = "singleRealSaleAmount";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(SingleRealSaleAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.singleShouldSaleAmount) {
        field.Name = "singleShouldSaleAmount";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(SingleShouldSaleAmount);
        oprot.WriteFieldEnd();
      }
      // For example, Quantity = 0 sends 0.0; a Quantity that was never set is left out, and a
      // reader then sees 0 with its flag false.
      if (__isset.quantity) {
        field.Name = "quantity";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Quantity);
        oprot.WriteFieldEnd();
      }
      if (__isset.totalAmount) {
        field.Name = "totalAmount";
        field.Type = TType.Double;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(TotalAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.shouldTotalAmount) {
        field.Name = "shouldTotalAmount";
        field.Type = TType.Double;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ShouldTotalAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.memberPrice) {
        field.Name = "memberPrice";
        field.Type = TType.Double;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(MemberPrice);
        oprot.WriteFieldEnd();
      }
      if (__isset.isMemberPrice) {
        field.Name = "isMemberPrice";
        field.Type = TType.Bool;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsMemberPrice);
        oprot.WriteFieldEnd();
      }
      if (__isset.valuationType) {
        field.Name = "valuationType";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        // Sent as the enum's underlying integer, the same I32 that Read casts back.
        oprot.WriteI32((int)ValuationType);
        oprot.WriteFieldEnd();
      }
      if (GoodsImage != null && __isset.goodsImage) {
        field.Name = "goodsImage";
        field.Type = TType.String;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GoodsImage);
        oprot.WriteFieldEnd();
      }
      if (__isset.isResort) {
        field.Name = "isResort";
        field.Type = TType.Bool;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsResort);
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
  /// Builds "FbPosGoodsDTO(...)" from the fields Write would send, separated by ", " after the
  /// first.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosGoodsDTO(");
    bool __first = true;
    if (Name != null && __isset.name) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Name: ");
      __sb.Append(Name);
    }
    if (GoodsId != null && __isset.goodsId) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("GoodsId: ");
      __sb.Append(GoodsId);
    }
    if (SkuGuid != null && __isset.skuGuid) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SkuGuid: ");
      __sb.Append(SkuGuid);
    }
    if (Unit != null && __isset.unit) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Unit: ");
      __sb.Append(Unit);
    }
    if (__isset.singleRealSaleAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SingleRealSaleAmount: ");
      // Append of a double formats it with the current culture, so separators can differ between
      // machines.
      __sb.Append(SingleRealSaleAmount);
    }
    if (__isset.singleShouldSaleAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SingleShouldSaleAmount: ");
      __sb.Append(SingleShouldSaleAmount);
    }
    if (__isset.quantity) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Quantity: ");
      __sb.Append(Quantity);
    }
    if (__isset.totalAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("TotalAmount: ");
      __sb.Append(TotalAmount);
    }
    if (__isset.shouldTotalAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ShouldTotalAmount: ");
      __sb.Append(ShouldTotalAmount);
    }
    if (__isset.memberPrice) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("MemberPrice: ");
      __sb.Append(MemberPrice);
    }
    if (__isset.isMemberPrice) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("IsMemberPrice: ");
      __sb.Append(IsMemberPrice);
    }
    if (__isset.valuationType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ValuationType: ");
      __sb.Append(ValuationType);
    }
    if (GoodsImage != null && __isset.goodsImage) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("GoodsImage: ");
      __sb.Append(GoodsImage);
    }
    if (__isset.isResort) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("IsResort: ");
      // Booleans print as True or False.
      __sb.Append(IsResort);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
