/*
 * Turns a file into an input port: a watcher on the file's directory reports writes to or creation
 * of that file, and each report queues a thread-pool read of the whole file into the base class's
 * receive buffering. OpenProc runs on the thread started by Port.Open and CloseProc on the thread
 * started by Port.Close. The watcher and its single handler delegate are shared between opening,
 * reading and closing.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace Privifen.Sports.PortLibrary
{
   public class FilePort : Port
   {
      private FileSystemWatcher watcher;

      private string fileName = String.Empty;
      public string FileName
      {
         get
         {
            return this.fileName;
         }
         set
         {
            // The name can be changed only while Closed; during Opening or Closing this throws as
            // well.
            if (this.status != PortStatus.Closed)
            {
               throw new InvalidOperationException(Port.NoModifyOpen);
            }
            this.fileName = value;
         }
      }

      public override string Description
      {
         get
         {
            // The error is shown only once the port is closed, for example after OpenProc could
            // not watch the directory.
            if (this.status == PortStatus.Closed && this.errorString != String.Empty)
            {
               return String.Format("{0} [Error: {1}]", this.fileName, this.errorString);
            }
            return this.fileName;
         }
      }
      public override PortType Type { get { return PortType.File; } }

      public FilePort(PortDirection direction)
         : base(direction)
      {
         // Created once so that CloseProc can detach this same instance with -=.
         this.watcherDelegate = new FileSystemEventHandler(this.watcher_Event);
      }

      protected override void CloseProc()
      {
         if (this.watcher != null)
         {
            // Handlers are detached before Dispose so no further reads are queued from this
            // watcher.
            this.watcher.Changed -= this.watcherDelegate;
            this.watcher.Created -= this.watcherDelegate;
            this.watcher.Dispose();
         }
         lock (this.statusLock)
         {
            this.status = PortStatus.Closed;
         }
         this.OnStatusChanged();
      }

      protected override void OpenProc()
      {
         if (this.direction == PortDirection.Input)
         {
            #region Input

            try
            {
               // A file name without a directory is in the current directory, which is watched.
               string dir = Path.GetDirectoryName(Path.GetFullPath(this.fileName));
               string file = Path.GetFileName(this.fileName);
               this.watcher = new FileSystemWatcher(dir, file);
               this.watcher.EnableRaisingEvents = true;
               this.watcher.IncludeSubdirectories = false;
               // Only last-write changes raise Changed; Created is raised whenever the file
               // appears.
               this.watcher.NotifyFilter = NotifyFilters.LastWrite;
               this.watcher.Changed += this.watcherDelegate;
               this.watcher.Created += this.watcherDelegate;
            }
            catch
            {
               this.errorString = "Directory cannot be watched";
               this.status = PortStatus.Closed;
               this.OnStatusChanged();
               return;
            }
            this.status = PortStatus.Open;
            this.OnStatusChanged();
            // The first read delivers content that is already in the file at open, before any
            // change event.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadProc));

            #endregion
         }
         else
         {
            #region Output
            
            System.Windows.Forms.MessageBox.Show("FilePort does not yet support output");

            this.status = PortStatus.Closed;
            this.OnStatusChanged();

            #endregion
         }
      }

      #region Events

      private FileSystemEventHandler watcherDelegate;
      void watcher_Event(object sender, FileSystemEventArgs e)
      {
         // The match ignores case, so a watched name of Score.txt accepts an event named
         // score.txt.
         if (String.Compare(e.Name, Path.GetFileName(this.fileName), true) == 0)
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadProc));
      }
      #endregion

      private void ReadProc(object state)
      {
         try
         {
            // A missing file, for example one deleted between events, is skipped without error.
            if (File.Exists(this.fileName))
            {
               // Each read passes the full file, not just new bytes; 1024 bytes or more go out at
               // once, smaller content after the 50 ms quiet gap.
               this.BufferReceivedData(File.ReadAllBytes(this.fileName));
            }
         }
         catch (IOException e) when ((e.HResult & 0xFFFF) == 32)
         {
            // A sharing violation: the writing program still holds the file. It is read again
            // after the packet timeout, while the port stays open.
            Thread.Sleep(Port.NewPacketTimeoutMilliseconds);
            if (this.status == PortStatus.Open)
               ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadProc));
         }
         catch
         {
            this.errorString = "Error reading file";
            // Close runs CloseProc on its own thread, which detaches the watcher.
            this.Close();
         }
      }

      protected override void WritePortSpecificConfig(XmlTextWriter writer)
      {
         // Port.FromXml reads this FileName element back into FileName.
         writer.WriteElementString("FileName", this.fileName);
      }
   }
}
