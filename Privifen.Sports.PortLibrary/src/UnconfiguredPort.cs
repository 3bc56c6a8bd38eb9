using System;
using System.Xml;

namespace Privifen.Sports.PortLibrary
{
   /// <summary>
   /// This is a default/empty port type - which means 
   /// it doesn't do anything, but the port is still in 
   /// an initialized state, so calls to read and write config 
   /// don't throw exceptions.
   /// </summary>
   public class UnconfiguredPort : Port
   {
      public override string Description { get { return "Unconfigured port"; } }
      public override PortType Type { get { return PortType.Unconfigured; } }
      public UnconfiguredPort(PortDirection direction) : base(direction) 
      {
      }
      protected override void WritePortSpecificConfig(XmlTextWriter writer)
      {
      }
      /// <summary>
      /// Has nothing to open, so it returns to Closed and a caller never sees the port as Open.
      /// </summary>
      protected override void OpenProc()
      {
         this.status = PortStatus.Closed;
         this.OnStatusChanged();
      }
      protected override void CloseProc()
      {
         this.status = PortStatus.Closed;
         this.OnStatusChanged();
      }
   }
}
