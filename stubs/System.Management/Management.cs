// Stand-in for WMI (System.Management), the Windows host's management service, which this machine
// lacks. It holds only the members USBImagingTool calls. There are no Windows disks here, so every
// query answers no objects, and no Windows volume events are raised, so the watcher never fires.
using System;
using System.Collections;

namespace System.Management
{
    public class ManagementObject
    {
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            return null;
        }

        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            return new ManagementObjectCollection();
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        public IEnumerator GetEnumerator()
        {
            return new ManagementObject[0].GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection();
        }

        public void Dispose()
        {
        }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher : IDisposable
    {
        public WqlEventQuery Query { get; set; }

#pragma warning disable 67
        public event EventArrivedEventHandler EventArrived;
#pragma warning restore 67

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }
}
