/*
 * Builds commands for the Dragonfly bridge, each a message type plus string content. An IoT
 * command serializes a type and data object to JSON once, at construction, and is sent as a
 * SmallHardware command. The cancel command is one such IoT command.
 */
using Newtonsoft.Json;

namespace Com.Obberex.IoT.Dragonfly.Model
{
  /// <summary>Dragonfly指令：消息类型和内容</summary>
  public class DragonflyCommand
  {
    public DragonflyCommand(DragonflyMessageType messageType, string content)
    {
      MessageType = messageType;
      Content = content;
    }

    /// <summary>JSON短指令</summary>
    public DragonflyCommand(string content) : this(DragonflyMessageType.SmallHardware, content)
    {
    }

    public DragonflyMessageType MessageType { get; }

    public string Content { get; }
  }

  /// <summary>IoT指令，内容为FsIoTObjectCommand的JSON</summary>
  public class DragonflyIoTCommand : DragonflyCommand
  {
    public DragonflyIoTCommand(FsIoTObjectCommand command) : base(JsonConvert.SerializeObject(command))
    {
    }

    public static DragonflyIoTCommand CreateFbIoTCommand(FsIoTObjectCommand command)
    {
      return new DragonflyIoTCommand(command);
    }
  }

  /// <summary>取消指令，physical为true时为实体按键取消</summary>
  public class DragonflyCancelCommand : DragonflyIoTCommand
  {
    /// <summary>
    /// When physical is true, the content becomes {"type":"CANCEL","data":{"physical":true}}.
    /// </summary>
    public DragonflyCancelCommand(bool physical) : base(new FsIoTObjectCommand("CANCEL", new {physical}))
    {
    }
  }

  public class FsIoTObjectCommand
  {
    public FsIoTObjectCommand(string type, object data)
    {
      Type = type;
      Data = data;
    }

    /// <summary>
    /// These JsonProperty names fix the lower-case keys in the serialized JSON.
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; }

    [JsonProperty("data")]
    public object Data { get; }
  }

  public class QtIoTJsonObject
  {
    [JsonProperty("target")]
    public string Target { get; set; }

    [JsonProperty("content")]
    public object Content { get; set; }
  }

  public class QtPayCommand
  {
    [JsonProperty("bizNo")]
    public string BizNo { get; set; }

    /// <summary>
    /// The amount is carried as a string.
    /// </summary>
    [JsonProperty("totalAmount")]
    public string TotalAmount { get; set; }
  }
}
