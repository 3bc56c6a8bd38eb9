using System;
using System.Threading;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Xml;

namespace Privifen.Sports.PortLibrary
{
  #region ComPort class
  /// <summary>
  /// The com port class is used to configure, manage, and move data between devices using the standard computer serial port.
  /// </summary>
  public class ComPort : Port
  {
    #region Fields
    /// <summary>
    /// The com port name assigned to the port.
    /// </summary>
    private string comPortName = "COM1";
    /// <summary>
    /// This is the actual serial port that the code will use to talk to the device.
    /// </summary>
    private SerialPort thePort = null;
    /// <summary>
    /// Com port number. Cannot be less than 1 as this implies there is no COM port.
    /// </summary>
    private int comPortNumber = 1;
    /// <summary>
    /// Specifies the speed (in bits per second) at which data is transfered over the Com port. 
    /// </summary>
    private int comBaud = 19200;
    /// <summary>
    /// Specifies the number of data bits per character. 
    /// comDataBits can be one of the following values: 5, 6, 7, 8, and 9, with 8 being the most common value.
    /// </summary>
    private int comDataBits = 8;
    /// <summary>
    /// The Com Port parity setting.
    /// </summary>
    private Parity comParity = Parity.None;
    /// <summary>
    /// The Com Port StopBits setting.
    /// </summary>
    private StopBits comStopBits = StopBits.One;
    #endregion

    #region Properties
    /// <summary>
    /// Gets a description of the port.
    /// </summary>
    /// <value>A description of the port.</value>
    public override string Description
    {
      get
      {
        string parityStr = string.Empty;
        if (comParity == Parity.None)
        {
          parityStr = "N";
        }
        if (comParity == Parity.Odd)
        {
          parityStr = "O";
        }
        if (comParity == Parity.Even)
        {
          parityStr = "E";
        }

        string stopBitsStr = string.Empty;
        if (this.ComStopBits == StopBits.One)
        {
          stopBitsStr = "1";
        }
        if (this.ComStopBits == StopBits.OnePointFive)
        {
          stopBitsStr = "1.5";
        }
        if (this.ComStopBits == StopBits.Two)
        {
          stopBitsStr = "2";
        }

        // Example: "COM3, 19200bps, 8N1". Parity or stop bit values not matched above leave that
        // part of the text empty.
        string baseStr = string.Format("{0}, {1}bps, {2}{3}{4}",
          comPortName, comBaud, comDataBits, parityStr, stopBitsStr);

        // The error text is shown only while the port is closed and an error has been recorded.
        if (status == PortStatus.Closed && errorString != string.Empty)
        {
          return string.Format("{0} [Error: {1}]", baseStr, errorString);
        }
        return baseStr;
      }
    }

    /// <summary>
    /// Returns the type of the port.
    /// </summary>
    /// <value>The type of the port.</value>
    public override PortType Type
    {
      get { return PortType.Com; }
    }

    ///<summary>
    /// Gets or sets the com port name to use.
    /// </summary>
    /// <exception cref = "InvalidOperationException">The port is not closed.</exception>
    public string ComPortName
    {
      get { return comPortName; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comPortName = value;
        // assume that the name is of the form COM#
        // extract the number out of the string you got
        Match match = Regex.Match(value, "\\d+");
        // Takes the first run of digits in the name, e.g. "COM12" gives 12, so the number and the
        // name stay in step.
        comPortNumber = System.Convert.ToInt32(match.ToString());
      }
    }

    /// <summary>
    /// Gets or sets the com port to use.
    /// </summary>
    /// <exception cref = "InvalidOperationException">The port is not closed.</exception>
    public int ComPortNumber
    {
      get { return comPortNumber; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comPortNumber = value;
        // Rebuilds the name from the number, e.g. 4 gives "COM4".
        comPortName = string.Format("COM{0}", value);
      }
    }

    ///<summary>
    ///Gets or sets the com port's baud rate.
    /// </summary>
    /// <exception cref = "InvalidOperationException">The port is not closed.</exception>
    public int ComBaud
    {
      get { return comBaud; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comBaud = value;
      }
    }

