// Stand-in for the SystemWrapper library: holds a DateTime.
using System;
using SystemInterface;

namespace SystemWrapper
{
    public class DateTimeWrap : IDateTime
    {
        public DateTimeWrap(DateTime dateTime)
        {
            DateTimeInstance = dateTime;
        }

        public DateTime DateTimeInstance { get; }
    }
}
