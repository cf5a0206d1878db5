using System;

namespace IdolMonitor
{
    public static class LocalDateTime
    {
        // The current local time, against which the event's start and end are read.
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
