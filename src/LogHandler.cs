using System;
using System.IO;
using System.Diagnostics;

using System.Diagnostics.CodeAnalysis;

using System.Threading;
using System.Windows.Forms;

using USBImagingTool;

namespace USBImagingTool
{
    /// <summary>
    /// Handles all request for logging and Exceptions.
    /// </summary>
    public static class LogHandler
    {
        /// <summary>
        /// Both mutexes are unnamed, so they serialize calls within this process only.
        /// </summary>
        static Mutex mutexDebugFile = null;
        static Mutex mutexException = null;

        static String appName = "USBImagingTool";
        /// <summary>
        /// Base path only; LogMessage appends "_MMDDYYYY.log", giving one file per day beside the
        /// executable.
        /// </summary>
        static String debugFileName = Application.StartupPath + "\\" + "USBImagingTool";

        /// <summary>
        /// Static initializer. It Initializes the members. 
        /// </summary>
        static LogHandler()
        {
            mutexDebugFile = new Mutex();
            mutexException = new Mutex();
        }

        /// <summary>
        /// Adds Time to the msg
        /// </summary>
        /// <returns> String contains msg with time </returns>
        public static string AddTimeStamp2Msg()
        {
            // Builds "HH:mm:ss:fff"; 9:05:03.007 gives "09:05:03:007". Each field reads the clock
            // separately, so a value taken across a second boundary can mix two times.
            string msg = ((System.DateTime.Now.Hour.ToString("D2").PadLeft(2, '0')) + ":" + System.DateTime.Now.Minute.ToString("D2").PadLeft(2, '0') + ":" + System.DateTime.Now.Second.ToString("D2").PadLeft(2, '0') + ":" + System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0'));
            return msg;
        }

        /// <summary>
        /// Gets logID as an integer
        /// </summary>
        /// <returns>logID</returns>
        public static int GetLogId()
        {
            // Seed is milliseconds since midnight, 0 to 86,399,999, which fits in an int. Two
            // calls in the same millisecond get the same seed and so the same ID.
            double seed = (((System.DateTime.Now.Hour) * 3600) + ((System.DateTime.Now.Minute) * 60) + (System.DateTime.Now.Second)) * 1000 + (System.DateTime.Now.Millisecond);
            Random rnd = new Random((int)seed);
            // Result is in 0 to 99998 because Next() is never negative.
            return rnd.Next() % 99999;
        }
                
        
        /// <summary>
        /// Interfaces with Event Viewer
        /// </summary>
        /// <param name="strError">Error string to be logged</param>
        /// <param name="objEventType">Error type to be logged</param>
        public static void EventLogger(string strError, EventLogEntryType objEventType)
        {
            using (EventLog eventLog = new EventLog())
            {
                // Writing under this source name needs the source to be registered, which may
                // require administrator rights.
                eventLog.Source = appName;
                eventLog.WriteEntry(strError, objEventType);
            }
        }

        /// <summary>
        /// Just a test function to test conditional compilation with DEBUG keyword.
        /// </summary>
        /// <param name="strLogMessage"></param>
        [Conditional("DEBUG")]
        public static void LogMessage_D(String strLogMessage)
        {
            LogMessage(MSGTYPE.MSGDBG, strLogMessage);
        }

        /// <summary>
        /// Logs msg of type Info
        /// </summary>
        /// <param name="strLogMessage">Message to be logged</param>
        public static void LogMessage(String strLogMessage)
        {
            LogMessage(MSGTYPE.MSGINFO, strLogMessage);
        }

        /// <summary>
        /// Logs msg of the given type. 
        /// </summary>
        /// <param name="nSeverity">Severity of the Message</param>
        /// <param name="strLogMessage">Message to be logged</param>
        public static void LogMessage(MSGTYPE nSeverity, String strLogMessage)
        {
            // Held for the whole append so concurrent lines are not interleaved, and released in
            // the finally even when an exception escapes.
            mutexDebugFile.WaitOne();
            try
            {
                if (debugFileName != String.Empty)
                {               
                    // Line format: timestamp, tab, numeric severity, then the message.
                    strLogMessage = LogHandler.AddTimeStamp2Msg() + "\t" + ((int)nSeverity).ToString() + " \t " + strLogMessage;
                                                    
                    StreamWriter sw = null; 
               
                    try
                    {     
                        // Date parts are read separately, so a call at midnight can combine parts of
                        // two days in the file name.
                        string logFileName = debugFileName + "_" + System.DateTime.Now.Month.ToString("D2")+ System.DateTime.Now.Day.ToString("D2") + System.DateTime.Now.Year.ToString("D2") + ".log";
                        sw = File.AppendText(logFileName);
                        sw.WriteLine(strLogMessage);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        // Failures to write the file go to the event log instead; if that also throws,
                        // the exception escapes after the writer is closed and the mutex released.
                        EventLogger(ex.Message, EventLogEntryType.Error);
                    }
                    catch (DirectoryNotFoundException ex)
                    {
                        EventLogger(ex.Message, EventLogEntryType.Error);
                    }
                    catch (Exception ex)
                    {
                        EventLogger(ex.Message, EventLogEntryType.Error);
                    }
                    finally
                    {
                        // Closing after the catches lets a partly written line still be flushed
                        // when WriteLine fails, and closes the writer when the event log throws.
                        if (sw != null)
                        {
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
            }
            finally
            {
                mutexDebugFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Logs the exceptions with an additional message string
        /// </summary>               
        /// <param name="objEx">Exception object</param>
        /// <param name="strMsg"> Additional message to be logged</param>
        public static void LogException(Exception objEx, string strMsg)
        {
            // The message and the exception become two separate log lines, each with its own
            // timestamp.
            LogMessage(MSGTYPE.MSGERR, strMsg);
            LogException(objEx);
        }

        /// <summary>
        /// Logs Exceptions
        /// </summary>
        /// <param name="objEx">Exception object</param>
        public static void LogException(Exception objEx)
        {
            // Nests the file mutex inside this one; the order is always exception then file, so
            // the two cannot deadlock.
            mutexException.WaitOne();
            try
            {
                string strError = @"Exception : ";
                strError += objEx.Message;
                strError += "\r\n";
                // StackTrace is null for an exception that was never thrown, which adds nothing
                // after the line break.
                strError += objEx.StackTrace;
                LogMessage(MSGTYPE.MSGERR, strError);
            }
            catch(Exception ex)
            {
                EventLogger(@"Exception : " + ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                mutexException.ReleaseMutex();
            }
        }

        /// <summary>
        /// Shows the message to the user in the form of a messagebox
        /// </summary>
        /// <param name="strMessage">Message to be shown</param>
        public static void ShowMessage(string strMessage)
        {
            ShowMessage(strMessage, MSGBOXTYPE.INFORMATION);
        }

        /// <summary>
        /// Shows the msg with specific icon
        /// </summary>
        /// <param name="strMessage">Message to be shown</param>
        /// <param name="msgBoxType">Icon to be shown in the message box</param>
        public static void ShowMessage(string strMessage, MSGBOXTYPE msgBoxType)
        {
            IntPtr hWnd = default(IntPtr);

            MainForm form = Program.GetMainForm();
            if (form != null)
                hWnd = form.GetHandle();

            // Without a main form nothing is shown, and the message is not logged either.
            if (null != form)
            {
                form.Activate();
                string strApplicationTitle = Utility.AssemblyTitle;

                MessageBoxIcon icon = new MessageBoxIcon();
                switch (msgBoxType)
                {
                    case MSGBOXTYPE.ERROR:
                        icon = MessageBoxIcon.Error;
                        break;

                    case MSGBOXTYPE.WARNING:
                        icon = MessageBoxIcon.Warning;
                        break;

                    // Any value other than ERROR or WARNING shows the information icon.
                    default:
                        icon = MessageBoxIcon.Information;
                        break;
                }

                MessageBox.Show(new WindowWrapper(hWnd), strMessage, strApplicationTitle, MessageBoxButtons.OK, icon);
            }
        }
    }
}