    /// <summary>
    /// Gets or sets the com port's data bits.
    /// </summary>
    public int ComDataBits
    {
      get { return comDataBits; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comDataBits = value;
      }
    }

    /// <summary>
    /// Gets or sets the com port's parity.
    /// </summary>
    /// <exception cref = "InvalidOperationException">The port is not closed.</exception>
    public Parity ComParity
    {
      get { return comParity; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comParity = value;
      }
    }

    /// <summary>
    /// Gets or sets the com port's stop bits.
    /// </summary>
    /// <exception cref = "InvalidOperationException">The port is not closed.</exception>
    public StopBits ComStopBits
    {
      get { return comStopBits; }
      set
      {
        if (status != PortStatus.Closed)
        {
          throw new InvalidOperationException(NoModifyOpen);
        }

        comStopBits = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Initializes a new com port.
    /// </summary>
    /// <param name="direction">The direction of the com port.</param>
    public ComPort(PortDirection direction)
      : base(direction)
    {
    }

    /// <summary>
    /// Determines whether this port equals another port.
    /// </summary>
    /// <param name="other">The port to compare against.</param>
    /// <returns><c>True</c> if the ports are the same, else, <c>false</c>.</returns>
    public override bool Equals(Port other)
    {
      ComPort otherCom = other as ComPort;
      // Two ports are equal when they are both ComPorts with the same direction and port number;
      // speed and framing are not compared.
      return (otherCom != null && this.direction == otherCom.direction &&
        this.comPortNumber == otherCom.comPortNumber);
    }

    /// <summary>
    /// Closes the port.
    /// </summary>
    protected override void CloseProc()
    {
      // Setting the stop flag first means neither the send loop nor the receive callback starts
      // new work once they see it.
      Interlocked.Exchange(ref stopAsync, true);
      // make sure the sending thread is done
      if (direction != PortDirection.Input)
      {
        // Wakes the send loop if it is waiting, so it can see the stop flag and exit; without this
        // the Join below could wait forever.
        sendEvent.Set();
        if (sendThread != null)
        {
          // Waits for the sender to finish before the serial port is disposed, so no Write runs
          // against a disposed port.
          sendThread.Join();
        }
        // clear the reference so send knows to stop sending data
        sendThread = null;
      }

      // Only closes the port if it is still open, then disposes it and clears the reference so
      // this cleanup runs once.
      if (thePort != null)
      {
        if (thePort.IsOpen)
        {
          thePort.Close();
        }
        thePort.Dispose();
        thePort = null;
      }
      lock (statusLock)
      {
        this.status = PortStatus.Closed;
      }
      // Listeners are told about the change only after the status is set to Closed under the lock.
      OnStatusChanged();
    }

    /// <summary>
    /// The send procedure.
    /// </summary>
    protected override void SendProc()
    {
      Thread.CurrentThread.Name = "ComPort send loop";
      bool error = false;
      while (!error)
      {
        // Each signal may stand for several buffered items; the inner loop below sends everything
        // queued before waiting again.
        sendEvent.WaitOne();
        // Checked after every wakeup, so the Set in CloseProc ends this thread even with data
        // still queued.
        if ((bool)stopAsync)
        {
          return;
        }

        while (true)
        {
          byte[] dataToSend;
          // Only the dequeue is under the lock, so callers can keep queueing while a slow serial
          // write is in progress.
          lock (sendBuffer)
          {
            if (sendBuffer.Count == 0)
            {
              break;
            }

            // get the first string buffered to the send list
            dataToSend = sendBuffer[0];
            // Items leave the list in first-in, first-out order.
            sendBuffer.RemoveAt(0);
          }

          try
          {
            thePort.Write(dataToSend, 0, dataToSend.Length);
            OnTransmitData(dataToSend);
          }
          catch
          {
            // A failed write ends the loop and the thread; the port is then closed rather than
            // retrying.
            error = true;
            break;
          }
        }
      }

      if (error)
      {
        // Close is called from the send thread itself, after the loop has been left.
        Close();
      }
    }

    /// <summary>
    /// This method opens the com port.
    /// </summary>
    protected override void OpenProc()
    {
      // initialize the serial port
      thePort = new SerialPort();
      thePort.PortName = comPortName;
      thePort.BaudRate = comBaud;
      thePort.DataBits = comDataBits;
      thePort.Parity = comParity;
      thePort.StopBits = comStopBits;

      // see if we find the right port
      try
      {
        // On failure the error text is kept for Description, and the port goes back to Closed
        // without starting any threads.
        thePort.Open();
      }
      catch (Exception e)
      {
        errorString = e.Message;
        thePort.Dispose();
        thePort = null;
        status = PortStatus.Closed;
        OnStatusChanged();
        return;
      }

      // we found it
      status = PortStatus.Open;
      OnStatusChanged();
      // Cleared before the send thread and the first read start, so neither sees a stop request
      // left over from an earlier close.
      stopAsync = false;
      if (direction != PortDirection.Input)
      {
        // The send thread is created only for ports that transmit.
        sendThread = new Thread(SendProc);
        sendThread.Start();
      }
      // The read chain is started only for ports that receive.
      if (direction != PortDirection.Output)
      {
        // kick off an asynchronous read
        try
        {
          // One buffer of OverflowSize bytes is reused by every read in the chain, passed along as
          // the async state.
          byte[] buffer = new byte[OverflowSize];
          this.thePort.BaseStream.BeginRead(buffer, 0, buffer.Length, this.thePort_BaseStream_BeginReceive,
            buffer);
        }
        catch
        {
          Close();
        }
      }
    }

    /// <summary>
    /// The function to fire when the port has data available on asynchronous reading.
    /// </summary>
    /// <param name="result">The async status.</param>
    private void thePort_BaseStream_BeginReceive(IAsyncResult result)
    {
      // Callbacks may run on pooled threads, so an existing name is kept rather than renamed.
      if (Thread.CurrentThread.Name == null)
      {
        Thread.CurrentThread.Name = "ComPort receiving";
      }
      byte[] readBuffer = result.AsyncState as byte[];
      int count = 0;
      try
      {
        // An IOException leaves count at 0, so nothing is delivered, but the read chain still
        // continues below.
        count = thePort.BaseStream.EndRead(result);
      }
      // some exceptions are clearly ok to ignore
      catch (System.IO.IOException)
      {
      }
      // others are more likely indicators that the port is closing
      catch
      {
        Close();
        return;
      }
      if (count > 0)
      {
        // Only the bytes actually read are copied out, e.g. a 3-byte read into a larger buffer
        // delivers just those 3 bytes.
        byte[] rxBuffer = new List<byte>(readBuffer).GetRange(0, count).ToArray();
        BufferReceivedData(rxBuffer);
      }
      // start another async read if we've not been told to close the port
      if (!(bool)stopAsync)
      {
        try
        {
          // we don't really need the line below, as the original readBuffer that was passed in is still modified, however passing in a value
          // for state is required by the begin read function
          thePort.BaseStream.BeginRead(readBuffer, 0, readBuffer.Length, this.thePort_BaseStream_BeginReceive,
            readBuffer);
        }
        catch
        {
          Close();
        }
      }
    }

    /// <summary>
    /// This method is executed when the port is actually writing the derived class specific configuration settings.
    /// </summary>
    /// <param name="writer">The XmlTextWriter being used to write the ports outer element.</param>
    protected override void WritePortSpecificConfig(XmlTextWriter writer)
    {
      // Parity and StopBits are written as their enum names, e.g. "None" and "One".
      writer.WriteElementString("Name", this.comPortName);
      writer.WriteElementString("Baud", this.comBaud.ToString());
      writer.WriteElementString("DataBits", this.comDataBits.ToString());
      writer.WriteElementString("Parity", this.comParity.ToString());
      writer.WriteElementString("StopBits", this.comStopBits.ToString());
    }
    #endregion
  }
  #endregion
}
