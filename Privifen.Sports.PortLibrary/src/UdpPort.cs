using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Threading;

namespace Privifen.Sports.PortLibrary
{
  /// <summary>
  /// UDP port.  Input listens on the port on all interfaces; output sends to the broadcast address
  /// on the same port.  Bidirectional does both.
  /// </summary>
  public class UdpPort : Port
  {
    #region Private variables

    /// <summary>
    /// Integer variable to hold the port number we're
    /// using as a UDP transceiver
    /// </summary>
    private int udpNetworkPort = 0;
    /// <summary>
    /// Socket to use for receiving packets.  We need a
    /// datagram socket
    /// </summary>
    private UdpClient clientIn;
    /// <summary>
    /// Socket to use for sending packets.
    /// </summary>
    private UdpClient clientOut;

    #endregion
    #region Public properties

    public override string Description
    {
      get
      {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("UDP (port {0}) ", udpNetworkPort);

        if (direction == PortDirection.Output)
          sb.Append("Broadcast");
        else if (direction == PortDirection.Input)
          sb.Append("Listen");

        if (status == PortStatus.Closed && errorString != string.Empty)
          sb.AppendFormat(" [Error: {0}]", errorString);

        return sb.ToString();
      }
    }
    public override PortType Type
    {
      get { return PortType.Udp; }
    }
    public int UdpNetworkPort
    {
      get { return udpNetworkPort; }
      set
      {
        if (status != PortStatus.Closed)
          throw new InvalidOperationException(NoModifyOpen);

        udpNetworkPort = value;
      }
    }

    #endregion
    #region Public functions

    public UdpPort
    (
        PortDirection direction
    ) : base(direction)
    {
    }

    public override bool Equals(Port other)
    {
      UdpPort otherUdp = other as UdpPort;

      return otherUdp != null
             && direction == otherUdp.direction
             && udpNetworkPort == otherUdp.udpNetworkPort;
    }

    #endregion
    #region Abstract class implementation

    protected override void OpenProc()
    {
      // Cleared before the receive or the send thread starts, so a stop request left from an
      // earlier close does not end the new session.
      Interlocked.Exchange(ref stopAsync, false);

      try
      {
        if (direction != PortDirection.Output)
        {
          // Receiving binds to all interfaces on the set port.  The client itself is passed as the
          // state, for EndReceive.
          clientIn = new UdpClient(new IPEndPoint(IPAddress.Any, UdpNetworkPort));
          clientIn.BeginReceive(clientIn_BeginReceive, clientIn);
        }

        if (direction != PortDirection.Input)
        {
          clientOut = new UdpClient();
          clientOut.EnableBroadcast = true;
          // Turns off exclusive use, so the sending socket can share its address with other
          // sockets.
          clientOut.ExclusiveAddressUse = false;
          // Connect only fixes the default destination for Send; UDP does no handshake.
          clientOut.Connect(IPAddress.Broadcast, UdpNetworkPort);
        }
      }
      catch (SocketException ex)
      {
        // Only SocketException is caught here, so other errors from the setup escape OpenProc.
        errorString = WinsockError(ex.ErrorCode);

        // Closes whichever socket was made before the error, and sets the status to Closed.
        CloseProc();

        return;
      }

      lock (statusLock)
        status = PortStatus.Open;

      OnStatusChanged();

      if (direction != PortDirection.Input)
      {
        lock (threadLock)
        {
          sendThread = new Thread(SendProc);
          sendThread.Start();
        }
      }
    }
    protected override void SendProc()
    {
      Thread.CurrentThread.Name = "UdpPort send loop";

      #region Wait on sendEvent until there's data to send, or port closing

      while (true)
      {
        sendEvent.WaitOne();

        if ((bool)stopAsync)
          return;

        #endregion
        #region Send buffered data until our buffer is empty

        while (true)
        {
          byte[] data;

          lock (sendBuffer)
          {
            if (sendBuffer.Count == 0)
              break;

            data = sendBuffer[0];
            sendBuffer.RemoveAt(0);
          }

          try
          {
            clientOut.Send(data, data.Length);
            OnTransmitData(data);
          }
          catch
          {
            // A failed broadcast closes the whole port, as a failed TCP send does.
            Close();
            continue;
          }
        }

        #endregion
      }
    }
    protected override void CloseProc()
    {
      // Set for every direction, so neither the send loop nor the receive chain goes on.
      Interlocked.Exchange(ref stopAsync, true);

      if ( direction != PortDirection.Input )
        lock (threadLock)
        {
          // Under threadLock, so the send thread cannot be replaced while this waits for it.
          sendEvent.Set();

          if (sendThread != null)
            sendThread.Join();
        }

      if (clientIn != null)
      {
        clientIn.Close();
        clientIn = null;
      }

      if (clientOut != null)
      {
        clientOut.Close();
        clientOut = null;
      }

      lock (statusLock)
        status = PortStatus.Closed;

      OnStatusChanged();
    }

    #endregion
    #region Private helper functions

    private void clientIn_BeginReceive(IAsyncResult result)
    {
      if (Thread.CurrentThread.Name == null)
        Thread.CurrentThread.Name = "UdpPort receiving";

      UdpClient client = (UdpClient)result.AsyncState;
      byte[] buffer = null;

      try
      {
        IPEndPoint endPt = null;
        buffer = client.EndReceive(result, ref endPt);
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

      // The buffer stays null after OperationAborted, when the socket was closed on purpose, so
      // nothing is forwarded.
      if (buffer != null)
        BufferReceivedData(buffer);

      // Re-arms through the clientIn field; CloseProc sets stopAsync before it sets that field to
      // null, so a receive ended by the close is not re-armed.
      if (!(bool)stopAsync)
        clientIn.BeginReceive(clientIn_BeginReceive, clientIn);
    }

    protected override void WritePortSpecificConfig(XmlTextWriter writer)
    {
      writer.WriteElementString("NetworkPort", udpNetworkPort.ToString());
    }

    #endregion
  }
}
