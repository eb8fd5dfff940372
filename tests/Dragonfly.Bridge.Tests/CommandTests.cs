/*
 * Checks the commands built by DragonflyCommandConstructor and the two-way type mapping in
 * DragonflyMessageConvert. The Commands data set feeds a theory that requires each IoT command to
 * be SmallHardware, with a JSON body whose type field names the command and whose data field is an
 * object. A separate fact covers commands that carry values. An inline-data theory round-trips
 * each message type through its native counterpart.
 */
using System;
using System.Collections.Generic;
using Com.Obberex.IoT.Dragonfly.Bridge;
using Com.Obberex.IoT.Dragonfly.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dragonfly.Bridge.Tests
{
  public class CommandTests
  {
    /// <summary>
    /// The type name does not always follow the builder name: OpenMember gives FACE_AUTH and
    /// TakeOrder gives BOOKING. Both cancel commands share CANCEL and differ only in data.physical.
    /// </summary>
    public static IEnumerable<object[]> Commands()
    {
      yield return new object[] {DragonflyCommandConstructor.Pay(new FsPay()), "PAY"};
      yield return new object[] {DragonflyCommandConstructor.Pay(new HkPay()), "PAY"};
      yield return new object[] {DragonflyCommandConstructor.OpenMember(new FsPay()), "FACE_AUTH"};
      yield return new object[] {DragonflyCommandConstructor.MemberRecharge(new MemberPay()), "MEMBER_RECHARGE"};
      yield return new object[] {DragonflyCommandConstructor.MemberRecharge(new HkIoTMemberRecharge()), "MEMBER_RECHARGE"};
      yield return new object[] {DragonflyCommandConstructor.MemberPay(new MemberPay()), "MEMBER_PAY"};
      yield return new object[] {DragonflyCommandConstructor.UploadApplicationInfo(new FsApplicationInfo()), "UPLOAD_DEVICE_INFO"};
      yield return new object[] {DragonflyCommandConstructor.GoBack(), "GO_BACK"};
      yield return new object[] {DragonflyCommandConstructor.MemberMessage(new FsApplicationInfo()), "MEMBER_MESSAGE"};
      yield return new object[] {DragonflyCommandConstructor.SettlementOrder(new HkIoTSettlementOrder()), "SETTLEMENT_ORDER"};
      yield return new object[] {DragonflyCommandConstructor.TakeOrder(new FsBookingOrder()), "BOOKING"};
      yield return new object[] {DragonflyCommandConstructor.ConnectionCheckCommand, "CONNECTION_TEST"};
      yield return new object[] {DragonflyCommandConstructor.PhysicalCancelCommand, "CANCEL"};
      yield return new object[] {DragonflyCommandConstructor.AttemptCancelCommand, "CANCEL"};
    }

    [Theory]
    [MemberData(nameof(Commands))]
    public void IoTCommandsCarryTheirTypeNameAndPayload(DragonflyCommand command, string type)
    {
      Assert.Equal(DragonflyMessageType.SmallHardware, command.MessageType);
      // Content that is not JSON makes JObject.Parse throw, which fails the case.
      var content = JObject.Parse(command.Content);
      Assert.Equal(type, (string) content["type"]);
      Assert.Equal(JTokenType.Object, content["data"].Type);
    }

    [Fact]
    public void ValuedCommandsCarryTheirValues()
    {
      // TakeOrderResult(3) must yield type BOOKING_SUCCESS with data.count 3 and data.status true.
      var result = JObject.Parse(DragonflyCommandConstructor.TakeOrderResult(3).Content);
      Assert.Equal(("BOOKING_SUCCESS", 3, true), ((string) result["type"], (int) result["data"]["count"], (bool) result["data"]["status"]));
      Assert.True((bool) JObject.Parse(DragonflyCommandConstructor.PhysicalCancelCommand.Content)["data"]["physical"]);
      Assert.False((bool) JObject.Parse(DragonflyCommandConstructor.AttemptCancelCommand.Content)["data"]["physical"]);

      // QtPay uses another shape: a content object holding bizNo and totalAmount as a string, so
      // 9.5m becomes "9.50".
      var pay = JObject.Parse(DragonflyCommandConstructor.QtPay("B-1", 9.5m).Content);
      Assert.Equal(("B-1", "9.50"), ((string) pay["content"]["bizNo"], (string) pay["content"]["totalAmount"]));

      // SettingsCommand is a ServerPush with empty content, and FaceScanCommand is a ListenFace.
      Assert.Equal((DragonflyMessageType.ServerPush, ""), (DragonflyCommandConstructor.SettingsCommand.MessageType,
        DragonflyCommandConstructor.SettingsCommand.Content));
      Assert.Equal(DragonflyMessageType.ListenFace, DragonflyCommandConstructor.FaceScanCommand.MessageType);
    }

    [Theory]
    [InlineData(DragonflyMessageType.PrintQRCode, DragonflyNativeMessageType.CmdPrintBarcode)]
    [InlineData(DragonflyMessageType.LedText, DragonflyNativeMessageType.CmdLedText)]
    [InlineData(DragonflyMessageType.ListenFace, DragonflyNativeMessageType.CmdListenFace)]
    [InlineData(DragonflyMessageType.ServerPush, DragonflyNativeMessageType.CmdCustomize)]
    [InlineData(DragonflyMessageType.ReadCard, DragonflyNativeMessageType.CmdReadCard)]
    [InlineData(DragonflyMessageType.SmallHardware, DragonflyNativeMessageType.CmdShortJson)]
    [InlineData(DragonflyMessageType.HardwareCommand, DragonflyNativeMessageType.CmdLongJson)]
    [InlineData(DragonflyMessageType.UnknownCommand, DragonflyNativeMessageType.Unknown)]
    public void MessageTypesConvertBothWays(DragonflyMessageType type, DragonflyNativeMessageType native)
    {
      Assert.Equal(native, DragonflyMessageConvert.ConvertToDragonflyNativeMessageType(type));
      Assert.Equal(type, DragonflyMessageConvert.ConvertToDragonflyMessageType(native));
      // A value outside either enum (99) falls back to Unknown or UnknownCommand in both
      // directions. Every case repeats this check.
      Assert.Equal(DragonflyNativeMessageType.Unknown, DragonflyMessageConvert.ConvertToDragonflyNativeMessageType((DragonflyMessageType) 99));
      Assert.Equal(DragonflyMessageType.UnknownCommand, DragonflyMessageConvert.ConvertToDragonflyMessageType((DragonflyNativeMessageType) 99));
    }
  }
}
