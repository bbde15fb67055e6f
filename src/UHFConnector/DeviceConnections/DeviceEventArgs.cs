/*
 * Three read-only event payloads, each carrying a device id and name. Connection errors add the
 * IP, time and error text, tag reads add the tag string, and schedule notices add nothing more.
 * Values are set once in the constructor and exposed through get-only properties, so one handler
 * cannot alter what the next one sees.
 */
using System;

namespace DeviceConnections
{
    public class DeviceConnErrorEventArgs : EventArgs
    {
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
        {
            IdDevice = idDevice;
            Name = name;
            Ip = ip;
            Date = date;
            Error = error;
        }

        public string IdDevice { get; }
        public string Name { get; }
        public string Ip { get; }
        public DateTime Date { get; }
        public string Error { get; }
    }

    public class TagUHFReceived : EventArgs
    {
        /// <summary>
        /// Tag and name are adjacent string parameters, so swapping them compiles but mislabels the
        /// event.
        /// </summary>
        public TagUHFReceived(string idDevice, string tag, string name)
        {
            IdDevice = idDevice;
            Tag = tag;
            Name = name;
        }

        public string IdDevice { get; }
        public string Tag { get; }
        public string Name { get; }
    }

    public class UHFReaderSchedule : EventArgs
    {
        public UHFReaderSchedule(string idDevice, string name)
        {
            IdDevice = idDevice;
            Name = name;
        }

        public string IdDevice { get; }
        public string Name { get; }
    }
}
