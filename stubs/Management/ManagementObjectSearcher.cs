// Stand-in for WMI (System.Management), which does not run under Mono: only the members GpuInfo
// calls. It answers "SELECT ... FROM Win32_VideoController" with this machine's PCI display
// controllers and "SELECT ... FROM Win32_PnPSignedDriver" with its PCI devices bound to a driver,
// read from sysfs (/sys, or the folder named by the environment variable ASF_SYSFS_DIR). A device's
// name comes from pci.ids when that file is installed; its driver version is the kernel module's
// version, or the kernel release for a driver that has none.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>One result of a query: its properties by name.</summary>
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }

    /// <summary>The results of a query.</summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    /// <summary>Runs a WQL query over the machine's PCI devices.</summary>
    public class ManagementObjectSearcher
    {
        private static readonly string[] PciIdsFiles = { "/usr/share/misc/pci.ids", "/usr/share/hwdata/pci.ids" };
        private readonly string className;

        public ManagementObjectSearcher(string queryString)
        {
            className = Regex.Match(queryString, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        public ManagementObjectCollection Get()
        {
            bool video = className.Equals("Win32_VideoController", StringComparison.OrdinalIgnoreCase);
            if (!video && !className.Equals("Win32_PnPSignedDriver", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid class " + className);
            }

            string sysfs = Environment.GetEnvironmentVariable("ASF_SYSFS_DIR") ?? "/sys";
            string devices = Path.Combine(sysfs, "bus/pci/devices");
            List<ManagementBaseObject> found = new List<ManagementBaseObject>();
            if (!Directory.Exists(devices))
            {
                return new ManagementObjectCollection(found);
            }

            foreach (string device in Directory.GetDirectories(devices).OrderBy(d => d, StringComparer.Ordinal))
            {
                // uevent holds DRIVER (when bound), PCI_CLASS (hex, base class in the top byte) and PCI_ID.
                Dictionary<string, string> uevent = File.ReadAllLines(Path.Combine(device, "uevent"))
                    .Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
                string driver;
                uevent.TryGetValue("DRIVER", out driver);
                bool display = (Convert.ToInt32(uevent["PCI_CLASS"], 16) >> 16) == 0x03;
                if (video ? !display : driver == null)
                {
                    continue;
                }

                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties[video ? "Name" : "DeviceName"] = DeviceName(uevent["PCI_ID"]);
                properties["DriverVersion"] = driver == null ? null : DriverVersion(sysfs, driver);
                found.Add(new ManagementBaseObject(properties));
            }
            return new ManagementObjectCollection(found);
        }

        private static string DriverVersion(string sysfs, string driver)
        {
            string version = Path.Combine(sysfs, "module", driver.Replace('-', '_'), "version");
            return (File.Exists(version) ? File.ReadAllText(version) : File.ReadAllText("/proc/sys/kernel/osrelease")).Trim();
        }

        /// <summary>"Vendor Device" from pci.ids for an id "VVVV:DDDD", as lspci names it.</summary>
        private static string DeviceName(string pciId)
        {
            string[] id = pciId.ToLowerInvariant().Split(':');
            string ids = PciIdsFiles.FirstOrDefault(File.Exists);
            string vendor = null;
            if (ids != null)
            {
                foreach (string line in File.ReadLines(ids))
                {
                    if (vendor == null)
                    {
                        if (line.StartsWith(id[0] + "  ")) vendor = line.Substring(6);
                    }
                    else if (line.StartsWith("\t" + id[1] + "  "))
                    {
                        return vendor + " " + line.Substring(7);
                    }
                    else if (line.Length > 0 && line[0] != '\t' && line[0] != '#')
                    {
                        break;
                    }
                }
            }
            return (vendor ?? "Device") + " " + pciId.ToLowerInvariant();
        }
    }
}
