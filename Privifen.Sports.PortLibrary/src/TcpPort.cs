using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Xml;

namespace Privifen.Sports.PortLibrary
{
  /// <summary>
  /// Class to implement the Port class as a data relay over 
  /// TCP.  This can either act as a data transmitting client,
  /// or can listen on one local interface, in TCP terms.  It
  /// exposes the data members that the TCP functionality relies
  /// upon, and the functions for opening and closing the port,
  /// among other things.
  /// </summary>
  public class TcpPort : Port
  {
    #region Private variables

    /// <summary>
    /// Variable to hold network connection port number
    /// </summary>
    private int tcpNetworkPort = 0;
    /// <summary>
    /// Variable to indicate if the Tcp object should 
    /// listen for an incoming connection.  if false, it will try
    /// to connect to a pre-determined remote host
    /// </summary>
    private bool tcpListen = false;
    /// <summary>
    /// Variable to hold address list to connect to
    /// </summary>
    private List<IPAddress> tcpAddrs = new List<IPAddress>();
    /// <summary>
    /// Local address to listen on
    /// </summary>
    private IPAddress tcpListenAddr = new IPAddress(new byte[4]);
    /// <summary>
    /// Socket carrying the open data connection
    /// </summary>
    private Socket socket = null;
    /// <summary>
    /// Socket for accepting connections in server mode
    /// </summary>
    private Socket listenSocket = null;
    /// <summary>
    /// Signalled to stop waiting for an incoming connection
    /// </summary>
    private ManualResetEvent cancelOpen = new ManualResetEvent(false);
    /// <summary>
    /// Signalled when an incoming connection has been accepted
    /// </summary>
    private ManualResetEvent listenDone = new ManualResetEvent(false);
    /// <summary>
    /// Lock guarding the sockets
    /// </summary>
    private object socketLock = new object();

    #endregion
    #region Public properties

    /// <summary>
    /// Summary of the port for display.  The error text is appended only while the port is closed,
    /// so a stale error is not shown on a port that has since opened.
    /// </summary>
    public override string Description
    {
      get
      {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("TCP (port {0})", tcpNetworkPort);

        if (tcpListen)
        {
          sb.Append(" listening");

          // An "any" listen address is left out, so only a specific interface shows up in the
          // text.
          if (!tcpListenAddr.Equals(IPAddress.Any))
          {
            sb.AppendFormat(" on {0}", tcpListenAddr.ToString());
          }
        }
        else
        {
          sb.AppendFormat(" to {0}", TcpAddrsString);
        }

        if (status == PortStatus.Closed && errorString != string.Empty)
          sb.AppendFormat(" [Error: {0}]", errorString);

        return sb.ToString();
      }
    }
    /// <summary>
    /// Remote addresses as one string, joined by " ; ".  An empty list gives "any".
    /// </summary>
    public string TcpAddrsString
    {
      get
      {
        StringBuilder sb = new StringBuilder();

        if ( tcpAddrs.Count == 0 )
        {
          sb.Append("any");
        }
        else
        {
          bool first = true;
          foreach(IPAddress addr in tcpAddrs)
          {
            // The separator goes before every address except the first, so "a ; b" has no leading
            // or trailing " ; ".
            sb.AppendFormat("{0}{1}", first ? string.Empty : " ; ", addr.ToString());
            first = false;
          }
        }

        return sb.ToString();
      }
    }
    public override PortType Type
    {
      get { return PortType.Tcp; }
    }
    public int TcpNetworkPort
    {
      get { return tcpNetworkPort; }
      set
      {
        // Settings may change only while the port is closed; an open socket was built from the old
        // values.
        if (status != PortStatus.Closed)
          throw new InvalidOperationException(NoModifyOpen);

        tcpNetworkPort = value;
      }
    }
    public IPAddress TcpListenAddr
    {
      get { return tcpListenAddr; }
      set
      {
        if (status != PortStatus.Closed)
          throw new InvalidOperationException(NoModifyOpen);

        tcpListenAddr = value;
      }
    }
    public List<IPAddress> TcpAddrs
    {
      get { return tcpAddrs; }
      set
      {
        if (status != PortStatus.Closed)
          throw new InvalidOperationException(NoModifyOpen);

        tcpAddrs = value;
      }
    }
    public bool TcpListen
    {
      get { return tcpListen; } 
      set
      {
        if (status != PortStatus.Closed)
          throw new InvalidOperationException(NoModifyOpen);

        tcpListen = value; 
      }
    }

    #endregion
    #region Public functions

    public TcpPort
    (
        PortDirection direction
    ) : base(direction)
    {
    }

