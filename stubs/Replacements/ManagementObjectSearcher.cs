// Stand-in for System.Management (WMI), a Windows host service that Mono does not implement.
// It answers the one query the program makes, "SELECT * FROM Win32_SerialPort", from the serial
// ports this machine really has; captions come from sysfs where Linux has them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            foreach (KeyValuePair<string, object> p in properties)
                _properties[p.Key] = p.Value;
        }

        public object this[string propertyName]
        {
            get { return _properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _objects = objects;
        }

        public int Count { get { return _objects.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _queryString;

        public ManagementObjectSearcher(string queryString)
        {
            _queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> result = new List<ManagementBaseObject>();
            if (_queryString.IndexOf("Win32_SerialPort", StringComparison.OrdinalIgnoreCase) < 0)
                return new ManagementObjectCollection(result);
            foreach (string port in SerialPort.GetPortNames())
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties["DeviceID"] = port;
                properties["Caption"] = Caption(port);
                result.Add(new ManagementBaseObject(properties));
            }
            return new ManagementObjectCollection(result);
        }

        /// <summary>
        /// The USB interface name of the port's device where sysfs has one, else a plain caption.
        /// </summary>
        private static string Caption(string port)
        {
            string name = "Communications Port (" + port + ")";
            string usbInterface = Path.Combine("/sys/class/tty", Path.GetFileName(port), "device", "interface");
            try
            {
                if (File.Exists(usbInterface))
                    return File.ReadAllText(usbInterface).Trim() + " - " + name;
            }
            catch (IOException)
            {
            }
            return name;
        }

        public void Dispose()
        {
        }
    }
}
