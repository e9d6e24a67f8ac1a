// Stand-in for WMI (System.Management) on machines that have none, such as Linux under Mono.
// It answers the three classes that Comm.Helper.ManagementHelper reads from this machine's own
// facts: Win32_Processor from /proc/cpuinfo, Win32_DiskDrive from /sys/block and
// Win32_NetworkAdapterConfiguration from the network interfaces. Only the members that
// ManagementHelper calls are here.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    /// <summary>
    /// WMI 类：按类名读取本机的实例
    /// </summary>
    public class ManagementClass : IDisposable
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            switch (path)
            {
                case "Win32_Processor":
                    return new ManagementObjectCollection(Processors());
                case "Win32_DiskDrive":
                    return new ManagementObjectCollection(Disks());
                case "Win32_NetworkAdapterConfiguration":
                    return new ManagementObjectCollection(Adapters());
                default:
                    // Unknown classes throw NotSupportedException in this stub, unlike
                    // System.Management, which throws a ManagementException.
                    throw new NotSupportedException("No stand-in for WMI class " + path);
            }
        }

        /// <summary>
        /// Empty in this stub, whereas the real class releases its underlying WMI object.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// 每个 physical id 一个处理器，ProcessorId 为其签名
        /// </summary>
        private static IEnumerable<ManagementObject> Processors()
        {
            string[] keys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU part", "CPU revision" };
            Dictionary<string, string> signatures = new Dictionary<string, string>();
            foreach (string block in File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (string line in block.Split('\n').Where(l => l.Contains(':')))
                {
                    fields[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
                }
                // ProcessorId here is the cpuinfo fields joined by hyphens, whereas WMI reports a
                // hexadecimal value read from the processor itself.
                string signature = string.Join("-", keys.Where(fields.ContainsKey).Select(k => fields[k]));
                string physicalId = fields.ContainsKey("physical id") ? fields["physical id"] : "0";
                if (signature.Length > 0 && !signatures.ContainsKey(physicalId)) signatures[physicalId] = signature;
            }
            return signatures.Values.Select(s => new ManagementObject("ProcessorId", s));
        }

        /// <summary>
        /// /sys/block 中不在 devices/virtual 下的磁盘，Model 为 device/model，没有时为磁盘名
        /// </summary>
        private static IEnumerable<ManagementObject> Disks()
        {
            foreach (string disk in Directory.GetFileSystemEntries("/sys/block").OrderBy(d => d))
            {
                string name = Path.GetFileName(disk);
                if (Directory.Exists("/sys/devices/virtual/block/" + name)) continue;
                string model = Path.Combine(disk, "device/model");
                yield return new ManagementObject("Model", File.Exists(model) ? File.ReadAllText(model).Trim() : name);
            }
        }

        /// <summary>
        /// 除回环外的网卡，IPEnabled 为是否有单播地址，MacAddress 为冒号分隔的大写十六进制
        /// </summary>
        private static IEnumerable<ManagementObject> Adapters()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                ManagementObject mo = new ManagementObject("IPEnabled", adapter.GetIPProperties().UnicastAddresses.Count > 0);
                mo.Properties.Add("MacAddress", string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))));
                yield return mo;
            }
        }
    }

    /// <summary>
    /// WMI 实例集合
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> items)
        {
            this.items = items.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// WMI 实例
    /// </summary>
    public class ManagementObject : IDisposable
    {
        public PropertyDataCollection Properties { get; private set; }

        internal ManagementObject(string name, object value)
        {
            Properties = new PropertyDataCollection();
            Properties.Add(name, value);
        }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// WMI 实例的属性集合
    /// </summary>
    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

        public PropertyData this[string propertyName]
        {
            // An unknown name throws KeyNotFoundException in this stub, unlike System.Management,
            // which throws a ManagementException.
            get { return properties[propertyName]; }
        }

        internal void Add(string name, object value)
        {
            properties[name] = new PropertyData { Value = value };
        }
    }

    /// <summary>
    /// WMI 实例的属性
    /// </summary>
    public class PropertyData
    {
        public object Value { get; internal set; }
    }
}
