/*
 * Defines an eight-call remote service for point-of-sale reports over Thrift: cashier, settlement,
 * member, current time, display image and config reports, a ping that returns a bool, and an
 * offline flag. On the calling side, Client writes each call as a Call message that wraps an _args
 * struct, then blocks until it has read the reply into the matching _result struct. On the serving
 * side, Processor reads one message, finds the handler by method name, decodes the _args, invokes
 * an ISync implementation and answers with a Reply or Exception message that echoes the request's
 * sequence id. Only PosPing_result carries a value; the other result structs are empty and serve
 * as completion acknowledgements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

public partial class FbPosReportService {
  /// <summary>
  /// Synchronous contract for the eight calls. Processor dispatches into an implementation of it,
  /// and Client implements it by forwarding each call over the wire. If a server-side
  /// implementation throws, the caller receives a TApplicationException of type InternalError
  /// instead.
  /// </summary>
  public interface ISync {
    void PosCashierReport(FbPosCashierReportDTO cashierReport);
    void PosSettlementReport(FbPosSettlementReportDTO settlementReport);
    void PosMemberReport(FbPosMemberReportDTO memberReport);
    void PosCurrentTimeReport(FbPosCurrentTimeReportDTO currentTimeReport);
    void PosDisplayImageReport(FbPosDisplayImageReportDTO displayImageReport);
    void PosConfigReport(FbPosConfigReportDTO configReport);
    bool PosPing();
    void PosIsOffLine(bool isOffLine);
  }

  /// <summary>
  /// Adds no members to ISync; Client is declared against this name.
  /// </summary>
  public interface Iface : ISync {
  }

  public partial class Client : IDisposable, Iface {
    /// <summary>
    /// Uses one protocol for both directions, so iprot_ and oprot_ refer to the same object.
    /// </summary>
    public Client(TProtocol prot) : this(prot, prot)
    {
    }

    /// <summary>
    /// Stores the protocols without checks. Every send_ method writes to oprot_ and every recv_
    /// method reads from iprot_, so both must stay open for as long as the client is used.
    /// </summary>
    public Client(TProtocol iprot, TProtocol oprot)
    {
      iprot_ = iprot;
      oprot_ = oprot;
    }

    protected TProtocol iprot_;
    protected TProtocol oprot_;
    /// <summary>
    /// Placed in the header of every Call message. Client's methods only read it, so each call
    /// sends its current value, which is zero by default. The recv_ methods do not compare the
    /// reply's SeqID with it, so replies are paired with requests only by arrival order.
    /// </summary>
    protected int seqid_;

    public TProtocol InputProtocol
    {
      get { return iprot_; }
    }
    public TProtocol OutputProtocol
    {
      get { return oprot_; }
    }


    #region " IDisposable Support "
    /// <summary>
    /// Makes a second Dispose call on the client do nothing.
    /// </summary>
    private bool _IsDisposed;

    // IDisposable
    public void Dispose()
    {
      Dispose(true);
    }
    

    /// <summary>
    /// When disposing is true, disposes both protocols. If the one-argument constructor was used,
    /// both fields hold the same protocol, so that object receives two Dispose calls in a row.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!_IsDisposed)
      {
        if (disposing)
        {
          if (iprot_ != null)
          {
            ((IDisposable)iprot_).Dispose();
          }
          if (oprot_ != null)
          {
            ((IDisposable)oprot_).Dispose();
          }
        }
      }
      // Set outside the inner checks, so a call with disposing false also marks the client
      // disposed, and later calls won't touch the protocols.
      _IsDisposed = true;
    }
    #endregion

    /// <summary>
    /// Blocking round trip: send_ writes and flushes the request, then recv_ waits for and consumes
    /// the reply. Calls must not interleave on the same protocols, because recv_ reads whatever
    /// message arrives next.
    /// </summary>
    public void PosCashierReport(FbPosCashierReportDTO cashierReport)
    {
      send_PosCashierReport(cashierReport);
      recv_PosCashierReport();

    }
    public void send_PosCashierReport(FbPosCashierReportDTO cashierReport)
    {
      // The header names the remote method, and the server's Processor looks up its handler by
      // this exact string.
      oprot_.WriteMessageBegin(new TMessage("PosCashierReport", TMessageType.Call, seqid_));
      PosCashierReport_args args = new PosCashierReport_args();
      args.CashierReport = cashierReport;
      // A null cashierReport is accepted: the args struct then omits field 1, and the server's
      // handler receives null.
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // Pushes buffered bytes out before recv_ blocks on the reply. Without it, a buffering
      // transport could hold the request while the client waits.
      oprot_.Transport.Flush();
    }

    public void recv_PosCashierReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      // An Exception-type reply carries a TApplicationException instead of a result struct, for
      // example the InternalError the server sends when its handler throws.
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        // Finishes the message before throwing, so the input stream starts at the next message
        // when the caller tries again.
        iprot_.ReadMessageEnd();
        throw x;
      }
      // The result struct has no fields, but reading it consumes the reply body up to its Stop
      // marker. Leaving those bytes unread would misalign the next call's read.
      PosCashierReport_result result = new PosCashierReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Same send-then-receive round trip as PosCashierReport, for a settlement report.
    /// </summary>
    public void PosSettlementReport(FbPosSettlementReportDTO settlementReport)
    {
      send_PosSettlementReport(settlementReport);
      recv_PosSettlementReport();

    }
    public void send_PosSettlementReport(FbPosSettlementReportDTO settlementReport)
    {
      oprot_.WriteMessageBegin(new TMessage("PosSettlementReport", TMessageType.Call, seqid_));
      PosSettlementReport_args args = new PosSettlementReport_args();
      args.SettlementReport = settlementReport;
      // A null settlementReport leaves field 1 out, and the server's handler then receives null.
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosSettlementReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // Reading the empty result still drains the reply, keeping the stream aligned for the next
      // call.
      PosSettlementReport_result result = new PosSettlementReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Round trip for a member report. Only the DTO's flagged fields travel, so properties never
    /// assigned on this side arrive unflagged on the server.
    /// </summary>
    public void PosMemberReport(FbPosMemberReportDTO memberReport)
    {
      send_PosMemberReport(memberReport);
      recv_PosMemberReport();

    }
    public void send_PosMemberReport(FbPosMemberReportDTO memberReport)
    {
      oprot_.WriteMessageBegin(new TMessage("PosMemberReport", TMessageType.Call, seqid_));
      PosMemberReport_args args = new PosMemberReport_args();
      // Assigning through the setter flags field 1 even when memberReport is null, but args.Write
      // still omits a null value.
      args.MemberReport = memberReport;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosMemberReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // As in the other void calls, the empty result only confirms the server finished the handler
      // without an exception.
      PosMemberReport_result result = new PosMemberReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Round trip for a current-time report; like every call here, it returns only after the
    /// server's reply has been read.
    /// </summary>
    public void PosCurrentTimeReport(FbPosCurrentTimeReportDTO currentTimeReport)
    {
      send_PosCurrentTimeReport(currentTimeReport);
      recv_PosCurrentTimeReport();

    }
    public void send_PosCurrentTimeReport(FbPosCurrentTimeReportDTO currentTimeReport)
    {
      oprot_.WriteMessageBegin(new TMessage("PosCurrentTimeReport", TMessageType.Call, seqid_));
      PosCurrentTimeReport_args args = new PosCurrentTimeReport_args();
      // The DTO is written as a nested struct, so its own Write decides which of its fields are
      // sent.
      args.CurrentTimeReport = currentTimeReport;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosCurrentTimeReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      PosCurrentTimeReport_result result = new PosCurrentTimeReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Round trip for a display-image report, following the same send, flush and receive order.
    /// </summary>
    public void PosDisplayImageReport(FbPosDisplayImageReportDTO displayImageReport)
    {
      send_PosDisplayImageReport(displayImageReport);
      recv_PosDisplayImageReport();

    }
    public void send_PosDisplayImageReport(FbPosDisplayImageReportDTO displayImageReport)
    {
      oprot_.WriteMessageBegin(new TMessage("PosDisplayImageReport", TMessageType.Call, seqid_));
      PosDisplayImageReport_args args = new PosDisplayImageReport_args();
      args.DisplayImageReport = displayImageReport;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosDisplayImageReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // Draining the empty result keeps the next message on iprot_ aligned.
      PosDisplayImageReport_result result = new PosDisplayImageReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Round trip for a config report; an Exception reply surfaces here as a thrown
    /// TApplicationException.
    /// </summary>
    public void PosConfigReport(FbPosConfigReportDTO configReport)
    {
      send_PosConfigReport(configReport);
      recv_PosConfigReport();

    }
    public void send_PosConfigReport(FbPosConfigReportDTO configReport)
    {
      oprot_.WriteMessageBegin(new TMessage("PosConfigReport", TMessageType.Call, seqid_));
      PosConfigReport_args args = new PosConfigReport_args();
      // A null configReport is omitted from the message, leaving the server's argument null.
      args.ConfigReport = configReport;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosConfigReport()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      PosConfigReport_result result = new PosConfigReport_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

    /// <summary>
    /// Returns the boolean produced by the server's PosPing implementation. An Exception reply, or
    /// a reply without a value, throws instead.
    /// </summary>
    public bool PosPing()
    {
      send_PosPing();
      return recv_PosPing();

    }
    public void send_PosPing()
    {
      oprot_.WriteMessageBegin(new TMessage("PosPing", TMessageType.Call, seqid_));
      // The args struct has no fields, so the message body is only a Stop marker.
      PosPing_args args = new PosPing_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public bool recv_PosPing()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      PosPing_result result = new PosPing_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // The flag is set only when the reply held field 0 with type Bool. An empty result struct
      // makes this method throw MissingResult rather than return false.
      if (result.__isset.success) {
        return result.Success;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "PosPing failed: unknown result");
    }

    /// <summary>
    /// Round trip that carries a single flag and returns nothing.
    /// </summary>
    public void PosIsOffLine(bool isOffLine)
    {
      send_PosIsOffLine(isOffLine);
      recv_PosIsOffLine();

    }
    public void send_PosIsOffLine(bool isOffLine)
    {
      oprot_.WriteMessageBegin(new TMessage("PosIsOffLine", TMessageType.Call, seqid_));
      PosIsOffLine_args args = new PosIsOffLine_args();
      // Assigning through the setter flags the value, so false is written explicitly rather than
      // left out.
      args.IsOffLine = isOffLine;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_PosIsOffLine()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // Reads the empty result only to consume the reply up to its Stop marker.
      PosIsOffLine_result result = new PosIsOffLine_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

  }
  /// <summary>
  /// Serving side: each Process call reads one request, routes it by method name to a handler that
  /// calls the ISync implementation, and writes the reply on the output protocol.
  /// </summary>
  public class Processor : TProcessor {
    public Processor(ISync iface)
    {
      iface_ = iface;
      // Each key must equal the method name the Client writes into its header; a name that is
      // missing here is answered with UnknownMethod.
      processMap_["PosCashierReport"] = PosCashierReport_Process;
      processMap_["PosSettlementReport"] = PosSettlementReport_Process;
      processMap_["PosMemberReport"] = PosMemberReport_Process;
      processMap_["PosCurrentTimeReport"] = PosCurrentTimeReport_Process;
      processMap_["PosDisplayImageReport"] = PosDisplayImageReport_Process;
      processMap_["PosConfigReport"] = PosConfigReport_Process;
      processMap_["PosPing"] = PosPing_Process;
      processMap_["PosIsOffLine"] = PosIsOffLine_Process;
    }

    /// <summary>
    /// Signature shared by every handler: the request's sequence id to echo back, the input
    /// protocol positioned just after the message header, and the output protocol for the reply.
    /// </summary>
    protected delegate void ProcessFunction(int seqid, TProtocol iprot, TProtocol oprot);
    private ISync iface_;
    /// <summary>
    /// Protected, so a subclass can add or replace handlers after the constructor has filled the
    /// map.
    /// </summary>
    protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

    /// <summary>
    /// Handles exactly one message. Returns true once a reply, normal or error, has been written,
    /// and false when an IOException surfaces, which a calling loop can treat as the end of the
    /// connection. Other exceptions propagate to the caller.
    /// </summary>
    public bool Process(TProtocol iprot, TProtocol oprot)
    {
      try
      {
        TMessage msg = iprot.ReadMessageBegin();
        ProcessFunction fn;
        // TryGetValue leaves fn null for a name that is not in the map, and the next check relies
        // on that.
        processMap_.TryGetValue(msg.Name, out fn);
        if (fn == null) {
          // Skips the unread argument struct and ends the message, so the input stays aligned for
          // the next request before the error reply is written.
          TProtocolUtil.Skip(iprot, TType.Struct);
          iprot.ReadMessageEnd();
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
          // Echoes the request's name and SeqID in the Exception header.
          oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
          x.Write(oprot);
          oprot.WriteMessageEnd();
          oprot.Transport.Flush();
          // Returns true, because an unknown method is answered rather than treated as a broken
          // connection.
          return true;
        }
        // Hands the rest of the message to the handler, which reads the arguments and writes the
        // whole reply itself.
        fn(msg.SeqID, iprot, oprot);
      }
      catch (IOException)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Reads the arguments and ends the input message before calling the implementation, so the
    /// input stream is ready for the next request whatever the call does. The Reply header is
    /// written only after the call returns, so a failure can still choose an Exception header
    /// instead.
    /// </summary>
    public void PosCashierReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosCashierReport_args args = new PosCashierReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosCashierReport_result result = new PosCashierReport_result();
      try
      {
        iface_.PosCashierReport(args.CashierReport);
        oprot.WriteMessageBegin(new TMessage("PosCashierReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        // Transport failures propagate out of Process instead of becoming an error reply.
        throw;
      }
      catch (Exception ex)
      {
        // Any other exception is logged in full to standard error, while the client gets only an
        // InternalError with a fixed message. Handler details therefore stay on the server.
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosCashierReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      // Runs after either branch: it completes whichever header was written and flushes it to the
      // client.
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Same read, call and reply sequence as PosCashierReport_Process, passing the decoded
    /// settlement report to the implementation; it is null if field 1 was absent.
    /// </summary>
    public void PosSettlementReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosSettlementReport_args args = new PosSettlementReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosSettlementReport_result result = new PosSettlementReport_result();
      try
      {
        iface_.PosSettlementReport(args.SettlementReport);
        oprot.WriteMessageBegin(new TMessage("PosSettlementReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        // The client's recv_PosSettlementReport reads this header's Exception type and throws the
        // TApplicationException written after it.
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosSettlementReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Handler for PosMemberReport. The DTO reaches the implementation with only the fields the
    /// client had flagged.
    /// </summary>
    public void PosMemberReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosMemberReport_args args = new PosMemberReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosMemberReport_result result = new PosMemberReport_result();
      try
      {
        iface_.PosMemberReport(args.MemberReport);
        oprot.WriteMessageBegin(new TMessage("PosMemberReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosMemberReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      // Shared ending for both branches; without the flush the client would keep waiting in its
      // recv_ method.
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Handler for PosCurrentTimeReport, with the same error handling as the other report handlers.
    /// </summary>
    public void PosCurrentTimeReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosCurrentTimeReport_args args = new PosCurrentTimeReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosCurrentTimeReport_result result = new PosCurrentTimeReport_result();
      try
      {
        iface_.PosCurrentTimeReport(args.CurrentTimeReport);
        oprot.WriteMessageBegin(new TMessage("PosCurrentTimeReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosCurrentTimeReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Handler for PosDisplayImageReport; the implementation receives null when the request carried
    /// no field 1.
    /// </summary>
    public void PosDisplayImageReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosDisplayImageReport_args args = new PosDisplayImageReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosDisplayImageReport_result result = new PosDisplayImageReport_result();
      try
      {
        iface_.PosDisplayImageReport(args.DisplayImageReport);
        oprot.WriteMessageBegin(new TMessage("PosDisplayImageReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosDisplayImageReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Handler for PosConfigReport; a TTransportException from the implementation or the reply
    /// write is rethrown unchanged.
    /// </summary>
    public void PosConfigReport_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosConfigReport_args args = new PosConfigReport_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosConfigReport_result result = new PosConfigReport_result();
      try
      {
        iface_.PosConfigReport(args.ConfigReport);
        oprot.WriteMessageBegin(new TMessage("PosConfigReport", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosConfigReport", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Like the other handlers, except the implementation's return value is stored in the result so
    /// the reply carries it.
    /// </summary>
    public void PosPing_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosPing_args args = new PosPing_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosPing_result result = new PosPing_result();
      try
      {
        // Assigning Success sets its flag, so result.Write includes field 0. If PosPing throws,
        // the flag stays unset and an Exception reply is sent instead.
        result.Success = iface_.PosPing();
        oprot.WriteMessageBegin(new TMessage("PosPing", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosPing", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Handler for PosIsOffLine. A request without field 1 yields IsOffLine false, the property's
    /// default, which the implementation cannot tell apart from an explicit false.
    /// </summary>
    public void PosIsOffLine_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      PosIsOffLine_args args = new PosIsOffLine_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      PosIsOffLine_result result = new PosIsOffLine_result();
      try
      {
        iface_.PosIsOffLine(args.IsOffLine);
        oprot.WriteMessageBegin(new TMessage("PosIsOffLine", TMessageType.Reply, seqid)); 
        result.Write(oprot);
      }
      catch (TTransportException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine("Error occurred in processor:");
        Console.Error.WriteLine(ex.ToString());
        TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
        oprot.WriteMessageBegin(new TMessage("PosIsOffLine", TMessageType.Exception, seqid));
        x.Write(oprot);
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

  }

  [Serializable]
  public partial class PosCashierReport_args : TBase
  {
    private FbPosCashierReportDTO _cashierReport;

    /// <summary>
    /// Setting the property, even to null, marks it in __isset; Write still omits a null value.
    /// </summary>
    public FbPosCashierReportDTO CashierReport
    {
      get
      {
        return _cashierReport;
      }
      set
      {
        __isset.cashierReport = true;
        this._cashierReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool cashierReport;
    }

    public PosCashierReport_args() {
    }

    /// <summary>
    /// Reads field 1 as a nested struct into a fresh FbPosCashierReportDTO. A wrong type or any
    /// other field ID is skipped, and the Stop marker ends the loop.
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
              if (field.Type == TType.Struct) {
                // A new instance is created for each occurrence, so a repeated field 1 replaces
                // the earlier value instead of merging into it.
                CashierReport = new FbPosCashierReportDTO();
                CashierReport.Read(iprot);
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
    /// Writes field 1 only when it is flagged and non-null, then the Stop marker; the nested Write
    /// opens and closes its own struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosCashierReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (CashierReport != null && __isset.cashierReport) {
          field.Name = "cashierReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          CashierReport.Write(oprot);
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
    /// Prints the nested report through its own ToString; with nothing set, the result is just
    /// PosCashierReport_args().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosCashierReport_args(");
      bool __first = true;
      if (CashierReport != null && __isset.cashierReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CashierReport: ");
        __sb.Append(CashierReport== null ? "<null>" : CashierReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosCashierReport_result : TBase
  {


    /// <summary>
    /// Empty because the call returns nothing, so there are no fields to flag.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosCashierReport_result() {
    }

    /// <summary>
    /// Skips every field. The loop exists to consume a reply body up to its Stop marker and
    /// tolerates any fields a peer adds.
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
    /// Writes an empty struct containing only the Stop marker, which is all a void reply needs.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosCashierReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Always yields PosCashierReport_result().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosCashierReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosSettlementReport_args : TBase
  {
    private FbPosSettlementReportDTO _settlementReport;

    /// <summary>
    /// The setter flags field 1 for Write; a null value is flagged but still not sent.
    /// </summary>
    public FbPosSettlementReportDTO SettlementReport
    {
      get
      {
        return _settlementReport;
      }
      set
      {
        __isset.settlementReport = true;
        this._settlementReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool settlementReport;
    }

    public PosSettlementReport_args() {
    }

    /// <summary>
    /// Decodes field 1 as a nested FbPosSettlementReportDTO and skips anything else, so a request
    /// without it leaves SettlementReport null.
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
              if (field.Type == TType.Struct) {
                SettlementReport = new FbPosSettlementReportDTO();
                SettlementReport.Read(iprot);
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
    /// Emits field 1 with ID 1 and type Struct; the server's Read requires both to match before it
    /// decodes the report.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosSettlementReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (SettlementReport != null && __isset.settlementReport) {
          field.Name = "settlementReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          SettlementReport.Write(oprot);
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
    /// Shows the nested report's text only when the field is flagged and non-null.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosSettlementReport_args(");
      bool __first = true;
      if (SettlementReport != null && __isset.settlementReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SettlementReport: ");
        __sb.Append(SettlementReport== null ? "<null>" : SettlementReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosSettlementReport_result : TBase
  {


    /// <summary>
    /// Holds no flags, because the settlement call has no return value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosSettlementReport_result() {
    }

    /// <summary>
    /// Consumes the reply struct field by field without keeping anything.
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
    /// The Stop marker alone forms the reply body that recv_PosSettlementReport drains.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosSettlementReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosSettlementReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosMemberReport_args : TBase
  {
    private FbPosMemberReportDTO _memberReport;

    /// <summary>
    /// Assigning here flags field 1; the Client's send_ method always assigns, even when the DTO
    /// passed in is null.
    /// </summary>
    public FbPosMemberReportDTO MemberReport
    {
      get
      {
        return _memberReport;
      }
      set
      {
        __isset.memberReport = true;
        this._memberReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool memberReport;
    }

    public PosMemberReport_args() {
    }

    /// <summary>
    /// Reads field 1 into a new FbPosMemberReportDTO, whose own Read handles its nested fields and
    /// recursion depth.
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
              if (field.Type == TType.Struct) {
                MemberReport = new FbPosMemberReportDTO();
                MemberReport.Read(iprot);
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
    /// The nested MemberReport.Write emits only the DTO's flagged fields between its struct
    /// markers.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosMemberReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (MemberReport != null && __isset.memberReport) {
          field.Name = "memberReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          MemberReport.Write(oprot);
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
    /// Delegates to FbPosMemberReportDTO.ToString, which lists only that DTO's flagged fields.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosMemberReport_args(");
      bool __first = true;
      if (MemberReport != null && __isset.memberReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MemberReport: ");
        __sb.Append(MemberReport== null ? "<null>" : MemberReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosMemberReport_result : TBase
  {


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosMemberReport_result() {
    }

    /// <summary>
    /// Every field is skipped, including any a newer peer might add, until the Stop marker.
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
    /// Sends an empty struct, so the client learns only that the call completed.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosMemberReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosMemberReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosCurrentTimeReport_args : TBase
  {
    private FbPosCurrentTimeReportDTO _currentTimeReport;

    /// <summary>
    /// Marks field 1 as set for Write, whatever value is assigned.
    /// </summary>
    public FbPosCurrentTimeReportDTO CurrentTimeReport
    {
      get
      {
        return _currentTimeReport;
      }
      set
      {
        __isset.currentTimeReport = true;
        this._currentTimeReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool currentTimeReport;
    }

    public PosCurrentTimeReport_args() {
    }

    /// <summary>
    /// Field 1 must arrive with type Struct; any other type is skipped and CurrentTimeReport stays
    /// null.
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
              if (field.Type == TType.Struct) {
                CurrentTimeReport = new FbPosCurrentTimeReportDTO();
                CurrentTimeReport.Read(iprot);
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
    /// With CurrentTimeReport null, only the Stop marker is written.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosCurrentTimeReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (CurrentTimeReport != null && __isset.currentTimeReport) {
          field.Name = "currentTimeReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          CurrentTimeReport.Write(oprot);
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

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosCurrentTimeReport_args(");
      bool __first = true;
      if (CurrentTimeReport != null && __isset.currentTimeReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CurrentTimeReport: ");
        __sb.Append(CurrentTimeReport== null ? "<null>" : CurrentTimeReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosCurrentTimeReport_result : TBase
  {


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosCurrentTimeReport_result() {
    }

    /// <summary>
    /// Drains the empty reply to its Stop marker.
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
    /// Writes the empty acknowledgement struct that follows the Reply header.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosCurrentTimeReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosCurrentTimeReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosDisplayImageReport_args : TBase
  {
    private FbPosDisplayImageReportDTO _displayImageReport;

    /// <summary>
    /// The setter flags field 1, which Write also requires to be non-null.
    /// </summary>
    public FbPosDisplayImageReportDTO DisplayImageReport
    {
      get
      {
        return _displayImageReport;
      }
      set
      {
        __isset.displayImageReport = true;
        this._displayImageReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool displayImageReport;
    }

    public PosDisplayImageReport_args() {
    }

    /// <summary>
    /// Decodes field 1 through FbPosDisplayImageReportDTO's own Read; the depth count incremented
    /// here covers the nesting.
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
              if (field.Type == TType.Struct) {
                DisplayImageReport = new FbPosDisplayImageReportDTO();
                DisplayImageReport.Read(iprot);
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
    /// Omits field 1 when the report is null or was never assigned.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosDisplayImageReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (DisplayImageReport != null && __isset.displayImageReport) {
          field.Name = "displayImageReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          DisplayImageReport.Write(oprot);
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

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosDisplayImageReport_args(");
      bool __first = true;
      if (DisplayImageReport != null && __isset.displayImageReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DisplayImageReport: ");
        __sb.Append(DisplayImageReport== null ? "<null>" : DisplayImageReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosDisplayImageReport_result : TBase
  {


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosDisplayImageReport_result() {
    }

    /// <summary>
    /// Keeps nothing from the reply; reading only moves the stream past it.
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
    /// Writes only the Stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosDisplayImageReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosDisplayImageReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosConfigReport_args : TBase
  {
    private FbPosConfigReportDTO _configReport;

    /// <summary>
    /// Assignment flags field 1 for Write and ToString.
    /// </summary>
    public FbPosConfigReportDTO ConfigReport
    {
      get
      {
        return _configReport;
      }
      set
      {
        __isset.configReport = true;
        this._configReport = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool configReport;
    }

    public PosConfigReport_args() {
    }

    /// <summary>
    /// A field 1 of the wrong type is skipped rather than failing, leaving ConfigReport null for
    /// the handler.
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
              if (field.Type == TType.Struct) {
                ConfigReport = new FbPosConfigReportDTO();
                ConfigReport.Read(iprot);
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
    /// Writes field 1 as a nested struct when set, then the Stop marker that ends the server's read
    /// loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosConfigReport_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (ConfigReport != null && __isset.configReport) {
          field.Name = "configReport";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          ConfigReport.Write(oprot);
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

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosConfigReport_args(");
      bool __first = true;
      if (ConfigReport != null && __isset.configReport) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ConfigReport: ");
        __sb.Append(ConfigReport== null ? "<null>" : ConfigReport.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosConfigReport_result : TBase
  {


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosConfigReport_result() {
    }

    /// <summary>
    /// Consumes the empty reply body, skipping any field it finds.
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
    /// An empty struct is the whole body of a successful PosConfigReport reply.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosConfigReport_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosConfigReport_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosPing_args : TBase
  {


    /// <summary>
    /// No fields: the ping takes no arguments.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosPing_args() {
    }

    /// <summary>
    /// Any field that arrives is skipped; reading still moves the stream past the struct so
    /// ReadMessageEnd follows correctly.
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
    /// Writes an empty argument struct containing only the Stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosPing_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosPing_args(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosPing_result : TBase
  {
    private bool _success;

    /// <summary>
    /// The setter flags the value, and recv_PosPing requires that flag before it returns Success.
    /// </summary>
    public bool Success
    {
      get
      {
        return _success;
      }
      set
      {
        __isset.success = true;
        this._success = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool success;
    }

    public PosPing_result() {
    }

    /// <summary>
    /// Field 0 holds the return value, separate from the argument IDs that start at 1. A Bool there
    /// sets Success and its flag; anything else is skipped, leaving the flag unset.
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
            case 0:
              if (field.Type == TType.Bool) {
                Success = iprot.ReadBool();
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
    /// Field 0 is written only when flagged, so a result whose Success was never assigned goes out
    /// empty and the client throws MissingResult.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosPing_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.success) {
          field.Name = "success";
          field.Type = TType.Bool;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Success);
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
    /// With Success set to true, the result is PosPing_result(Success: True), since bool formats as
    /// True or False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosPing_result(");
      bool __first = true;
      if (__isset.success) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Success: ");
        __sb.Append(Success);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosIsOffLine_args : TBase
  {
    private bool _isOffLine;

    /// <summary>
    /// The setter flags the value, so Write sends false as well as true.
    /// </summary>
    public bool IsOffLine
    {
      get
      {
        return _isOffLine;
      }
      set
      {
        __isset.isOffLine = true;
        this._isOffLine = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool isOffLine;
    }

    public PosIsOffLine_args() {
    }

    /// <summary>
    /// Accepts field 1 only as a Bool; otherwise IsOffLine keeps its default false and stays
    /// unflagged.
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
                IsOffLine = iprot.ReadBool();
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
    /// A flag that was never assigned leaves the struct empty, and the server then reads IsOffLine
    /// as false.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosIsOffLine_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.isOffLine) {
          field.Name = "isOffLine";
          field.Type = TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(IsOffLine);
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
    /// Prints IsOffLine only when flagged, for example PosIsOffLine_args(IsOffLine: False).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosIsOffLine_args(");
      bool __first = true;
      if (__isset.isOffLine) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsOffLine: ");
        __sb.Append(IsOffLine);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  [Serializable]
  public partial class PosIsOffLine_result : TBase
  {


    /// <summary>
    /// Holds no flags, because PosIsOffLine returns nothing.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
    }

    public PosIsOffLine_result() {
    }

    /// <summary>
    /// Skips every field until the Stop marker, so recv_PosIsOffLine can end the message cleanly.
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
    /// Writes the empty struct that follows the Reply header for PosIsOffLine.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosIsOffLine_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Always yields PosIsOffLine_result().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PosIsOffLine_result(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
