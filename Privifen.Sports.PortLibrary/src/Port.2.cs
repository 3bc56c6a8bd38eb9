using System.Net.Sockets;

namespace Privifen.Sports.PortLibrary
{
  /// <summary>
  /// The direction the port can send/receive data.
  /// </summary>
  public enum PortDirection
  {
    ///<summary>input only port (receive only)</summary>
    Input,
    ///<summary>output only port (transmit only)</summary>
    Output,
    ///<summary>bidirectional, full-duplex port (transmit and receive)</summary>
    Bidirectional
  }

  /// <summary>
  /// The general type of port.
  /// </summary>
  public enum PortType
  {
    /// <summary>A com port type</summary>
    Com,
    /// <summary>A tcp port type</summary>
    Tcp,
    /// <summary>A udp port type</summary>
    Udp,
    /// <summary>A file port type</summary>
    File,
    /// <summary>A port that has not yet been configured</summary>
    Unconfigured
  }

  /// <summary>
  /// The current state of the port.
  /// </summary>
  public enum PortStatus
  {
    /// <summary>The port is in the closed state.</summary>
    Closed,
    /// <summary>The port is attempting to open.</summary>
    Opening,
    /// <summary>The port has been opened.</summary>
    Open,
    /// <summary>The port is active in sending/receiving data.</summary>
    Active,
    /// <summary>The port is attempting to close.</summary>
    Closing
  }

  /// <summary>
  /// This enumeration converts the relevant TCP socket exceptions into easier to understand names.
  /// </summary>
  public enum SocketExceptionErrorCode
  {
    /// <summary>
    /// The I/O operation was aborted.
    /// </summary>
    OperationAborted = 995,
    /// <summary>
    /// Interrupted.
    /// </summary>
    Interrupted = 10004,
    /// <summary>
    /// Would block.
    /// </summary>
    WouldBlock = 10035,
    /// <summary>
    /// Bad protocol option.
    /// </summary>
    BadProtocolOption = 10042,
    /// <summary>
    /// Address in use.
    /// </summary>
    AddressInUse = 10048,
    /// <summary>
    /// Address not available.
    /// </summary>
    AddressNotAvailable = 10049,
    /// <summary>
    /// Network is down.
    /// </summary>
    NetworkDown = 10050,
    /// <summary>
    /// Network is unreachable.
    /// </summary>
    NetworkUnreachable = 10051,
    /// <summary>
    /// Transport was disconnected.
    /// </summary>
    NotConnected = 10057,
    /// <summary>
    /// Connection have timed out.
    /// </summary>
    ConnectionTimedOut = 10060,
    /// <summary>
    /// Connection was refused.
    /// </summary>
    ConnectionRefused = 10061
  }
}