    public override bool Equals(Port other)
    {
      TcpPort otherTcp = other as TcpPort;

      // The listen address counts only in listen mode, because connect mode never uses it.
      // Address lists match regardless of order.
      return otherTcp != null
             && direction == otherTcp.direction
             && tcpNetworkPort == otherTcp.tcpNetworkPort
             && CompareLists(tcpAddrs, otherTcp.tcpAddrs)
             && tcpListen == otherTcp.tcpListen
             && (!tcpListen || object.Equals(tcpListenAddr, otherTcp.tcpListenAddr));
    }
    /// <summary>
    /// Set-style comparison: order is ignored, and duplicates are not counted, so {a, a, b} matches
    /// {b, a}.
    /// </summary>
    protected bool CompareLists<T>(List<T> a, List<T> b)
    {
      return IsSubset(a,b) && IsSubset(b,a);
    }
    protected bool IsSubset<T>(List<T> a, List<T> b)
    {
      return a.TrueForAll(delegate(T value) { return b.Contains(value); });
    }

    #endregion
    #region Abstract class implementation

    /// <summary>
    /// Signals the wait in OpenProc, then blocks until the open thread has seen the signal and
    /// exited.  The open thread takes threadLock to start the send thread, so it is joined outside
    /// that lock.  The signal is cleared once that thread is gone, so it cannot abort a later open.
    /// </summary>
    protected override void CancelOpen()
    {
      cancelOpen.Set();

      Thread thread;
      lock (threadLock)
        thread = openThread;

      if (thread != null && thread.IsAlive)
        thread.Join();

      cancelOpen.Reset();
    }
    protected override void OpenProc()
    {
      // Cleared before any receive or send starts, so a stop request left from an earlier close
      // does not end the new session at once.
      Interlocked.Exchange(ref stopAsync, false);

      if (tcpListen)
      {
        try
        {
          lock (socketLock)
          {
            listenSocket = new Socket(AddressFamily.InterNetwork,
                                      SocketType.Stream,
                                      ProtocolType.Tcp);
            listenSocket.Bind(new IPEndPoint(tcpListenAddr, tcpNetworkPort));
            // Backlog of one: this port carries a single connection.
            listenSocket.Listen(1);
            // Reset before BeginAccept so the accept callback cannot set it before the reset
            // clears it.
            listenDone.Reset();
            listenSocket.BeginAccept(socket_BeginAccept, null);
          }

          WaitHandle[] waitHandles = { cancelOpen, listenDone };

          // Index 0 is cancelOpen.  Both sockets are closed under the lock, and the accept
          // callback then finds listenSocket null and returns without using it.
          if (WaitHandle.WaitAny(waitHandles) == 0)
          {
            lock (socketLock)
            {
              if (socket != null)
              {
                socket.Close();
                socket = null;
              }

              if (listenSocket != null)
              {
                listenSocket.Close();
                listenSocket = null;
              }
            }

            status = PortStatus.Closed;
            OnStatusChanged();

            return;
          }
        }
        catch (Exception ex)
        {
          if ( ex.GetType() == typeof(SocketException) )
            errorString = WinsockError(((SocketException)ex).ErrorCode);

          if (socket != null) socket = null;
          if (listenSocket != null) { listenSocket.Close(); listenSocket = null; }

          status = PortStatus.Closed;
          OnStatusChanged();

          return;
        }
      }
      else
      {
        try
        {
          lock (socketLock)
          {
            socket = new Socket(AddressFamily.InterNetwork,
                                SocketType.Stream,
                                ProtocolType.Tcp);
            // Tries each address in turn and keeps the first that connects.  The receive timeout
            // is set only after the connection succeeds.
            socket.Connect(tcpAddrs.ToArray(), tcpNetworkPort);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, NewPacketTimeoutMilliseconds);
          }
        }
        catch (Exception ex)
        {
          if (ex.GetType() == typeof(SocketException))
            errorString = WinsockError(((SocketException)ex).ErrorCode);

          if (socket != null) { socket.Close(); socket = null; }

          status = PortStatus.Closed;
          OnStatusChanged();

          return;
        }
      }

      // Not under statusLock: Close holds it while CancelOpen waits for this thread.
      status = PortStatus.Open;

      OnStatusChanged();

      // Input and bidirectional ports receive; output and bidirectional ports get a send thread.
      // A bidirectional port does both.
      if (direction != PortDirection.Output)
      {
        StateObject stateObj = new StateObject();
        stateObj.socket = socket;

        socket.BeginReceive(stateObj.buffer, 0, stateObj.buffer.Length, SocketFlags.None, socket_BeginReceive, stateObj);
      }

      if (direction != PortDirection.Input)
      {
        lock (threadLock)
        {
          sendThread = new Thread(SendProc);
          sendThread.Start();
        }
      }
    }

