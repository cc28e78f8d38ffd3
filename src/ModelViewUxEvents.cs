/*
 * Relays UI notifications through three string properties, each paired with its own event that
 * fires on every assignment. A worker such as the clone task can set DeviceRedrawRequired to
 * "YES", and subscribers react through DeviceRedrawRequiredEvent. There is no change detection, so
 * assigning the same value twice raises the event twice.
 */
namespace USBImagingTool
{
    public class ModelViewUxEvents
   {
       public event System.ComponentModel.PropertyChangedEventHandler DriveLetterChangeEvent;
       protected void OnPropertyChangedDriveLetter(string newValue)
       {
           // An event with no subscribers is null, and invoking it would throw a
           // NullReferenceException.
           if (DriveLetterChangeEvent != null)
           {
               // The sender is passed as null, and PropertyChangedEventArgs carries the new value
               // instead of a property name, so handlers read the value from PropertyName.
               DriveLetterChangeEvent(null, new System.ComponentModel.PropertyChangedEventArgs(newValue));
           }
       }

       string _DriveLetterStatus = "";
       public string DriveLetterStatus
       {
           get { return _DriveLetterStatus; }
           set { _DriveLetterStatus = value; OnPropertyChangedDriveLetter(value); }
       }



       public event System.ComponentModel.PropertyChangedEventHandler RefreshRequiredEvent;
       protected void OnPropertyChangedRefreshRequired(string newValue)
       {
           if (RefreshRequiredEvent != null)
           {
               RefreshRequiredEvent(null, new System.ComponentModel.PropertyChangedEventArgs(newValue));
           }
       }

       string _RefreshRequired = "";
       public string RefreshRequired
       {
           get { return _RefreshRequired; }
           set { _RefreshRequired = value; OnPropertyChangedRefreshRequired(value); }
       }



       public event System.ComponentModel.PropertyChangedEventHandler DeviceRedrawRequiredEvent;
       protected void OnPropertyChangedDeviceRedrawRequired(string newValue)
       {
           if (DeviceRedrawRequiredEvent != null)
           {
               DeviceRedrawRequiredEvent(null, new System.ComponentModel.PropertyChangedEventArgs(newValue));
           }
       }

       string _DeviceRedrawRequired = "";
       public string DeviceRedrawRequired
       {
           get { return _DeviceRedrawRequired; }
           // The field is stored before the event is raised, so a handler that reads
           // DeviceRedrawRequired already sees the new value.
           set { _DeviceRedrawRequired = value; OnPropertyChangedDeviceRedrawRequired(value); }
       }
   }
}
