/*
 * Carries image-display settings as a Thrift struct: a size string, an integer speed, a list of
 * strings, an update-time string and a report type. Property setters mark __isset entries. Write
 * sends value fields whenever flagged and reference fields only when they are also not null. Read
 * fills fields by ID, rebuilding the list from its header count, and skips anything unexpected.
 * ToString prints the same subset Write sends.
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
public class FbPosDisplayImageReportDTO : TBase
{
  private string _size;
  /// <summary>
  /// Wire field 2, an I32. A value of 0 is sent only if the property was assigned.
  /// </summary>
  private int _swiperSpeed;
  /// <summary>
  /// Wire field 3, a list of strings. Its item order is kept as sent.
  /// </summary>
  private List<string> _imgList;
  private string _updateTimeStr;
  /// <summary>
  /// Filled by casting a raw I32, so it can hold numbers that the enum does not name.
  /// </summary>
  private FbPosDisplayImageReportType _displayImageReportType;

  public string Size
  {
    get
    {
      return _size;
    }
    set
    {
      __isset.size = true;
      this._size = value;
    }
  }

  public int SwiperSpeed
  {
    get
    {
      return _swiperSpeed;
    }
    set
    {
      __isset.swiperSpeed = true;
      this._swiperSpeed = value;
    }
  }

  public List<string> ImgList
  {
    get
    {
      return _imgList;
    }
    set
    {
      __isset.imgList = true;
      this._imgList = value;
    }
  }

  public string UpdateTimeStr
  {
    get
    {
      return _updateTimeStr;
    }
    set
    {
      __isset.updateTimeStr = true;
      this._updateTimeStr = value;
    }
  }

  public FbPosDisplayImageReportType DisplayImageReportType
  {
    get
    {
      return _displayImageReportType;
    }
    set
    {
      __isset.displayImageReportType = true;
      this._displayImageReportType = value;
    }
  }


  /// <summary>
  /// Tracks assignment per property. Reference fields also need to be not null for Write to send
  /// them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset
  {
    public bool size;
    public bool swiperSpeed;
    public bool imgList;
    public bool updateTimeStr;
    public bool displayImageReportType;
  }

  public FbPosDisplayImageReportDTO() {
  }

  /// <summary>
  /// Reads until the Stop marker. It only assigns, so on a reused object fields absent from the
  /// input keep their earlier values and flags.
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
            if (field.Type == TType.String) {
              Size = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              SwiperSpeed = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any previous one. A header count of 0 gives an empty list
                // that is flagged as set.
                ImgList = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2;
                  // Each element is read as a plain string; the loop runs exactly the number of
                  // times given in the list header.
                  _elem2 = iprot.ReadString();
                  ImgList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              UpdateTimeStr = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              DisplayImageReportType = (FbPosDisplayImageReportType)iprot.ReadI32();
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
      TStruct struc = new TStruct("FbPosDisplayImageReportDTO");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The flag alone is not enough here, because Size = null sets it too.
      if (Size != null && __isset.size) {
        field.Name = "size";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Size);
        oprot.WriteFieldEnd();
      }
      // Written whenever flagged, zero included.
      if (__isset.swiperSpeed) {
        field.Name = "swiperSpeed";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SwiperSpeed);
        oprot.WriteFieldEnd();
      }
      if (ImgList != null && __isset.imgList) {
        field.Name = "imgList";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header records element type String and the item count. For example, with 3 images,
          // 3 strings follow it.
          oprot.WriteListBegin(new TList(TType.String, ImgList.Count));
          foreach (string _iter3 in ImgList)
          {
            oprot.WriteString(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (UpdateTimeStr != null && __isset.updateTimeStr) {
        field.Name = "updateTimeStr";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UpdateTimeStr);
        oprot.WriteFieldEnd();
      }
      if (__isset.displayImageReportType) {
        field.Name = "displayImageReportType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)DisplayImageReportType);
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
  /// Builds "FbPosDisplayImageReportDTO(...)" from the fields Write would send, separated by ", ".
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FbPosDisplayImageReportDTO(");
    bool __first = true;
    if (Size != null && __isset.size) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Size: ");
      __sb.Append(Size);
    }
    if (__isset.swiperSpeed) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("SwiperSpeed: ");
      __sb.Append(SwiperSpeed);
    }
    if (ImgList != null && __isset.imgList) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("ImgList: ");
      // Appending a List prints its type name rather than the image strings.
      __sb.Append(ImgList);
    }
    if (UpdateTimeStr != null && __isset.updateTimeStr) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("UpdateTimeStr: ");
      __sb.Append(UpdateTimeStr);
    }
    if (__isset.displayImageReportType) {
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("DisplayImageReportType: ");
      __sb.Append(DisplayImageReportType);
    }
    __sb.Append(")");
    return __sb.ToString();
  }

}
