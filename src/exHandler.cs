/*
 * Extension method that joins an exception's message with those of its inner exceptions, each on a
 * new labelled line.
 */
using System;

namespace timetableWatcher_V3
{
    public static class exHandler
    {
        public static string GetExceptionMessages(this Exception e, string msgs = "")
        {
            if (e == null) return String.Empty;
            // An empty msgs is replaced by e.Message. For an outer message "A" with inner "B", the
            // result is "A\r\nInnerException: B".
            if (msgs == "") msgs = e.Message;
            if(e.InnerException != null)
                msgs = msgs + "\r\nInnerException: " + exHandler.GetExceptionMessages(e.InnerException, "");
            return msgs;
        }
    }
}