    /// <summary>
    /// AsyncCallback as passed to listenSocket.BeginAccept() when the Port should
    /// listen for an incoming connection.
    /// </summary>
    /// <param name="result">Passed to EndAccept to retrieve the connected Socket</param>
    private void socket_BeginAccept(IAsyncResult result)
    {
      // This callback runs on a pool thread, and the name labels it for debugging.  A pool thread
      // that already has a name keeps it, as a name can be set only once.
      if (Thread.CurrentThread.Name == null)
        Thread.CurrentThread.Name = "TcpPort listening";

      Socket tempListenSocket;

      lock (socketLock)
        tempListenSocket = listenSocket;

      // A null listenSocket means the open was cancelled and the socket closed, so EndAccept must
      // not be called.
      if (tempListenSocket == null) return;

      tempListenSocket = tempListenSocket.EndAccept(result);

      lock (socketLock)
        socket = tempListenSocket;

      listenDone.Set();
    }
    /// <summary>
    /// AsyncCallback as passed to socket.BeginReceive() when the Port should
    /// begin reading data.  If it actually DOES read data, the data will
    /// be passed to BufferReceivedData.
    /// </summary>
    /// <param name="result">Passed to EndReceive() to determine number of bytes returned.</param>
    private void socket_BeginReceive(IAsyncResult result)
    {
      // Pool threads are reused, so a thread that already has a name keeps it.
      if (Thread.CurrentThread.Name == null)
        Thread.CurrentThread.Name = "TcpPort receiving";

      StateObject stateObj = result.AsyncState as StateObject;
      int bytesRead = 0;

      try
      {
        bytesRead = stateObj.socket.EndReceive(result);
      }
      catch (SocketException ex)
      {
        // OperationAborted means the socket was closed purposefully
        if ((SocketExceptionErrorCode)ex.ErrorCode != SocketExceptionErrorCode.OperationAborted)
        {
          errorString = WinsockError(ex.ErrorCode);
          Close();

          return;
        }
      }
      catch
      {
        Close();

        return;
      }

      // A receive of zero bytes means the peer has closed the connection, so the port closes.
      if (bytesRead > 0)
      {
        // Copies only the bytes received, so leftovers from an earlier, longer read in the reused
        // buffer are left out.
        byte[] data = new List<byte>(stateObj.buffer).GetRange(0, bytesRead).ToArray();
        BufferReceivedData(data);
      }
      else
      {
        Close();

        return;
      }

      // The next receive is started from inside this callback; setting stopAsync ends the chain
      // after the current read.
      if (!(bool)stopAsync)
      {
        try
        {
          stateObj.socket.BeginReceive(stateObj.buffer, 0, OverflowSize, SocketFlags.None, socket_BeginReceive, stateObj);
        }
        catch (SocketException ex)
        {
          errorString = WinsockError(ex.ErrorCode);
          Close();
        }
        catch
        {
          Close();
        }
      }
    }
    protected override void SendProc()
    {
      Thread.CurrentThread.Name = "TcpPort send loop";

      #region Wait on sendEvent until there's data to send, or port closing

      while (true)
      {
        sendEvent.WaitOne();

        // CloseProc sets stopAsync before it signals sendEvent, so this check lets the thread
        // exit, and the Join in close returns.
        if ((bool)stopAsync)
          return;

        #endregion
        #region Send buffered data until our buffer is empty

        while (true)
        {
          byte[] data;

          // Each item is removed under the lock and sent outside it, so producers can keep
          // queueing during a slow send.
          lock (sendBuffer)
          {
            if (sendBuffer.Count == 0)
              break;

            data = sendBuffer[0];
            sendBuffer.RemoveAt(0);
          }

          try
          {
            socket.Send(data);
            OnTransmitData(data);
          }
          catch
          {
            // A send that fails, as on a broken connection, closes the port; this thread then
            // ends, so the Join in CloseProc returns.
            Close();
            return;
          }
        }

        #endregion
      }
    }
    protected override void CloseProc()
    {
      // Set first so the receive chain and the send loop both stop before their sockets are closed
      // beneath them.
      Interlocked.Exchange(ref stopAsync, true);

      if (direction != PortDirection.Input)
      {
        sendEvent.Set();

        // The send thread is joined before the socket closes, so no Send runs on a closed socket.
        if (sendThread != null)
          sendThread.Join();

        sendThread = null;
      }

      if (socket != null)
      {
        socket.Close();
        socket = null;
      }

      if (listenSocket != null)
      {
        listenSocket.Close();
        listenSocket = null;
      }

      lock (statusLock)
        status = PortStatus.Closed;

      OnStatusChanged();
    }
    protected override void WritePortSpecificConfig(XmlTextWriter writer)
    {
      // The listen address is written only in listen mode, which matches how Equals treats it.
      writer.WriteElementString("Listen", tcpListen.ToString());

      if ( tcpListen )
      {
        writer.WriteElementString("ListenAddress", tcpListenAddr.ToString());
      }

      writer.WriteElementString("NetworkPort", tcpNetworkPort.ToString());

      foreach (IPAddress addr in tcpAddrs)
      {
        writer.WriteElementString("Address", addr.ToString());
      }
    }

    #endregion

    private class StateObject
    {
      public Socket socket = null;
      /// <summary>
      /// Sized to OverflowSize because each later receive asks for that many bytes into this
      /// buffer.
      /// </summary>
      public byte[] buffer = new byte[Port.OverflowSize];
    }
  }
}
