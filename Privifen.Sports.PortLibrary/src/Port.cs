using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Net;
using System.IO.Ports;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// This is the class that every communications method derives from. It is still 
   /// abstract and cannot be instantiated by itself. This interface (read as Class) handles all events and 
   /// status and methods that are common to all ports. Input, output, updating the monitor 
   /// form, sending and receiving data, and doing all of these things on separate threads is all 
   /// handled within this class.
   /// This class also contains factory methods to create instances of specific ports and read 
   /// port information from XML.
   /// </summary>
   public abstract class Port : IEquatable<Port>
   {
      #region Events

      public delegate void ReceiveDataEventHandler(Port sender, byte[] data);
      /// <summary>Fired after data is received</summary>
      public event ReceiveDataEventHandler ReceiveData
      {
         // Synchronized locks on this instance, so adding and removing handlers from different
         // threads cannot lose a subscription.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { this._receiveData += value; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { this._receiveData -= value; }
      }

      /// <summary>
      /// Raised with each batch sent; data is the bytes of one queued message.
      /// </summary>
      public delegate void TransmitDataEventHandler(Port sender, byte[] data);
      /// <summary>Fired after data is transmitted</summary>
      public event TransmitDataEventHandler TransmitData
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { this._transmitData += value; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { this._transmitData -= value; }
      }

      public delegate void StatusChangedEventHandler(Port sender, PortStatus status);
      /// <summary>Fired when the status of the port changes</summary>
      public event StatusChangedEventHandler StatusChanged
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { this._statusChanged += value; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { this._statusChanged -= value; }
      }

      /// <summary>
      /// Raised after every received packet and every transmit, so one handler can drive an
      /// activity light without subscribing to both data events.
      /// </summary>
      public delegate void ActiveEventHandler(Port sender);
      /// <summary>Fired when any data is transmitted or received</summary>
      public event ActiveEventHandler Active
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { this._active += value; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { this._active -= value; }
      }

      #endregion

      #region Generic Properties

      /// <summary>
      /// Returns true if the port is open, which it really shouldn't be for creating XML or 
      /// for creating a port instance. True is only returned if the port status is 
      /// PortStatus.Open
      /// </summary>
      public bool IsOpen { get { return this.status == PortStatus.Open; } }

      /// <summary>
      /// This returns true if the port is open, because this method returns true only if the port 
      /// status is open
      /// </summary>
      public bool IsReady { get { return this.IsOpen; } }

      /// <summary>
      /// The base never reports equality, even for the same instance; a derived port must override
      /// this to compare settings.
      /// </summary>
      public virtual bool Equals(Port other)
      {
         return false;
      }
      
      #endregion

      #region Port Type-Specific Methods, Fields, and Properties

      /// <summary>
      /// This is a string which is *basically* the "name" of the port. For IP addresses, it may be 
      /// the IP address and port in a string format, it could possible be the display text of what could 
      /// be chosen from the combo box, in serial ports, it could be the port name and the baud rate of the 
      /// port, or whatever the individual port might choose to have it be.
      /// </summary>
      public abstract string Description { get; }

      /// <summary>
      /// Written as the "type" attribute by WriteConfig and parsed back with Enum.Parse in FromXml,
      /// so renaming a member breaks saved settings.
      /// </summary>
      public abstract PortType Type { get; }

      /// <summary>
      /// Stores the current status of the port
      /// </summary>
      protected PortStatus status;
      /// <summary>Gets the status of the port at the time it was last accessed</summary>
      public PortStatus Status { get { return this.status; } }

      /// <summary>
      /// Stores the direction of the port
      /// </summary>
      protected PortDirection direction;
      /// <summary>
      /// Fixed at construction; there is no setter, so a port never changes between input and
      /// output.
      /// </summary>
      public PortDirection Direction { get { return this.direction; } }

      /// <summary>
      /// Returns a string if an error occurs that the program wants to have returned, but can't because of the 
      /// asynchronous port and calls. Also can be used to display invalid inputs to the user.
      /// </summary>
      protected string errorString = String.Empty;
      /// <summary>
      /// This is the error string. If only CloseProc was called asynchronously without a reliable way to specify 
      /// this error message, this should still return something useful. That is, the code that handles the 
      /// management of the port (the one that calls Open, CloseProc etc.) should have the ability to detect 
      /// the difference between the port being closed because it was designed to and failing due to some error. 
      /// This will return a descriptive error string if there is one.
      /// </summary>
      public string ErrorString { get { return this.errorString; } }

      /// <summary>All members that are involved in use with changing the status variable - status</summary>
      protected object statusLock = new object();
      /// <summary>All non-thread safe things involved with opening or closing threads - openThread, sendThread, or closeThread</summary>
      protected object threadLock = new object();

      /// <summary>This is the thread that opens connections - does the asynchronous open. </summary>
      protected Thread openThread;
      /// <summary>This handles the threaded output to the port - handles Send calls that might be used within a debug 
      /// call or within the stream that executes every given tick. This sends outbound data.</summary>
      protected Thread sendThread;
      /// <summary>This handles asynchronous closing of things - asynchronous close request.</summary>
      protected Thread closeThread;
      /// <summary>SendEvent is an auto reset event for asynchronously handling outbound data. 
      /// This just saies that data is ready to be sent and the event tells the thread to send data - event to get the 
      /// sending thread's attention and cause it to process the buffer.</summary>
      protected AutoResetEvent sendEvent = new AutoResetEvent(false);

      /// <summary>Flag to cancel an open that is still in progress.</summary>
      protected object stopAsync = false;

      /// <summary>Contains all data to be sent out of the port while the port is open. If the 
      /// port is closed, this is not used.</summary>
      protected List<byte[]> sendBuffer = new List<byte[]>();
      /// <summary>
      /// Shared message texts; they are static but not readonly, so assigning them changes every
      /// port.
      /// </summary>
      protected static string NoModifyOpen = "Cannot modify port settings while open.";
      protected static string NoSendInput = "Cannot send data on an input port.";
      /// <summary>50 - the number of milliseconds that need to elapse after the message packet was sent before it is 
      /// forced to be finished and closed.</summary>
      protected static int NewPacketTimeoutMilliseconds = 50;
      /// <summary>200 - how long does it take for the port to be forced closed, everything to be cleaned up and the 
      /// form to exit.</summary>
      protected static int CloseTimeoutMilliseconds = 200;

      #endregion

      #region Port Functional Methods

      /// <summary>
      /// Lets CloseMonitor re-invoke itself on the form's UI thread.
      /// </summary>
      private delegate void CloseMonitorCallback();
      public void ShowMonitor()
      {
         this.ShowMonitor(null);
      }

      /// <summary>
      /// This method opens the monitor form, which shows the incoming and/or outgoing data of the port 
      /// depending on its direction.
      /// </summary>
      public void ShowMonitor(FormColorScheme colorScheme)
      {
         // Only one monitor per port; a second call while it is shown does nothing, even with a
         // different colour scheme.
         if (this.monitor == null)
         {
            this.monitor = new MonitorForm();
            this.monitor.Direction = this.direction;
            // Subscribed before Show so closing by the user also unhooks the monitor delegates.
            this.monitor.FormClosing += new FormClosingEventHandler(this.monitor_FormClosing);
            this.monitor.Text = this.direction.ToString() + " Monitor - " + this.Description;
            if (colorScheme != null)
            {
               this.monitor.ColorScheme = colorScheme;
            }
            // Input and Both ports feed the received side of the monitor; an Output port never
            // subscribes it.
            if (this.direction != PortDirection.Output)
            {
               // Added to the private field directly, so the synchronized event accessors are not
               // used here.
               this._receiveData += this.monitorReceiveDelegate;
            }
            if (this.direction != PortDirection.Input)
            {
               this._transmitData += this.monitorTransmitDelegate;
            }
            // Non-modal, so the caller's thread must run a message loop for the form to stay
            // responsive.
            this.monitor.Show();
         }
      }

      /// <summary>Closes the monitor form, if there is one.</summary>
      public void CloseMonitor()
      {
         if (this.monitor != null)
         {
            // Port threads may call this; Invoke blocks until the UI thread has closed the form.
            if (this.monitor.InvokeRequired)
            {
               CloseMonitorCallback cb = new CloseMonitorCallback(this.CloseMonitor);
               this.monitor.Invoke(cb);
            }
            else
            {
               // Close raises FormClosing, which already unhooks the delegates and nulls the
               // field; nulling again here is harmless.
               this.monitor.Close();
               this.monitor = null;
            }
         }
      }

      /// <summary>
      /// This method gets called any time the monitor is closed, event or perhaps due to code. It removes the delegate for the 
      /// previously set monitor and nulls it out.
      /// </summary>
      private void monitor_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Must mirror the conditions in ShowMonitor exactly, or a delegate is removed that was
         // never added, or one is left attached.
         if (this.direction != PortDirection.Output)
         {
            this._receiveData -= this.monitorReceiveDelegate;
         }
         if (this.direction != PortDirection.Input)
         {
            this._transmitData -= this.monitorTransmitDelegate;
         }
         this.monitor = null;
      }

      protected MonitorForm monitor;
      protected ReceiveDataEventHandler monitorReceiveDelegate;
      protected TransmitDataEventHandler monitorTransmitDelegate;

      /// <summary>
      /// This is for incoming monitoring to the monitor form
      /// </summary>
      protected void UpdateMonitorIn(Port sender, byte[] data)
      {
         if (this.monitor != null)
         {
            // Exceptions from the form, such as when it is being disposed on another thread, are
            // swallowed so a closing monitor cannot break receiving.
            try
            {
               this.monitor.DataIn(this, data);
            }
            catch (Exception)
            {
               return;
            }
         }
      }

      /// <summary>
      /// Same as the method above, but for outgoing messages
      /// </summary>
      protected void UpdateMonitorOut(Port sender, byte[] data)
      {
         if (this.monitor != null)
         {
            try
            {
               this.monitor.DataOut(this, data);
            }
            catch (Exception)
            {
               return;
            }
         }
      }

      #endregion

      #region input events

      /// <summary>
      /// Holds bytes received since the last packet was passed on; guarded by its own lock and by
      /// eventLock.
      /// </summary>
      private List<byte> receiveBuffer = new List<byte>();

      /// <summary>1024 - the number of buffered received bytes at which the data is passed on 
      /// without waiting for the packet timeout.</summary>
      protected static int OverflowSize = 1024;

      /// <summary>
      /// Used for buffering incoming events. All members that are used with receiveData, _transmitData, or the receive buffer
      /// </summary>
      private object eventLock = new object();
      /// <summary>
      /// One-shot timer: fires once, NewPacketTimeoutMilliseconds after it was last started, to
      /// flush a partial packet.
      /// </summary>
      private System.Timers.Timer timer;

      /// <summary>
      /// The monitor delegates are created once here so the same instances can later be removed
      /// from the events.
      /// </summary>
      public Port(PortDirection direction)
      {
         this.direction = direction;
         this.status = PortStatus.Closed;
         this.monitorReceiveDelegate = new ReceiveDataEventHandler(this.UpdateMonitorIn);
         this.monitorTransmitDelegate = new TransmitDataEventHandler(this.UpdateMonitorOut);
         this.timer = new System.Timers.Timer(Port.NewPacketTimeoutMilliseconds);
         // With AutoReset off the timer stops after firing, and BufferReceivedData restarts it
         // when more bytes arrive.
         this.timer.AutoReset = false;
         this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
      }

      /// <summary>
      /// This event allows data to be buffered for a given amount of delay. It's only 
      /// task is to make sure we aren't expecting additional data - after a certain 
      /// interval of no receive data events occuring, this method will force a packet to 
      /// be received and all of the buffered data to receive data event.
      /// </summary>
      private void timer_Elapsed(Object sender, System.Timers.ElapsedEventArgs args)
      {
         // Taking eventLock first, as BufferReceivedData does, keeps the flush from running
         // between a buffer append and the timer check and keeps the lock order the same.
         lock (this.eventLock)
         {
            byte[] bytes = null;
            lock (this.receiveBuffer)
            {
               // A timer firing just after an overflow flush finds the buffer empty and raises
               // nothing.
               if (this.receiveBuffer.Count > 0)
               {
                  bytes = this.receiveBuffer.ToArray();
                  this.receiveBuffer.Clear();
               }
            }
            if (bytes != null)
            {
               // OnReceiveData raises Active as well.
               this.OnReceiveData(bytes);
            }
         }
      }

      /// <summary>
      /// This method performs operations that handle incoming data, bearing 
      /// in mind that data may not all come at once. After a given amount of bytes 
      /// have been received, it gets passed on to its final destination, the receive 
      /// data event.
      /// </summary>
      protected void BufferReceivedData(byte[] bytes)
      {
         lock (this.eventLock)
         {
            lock (this.receiveBuffer)
            {
               this.receiveBuffer.AddRange(bytes);
               // Example: with OverflowSize 1024, chunks of 600 and 500 bytes make 1100, passed on
               // as one 1100-byte packet; packets can exceed 1024.
               if (this.receiveBuffer.Count >= Port.OverflowSize)
               {
                  bytes = this.receiveBuffer.ToArray();
                  this.receiveBuffer.Clear();
               }
               else
               {
                  bytes = null;
               }
            }
            if (bytes != null)
            {
               // Restarting after an overflow flush means the following bytes also get a full
               // timeout before being flushed.
               this.timer.Stop();
               this.timer.Start();
               this.OnReceiveData(bytes);
            }
            else
            {
               // Each chunk restarts the timeout, so a packet ends after a quiet gap, not a fixed
               // time after its first byte.
               this.timer.Stop();
               this.timer.Start();
            }
         }
      }

      #endregion

      #region Port Output and threaded port input processes

      /// <summary>
      /// This method is called asynchrnously/on a different thread after the request has been made to open the port. 
      /// This method should perform all mojor code and checks necessary to ensure that the port is in working condition, 
      /// then, once this port is in working condition, it should set the status variable to port status open.
      /// </summary>
      protected virtual void OpenProc()
      {

      }

      /// <summary>
      /// This method forces an open process to close - this is called from the main thread, since such a request could come 
      /// at any time - always when the port is still opening.
      /// </summary>
      protected virtual void CancelOpen()
      {

      }

      /// <summary>
      /// This method pertains to any outbound messages that were queued up before the port was opened.
      /// </summary>
      protected virtual void SendProc()
      {

      }

      /// <summary>
      /// This method handles the process of closing everything in the class. It is virtual, so in the specifc port 
      /// class to be inherited from, this should *probably* be overridden to close the things that only that specific 
      /// port uses.
      /// </summary>
      protected virtual void CloseProc()
      {

      }

      #endregion

      #region Event Delegates

      private ReceiveDataEventHandler _receiveData;
      /// <summary>
      /// Called while eventLock is held, so handlers run on the timer or receive thread and must
      /// not block for long.
      /// </summary>
      protected void OnReceiveData(byte[] data)
      {
         // Copied first: the monitor may remove its handler on another thread between the check
         // and the call.
         ReceiveDataEventHandler handler = this._receiveData;
         if (handler != null)
         {
            handler(this, data);
         }
         this.OnActive();
      }

      private TransmitDataEventHandler _transmitData;
      protected void OnTransmitData(byte[] data)
      {
         TransmitDataEventHandler handler = this._transmitData;
         if (handler != null)
         {
            handler(this, data);
         }
         this.OnActive();
      }

      private StatusChangedEventHandler _statusChanged;
      /// <summary>
      /// Reports the status at the time of the call, which may already differ from the status the
      /// caller set.
      /// </summary>
      protected void OnStatusChanged()
      {
         if (this._statusChanged != null)
         {
            this._statusChanged(this, this.status);
         }
      }

      private ActiveEventHandler _active;
      private void OnActive()
      {
         if (this._active != null)
         {
            this._active(this);
         }
      }

      #endregion

      #region Port Interaction Methods

      /// <summary>
      /// This method queues data to be sent out of the port. Data is only queued while the port is open. 
      /// This method will also throw an exception that requires a try catch if the port is an input port.
      /// </summary>
      public void SendData(byte[] data)
      {
         // Thrown before any locking, even while the port is closed.
         if (this.direction == PortDirection.Input)
         {
            throw new InvalidOperationException(Port.NoSendInput);
         }
         
         lock (this.statusLock)
         {
            // Data sent while not open is dropped, not queued for later.
            if (this.status == PortStatus.Open)
            {
               lock (this.sendBuffer)
               {
                  this.sendBuffer.Add(data);
               }
            }
            // Signalled even when nothing was queued, so the send thread wakes and finds the
            // buffer empty.
            this.sendEvent.Set();
         }
      }

      /// <summary>
      /// This method opens the port on a separate thread and never blocks. 
      /// If the port is not closed, the method returns without doing anything.
      /// </summary>
      public void Open()
      {
         // The check and the move to Opening happen under one lock, so two concurrent Open calls
         // start only one open thread.
         lock (this.statusLock)
         {
            if (this.status != PortStatus.Closed)
            {
               return; 
            }
            this.status = PortStatus.Opening;
         }
         this.OnStatusChanged();
         // Cleared after the status event, so a StatusChanged handler may still see the previous
         // error.
         this.errorString = String.Empty;
         lock (this.threadLock)
         {
            // OpenProc runs on this thread and is responsible for setting the status to Open or
            // back to Closed.
            this.openThread = new Thread(new ThreadStart(this.OpenProc));
            this.openThread.Name = this.GetType().Name + " opening";
            this.openThread.Start();
         }
      }

      /// <summary>
      /// This method closes the port - it should only be called if the port is open, and if it is not open, 
      /// the method should return immediately without doing anything. If this is used and the given port 
      /// implementation is asynchronous (which will be in most cases, if not all), then the current it 
      /// is recommended that the port status code is monitored and the method waits for the status to become 
      /// idle of when the port becomes closed.
      /// </summary>
      public void Close()
      {
         lock (this.statusLock)
         {
            if (this.status != PortStatus.Open)
            {
               // Opening is cancelled and then closed like an open port; Closed and Closing return
               // without doing anything.
               if (this.status == PortStatus.Opening)
               {
                  // Runs with statusLock held, so an override must not wait for a thread that
                  // needs that lock.
                  this.CancelOpen();
               }
               else
               {
                  return;
               }
            }
            this.status = PortStatus.Closing;
         }
         this.OnStatusChanged();
         this.errorString = String.Empty;
         // CloseProc runs on its own thread and must set the status back to Closed; the status
         // stays Closing until then.
         lock (this.threadLock)
         {
            this.closeThread = new Thread(new ThreadStart(this.CloseProc));
            this.closeThread.Name = this.GetType().ToString() + " closing";
            this.closeThread.Start();
         }
      }
      #endregion

      #region XML Methods

      /// <summary>
      /// This method serializes a port into an XmlTextWriter so that it can be read later on. 
      /// All non-port specific items are serialized here, and port-specific 
      /// items (such as the port number, ip address, com port name, baud rate, stop bits, etc. are serialized 
      /// in the called overridden function)
      /// 
      /// It starts the element off, writes the type, writes the port-specific XML, and closes the element.
      /// </summary>
      /// <param name="writer"></param>
      public void WriteConfig(XmlTextWriter writer)
      {
         // Produces <Port type="...">; FromXml reads until the matching end element, so child
         // elements must not be named Port.
         writer.WriteStartElement("Port");
         writer.WriteAttributeString("type", this.Type.ToString());
         this.WritePortSpecificConfig(writer);
         writer.WriteEndElement();
      }

      /// <summary>
      /// This method is overridden in the port class specifically, but the calling method checks for non port 
      /// specific behavior and calls this (in this Port Foundation Class) and the child class that can 
      /// create the port with the underlying data specified by the user.
      /// </summary>
      /// <param name="writer"></param>
      protected abstract void WritePortSpecificConfig(XmlTextWriter writer);

      /// <summary>
      /// This method creates a port based on the type and direction that are passed into it. Types that are 
      /// not known give an unconfigured port.
      /// </summary>
      /// <param name="type">Type of port requested</param>
      /// <param name="direction">Direction required by the method</param>
      /// <returns>The port of that type</returns>
      public static Port FromType(PortType type, PortDirection direction)
      {
         // Unconfigured and any unknown value give an UnconfiguredPort, so a bad type never yields
         // null.
         switch (type)
         {
            case PortType.Com:
               return new ComPort(direction);
            case PortType.Tcp:
               return new TcpPort(direction);
            case PortType.Udp:
               return new UdpPort(direction);
            case PortType.File:
               return new FilePort(direction);
            default:
               return new UnconfiguredPort(direction);
         }
      }

      /// <summary>
      /// This method is similar to the above, but checks the type and then the specific settings pertaining to 
      /// that port type. It is a method that is in a non-derived class because it is one of very few methods that 
      /// checks the xml for setting values.
      /// </summary>
      /// <param name="reader">Reader positioned on the Port element, which is read up to the end of that element 
      /// to further initialize the port</param>
      /// <param name="direction">Required port direction. This should have already been defined 
      /// in the method that calls this method.</param>
      /// <returns>The port, once read from the settings node and initialized properly.</returns>
      public static Port FromXml(XmlTextReader reader, PortDirection direction)
      {
         // Throws if the attribute is missing or not a PortType name; the caller must handle
         // malformed settings.
         PortType type = (PortType)Enum.Parse(typeof(PortType), reader.GetAttribute("type"));
         Port port = Port.FromType(type, direction);
         switch (type)
         {
            case PortType.Com:
               ComPort comPort = port as ComPort;
               // Reads until the closing Port tag; unknown elements are skipped, and each value is
               // read from the text node right after its start tag.
               do
               {
                  reader.Read();
                  if (reader.NodeType == XmlNodeType.Element)
                  {
                     switch (reader.Name)
                     {
                        case "Name":
                           // An empty element has no text node, so the next read is not text and
                           // its value is the empty string, which Convert may reject.
                           reader.Read();
                           comPort.ComPortName = reader.Value;
                           break;
                        case "Baud":
                           reader.Read();
                           comPort.ComBaud = Convert.ToInt32(reader.Value);
                           break;
                        case "DataBits":
                           reader.Read();
                           comPort.ComDataBits = Convert.ToInt32(reader.Value);
                           break;
                        case "Parity":
                           reader.Read();
                           comPort.ComParity = (Parity)Enum.Parse(typeof(Parity), reader.Value);
                           break;
                        case "StopBits":
                           reader.Read();
                           comPort.ComStopBits = (StopBits)Enum.Parse(typeof(StopBits), reader.Value);
                           break;
                     }
                  }
                  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Port")
                  {
                     break;
                  }
               }
               while (!reader.EOF);
               break;
            case PortType.Tcp:
               TcpPort tcpPort = port as TcpPort;
               do
               {
                  reader.Read();
                  if (reader.NodeType == XmlNodeType.Element)
                  {
                     switch (reader.Name)
                     {
                        case "Listen":
                           reader.Read();
                           tcpPort.TcpListen = Convert.ToBoolean(reader.Value);
                           break;
                        case "NetworkPort":
                           reader.Read();
                           tcpPort.TcpNetworkPort = Convert.ToInt32(reader.Value);
                           break;
                        case "ListenAddress":
                           reader.Read();
                           tcpPort.TcpListenAddr = IPAddress.Parse(reader.Value);
                           break;
                        case "Address":
                           reader.Read();
                           // Address may repeat; each occurrence adds one more address instead of
                           // replacing the list.
                           tcpPort.TcpAddrs.Add(IPAddress.Parse(reader.Value));
                           break;
                     }
                  }
                  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Port")
                  {
                     break;
                  }
               }
               while (!reader.EOF);
               break;
            case PortType.Udp:
               UdpPort udpPort = port as UdpPort;
               do
               {
                  reader.Read();
                  if (reader.NodeType == XmlNodeType.Element)
                  {
                     switch (reader.Name)
                     {
                        case "NetworkPort":
                           reader.Read();
                           udpPort.UdpNetworkPort = Convert.ToInt32(reader.Value);
                           break;
                     }
                  }
                  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Port")
                  {
                     break;
                  }
               }
               while (!reader.EOF);
               break;
            case PortType.File:
               FilePort filePort = port as FilePort;
               do
               {
                  reader.Read();
                  if (reader.NodeType == XmlNodeType.Element)
                  {
                     switch (reader.Name)
                     {
                        case "FileName":
                           reader.Read();
                           filePort.FileName = reader.Value;
                           break;
                     }
                  }
                  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Port")
                  {
                     break;
                  }
               }
               while (!reader.EOF);
               break;
            // The reader must still be moved past the end of the element so the caller continues
            // after this port.
            case PortType.Unconfigured:
               do
               {
                  reader.Read();
                  if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Port")
                  {
                     break;
                  }
               }
               while (!reader.EOF);
               break;
         }
         return port;
      }

      /// <summary>
      /// This method returns an appropriate winsock code error - this might later 
      /// be moved into the class for TCP of udp, but it will probably wind up here.
      /// </summary>
      /// <param name="code"></param>
      /// <returns></returns>
      protected static string WinsockError(int code)
      {       
         // Codes without a matching case fall through to "Code n", for example "Code 10061" if
         // that code has no case.
         switch ((SocketExceptionErrorCode)code)
         {
            case SocketExceptionErrorCode.OperationAborted:
               return "Operation aborted.";
            case SocketExceptionErrorCode.ConnectionTimedOut:
               return "Connection timed out.";
            case SocketExceptionErrorCode.BadProtocolOption:
               return "Bad protocol option.";
            case SocketExceptionErrorCode.ConnectionRefused:
               return "Connection refused.";
            case SocketExceptionErrorCode.AddressInUse:
               return "Address is already in use.";
            case SocketExceptionErrorCode.AddressNotAvailable:
               return "Address is not available.";
            case SocketExceptionErrorCode.NetworkDown:
               return "Network is down.";
            case SocketExceptionErrorCode.NetworkUnreachable:
               return "Network is unreachable.";
            case SocketExceptionErrorCode.NotConnected:
               return "Failed to make connection.";
            case SocketExceptionErrorCode.Interrupted:
               return "Process was interrupted by user.";
         }
         return "Code " + code.ToString();
      }

      /// <summary>
      /// This method lets outside classes reference the version number of this DLL.
      /// </summary>
      /// <returns>Port version number</returns>
      public static string GetVersion()
      {
         // Reads the file version of the assembly on disk, not the assembly version; the revision
         // part is left out.
         FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
         return String.Format("{0}.{1}.{2}", info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart);
      }
      #endregion
   }
}
