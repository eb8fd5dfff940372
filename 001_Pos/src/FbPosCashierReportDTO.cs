/*
 * Carries a cashier report as a Thrift struct: one goods item, a goods list, two pay totals, a
 * report type, a page discount and a boolean flag. Each property setter marks its entry in
 * __isset. Write sends only the flagged fields, and for Goods and GoodsList only when they are not
 * null. Read fills the properties by field ID, which sets the same flags, and ToString prints the
 * same subset. Field IDs 1 to 7 and their wire types must match on both ends, because Read quietly
 * skips any field whose ID or type it does not expect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FbPosCashierReportDTO : TBase
{
  /// <summary>
  /// Wire field 1, a nested FbPosGoodsDTO struct read and written through that class's own Read and
  /// Write.
  /// </summary>
  private FbPosGoodsDTO _goods;
  private List<FbPosGoodsDTO> _goodsList;
  private double _realPayTotalAmount;
  /// <summary>
  /// Filled from a raw I32 by a cast, so it can hold a number that the enum does not name.
  /// </summary>
  private FbPosCashierReportType _cashierReportType;
  private double _cashierPageDiscount;
  private bool _cashierPageShowMemberBalanceDiscout;
  private double _shouldPayTotalAmount;

  /// <summary>
  /// Assigning any value, even null, marks the property as set. Write still leaves out a null Goods
  /// because it checks both the flag and the reference.
  /// </summary>
  public FbPosGoodsDTO Goods
  {
    get
    {
      return _goods;
    }
    set
    {
      __isset.goods = true;
      this._goods = value;
    }
  }

  public List<FbPosGoodsDTO> GoodsList
  {
    get
    {
      return _goodsList;
    }
    set
    {
      __isset.goodsList = true;
      this._goodsList = value;
    }
  }

  public double RealPayTotalAmount
  {
    get
    {
      return _realPayTotalAmount;
    }
    set
    {
      __isset.realPayTotalAmount = true;
      this._realPayTotalAmount = value;
    }
  }

  public FbPosCashierReportType CashierReportType
  {
    get
    {
      return _cashierReportType;
    }
    set
    {
      __isset.cashierReportType = true;
      this._cashierReportType = value;
    }
  }

  public double CashierPageDiscount
  {
    get
    {
      return _cashierPageDiscount;
    }
    set
    {
      __isset.cashierPageDiscount = true;
      this._cashierPageDiscount = value;
    }
  }

  public bool CashierPageShowMemberBalanceDiscout
  {
    get
    {
      return _cashierPageShowMemberBalanceDiscout;
    }
    set
    {
      __isset.cashierPageShowMemberBalanceDiscout = true;
      this._cashierPageShowMemberBalanceDiscout = value;
    }
  }

  public double ShouldPayTotalAmount
  {
    get
    {
      return _shouldPayTotalAmount;
    }
    set
    {
      __isset.shouldPayTotalAmount = true;
      this._shouldPayTotalAmount = value;
    }
  }


  /// <summary>
  /// Records which properties were assigned. Value-type fields cannot be null, so this flag is the
  /// only way Write tells a field that was never set from one set to 0 or false. Writing to this
  /// public field directly changes what is sent without changing any value.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool goods;
    public bool goodsList;
    public bool realPayTotalAmount;
    public bool cashierReportType;
    public bool cashierPageDiscount;
    public bool cashierPageShowMemberBalanceDiscout;
    public bool shouldPayTotalAmount;
  }

  public FbPosCashierReportDTO() {
  }

  /// <summary>
  /// Reads fields until the Stop marker. It only assigns properties, so on a reused object any
  /// flags already set stay set for fields that are absent from the input.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    // Counts nesting depth against the protocol's limit; the finally block undoes the count even
    // when reading throws.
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
            // On a type mismatch the value is skipped rather than failing, which leaves Goods and
            // its flag untouched.
            if (field.Type == TType.Struct) {
              Goods = new FbPosGoodsDTO();
              Goods.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one. A count of 0 still yields an empty list
                // with its flag set.
                GoodsList = new List<FbPosGoodsDTO>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  FbPosGoodsDTO _elem2;
                  _elem2 = new FbPosGoodsDTO();
                  // Each element is read as a full nested struct, which raises the recursion depth
                  // by one more level.
                  _elem2.Read(iprot);
                  GoodsList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Double) {
              RealPayTotalAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              CashierReportType = (FbPosCashierReportType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              CashierPageDiscount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              CashierPageShowMemberBalanceDiscout = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              ShouldPayTotalAmount = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so input carrying extra fields still parses.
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
  /// Writes the flagged fields in ID order from 1 to 7, then the Stop marker that ends the loop in
  /// Read.
  /// </summary>
  public void Write(TProtocol oprot) {
    oprot.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("FbPosCashierReportDTO");
      oprot.WriteStructBegin(struc);
      // A single TField is reused; each block overwrites its Name, Type and ID before writing.
      TField field = new TField();
      if (Goods != null && __isset.goods) {
        field.Name = "goods";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Goods.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (GoodsList != null && __isset.goodsList) {
        field.Name = "goodsList";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The list header carries the element type and count ahead of the elements, and Read
          // relies on that count to know how many structs follow.
          oprot.WriteListBegin(new TList(TType.Struct, GoodsList.Count));
          foreach (FbPosGoodsDTO _iter3 in GoodsList)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Doubles are written whenever flagged, zero included. Setting RealPayTotalAmount = 0 sends
      // 0.0. An unset total is left out, and the reader then sees 0 with its flag false.
      if (__isset.realPayTotalAmount) {
        field.Name = "realPayTotalAmount";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RealPayTotalAmount);
        oprot.WriteFieldEnd();
      }
      if (__isset.cashierReportType) {
        field.Name = "cashierReportType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)CashierReportType);
        oprot.WriteFieldEnd();
      }
      if (__isset.cashierPageDiscount) {
        field.Name = "cashierPageDiscount";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CashierPageDiscount);
        oprot.WriteFieldEnd();
      }
      if (__isset.cashierPageShowMemberBalanceDiscout) {
        field.Name = "cashierPageShowMemberBalanceDiscout";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(CashierPageShowMemberBalanceDiscout);
        oprot.WriteFieldEnd();
      }
      if (__isset.shouldPayTotalAmount) {
        field.Name = "shouldPayTotalAmount";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(ShouldPayTotalAmount);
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
  /// Lists the fields Write would send, separated by ", " after the first, inside
  /// "FbPosCashierReportDTO(...)".
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosCashierReportDTO(");
    bool __first = true;
    if (Goods != null && __isset.goods) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Goods: ");
      __sb.Append(Goods== null ? "<null>" : Goods.ToString());
    }
    if (GoodsList != null && __isset.goodsList) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("GoodsList: ");
      // StringBuilder.Append of a List prints the list's type name, not its items.
      __sb.Append(GoodsList);
    }
    if (__isset.realPayTotalAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("RealPayTotalAmount: ");
      // Append of a double formats it with the current culture, so the decimal separator can
      // differ between machines.
      __sb.Append(RealPayTotalAmount);
    }
    if (__isset.cashierReportType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("CashierReportType: ");
      __sb.Append(CashierReportType);
    }
    if (__isset.cashierPageDiscount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("CashierPageDiscount: ");
      __sb.Append(CashierPageDiscount);
    }
    if (__isset.cashierPageShowMemberBalanceDiscout) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("CashierPageShowMemberBalanceDiscout: ");
      __sb.Append(CashierPageShowMemberBalanceDiscout);
    }
    if (__isset.shouldPayTotalAmount) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ShouldPayTotalAmount: ");
      __sb.Append(ShouldPayTotalAmount);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
