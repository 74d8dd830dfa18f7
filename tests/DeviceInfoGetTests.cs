/*
 * Checks GpuInfo's SetGpuInfo and SetDeviceInfo by pointing the management queries at a
 * sysfs-style folder through the ASF_SYSFS_DIR environment variable, then comparing GpuInfo's rows
 * with what a direct ManagementObjectSearcher query returns under the same setting. Sysfs builds a
 * small PCI device tree. With swaps the variable in and restores it afterwards. Rows and Read turn
 * both sides into "name / driver version" strings so the lists compare item by item. An empty tree
 * and CheckMinimalProduct before and after a card is chosen are covered too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using ASF900Startup.Utilities.SystemUnit;
using Xunit;

namespace ASF.Tests
{
    /// <summary>014 DeviceInfoGet's GpuInfo (shared with 012), from 014's built assembly, over the WMI stand-in.</summary>
    public class DeviceInfoGetTests
    {
        /// <summary>A sysfs tree with a bound display controller, a bound network device and an unbound bridge.</summary>
        static string Sysfs()
        {
            // The tree is built under a Repo.TempDir folder, and that folder is what the tests
            // pass as ASF_SYSFS_DIR.
            var root = Repo.TempDir();
            void Device(string slot, string uevent)
            {
                Directory.CreateDirectory(Path.Combine(root, "bus/pci/devices", slot));
                // Each uevent ends with a PCI_SLOT_NAME line repeating the folder name, so
                // Device("0000:00:03.0", ...) writes its given lines and then
                // PCI_SLOT_NAME=0000:00:03.0.
                File.WriteAllText(Path.Combine(root, "bus/pci/devices", slot, "uevent"), uevent + "\nPCI_SLOT_NAME=" + slot + "\n");
            }
            // Only the first slot lacks a DRIVER line, and the GPU test expects exactly one of the
            // three slots back.
            Device("0000:00:00.0", "PCI_CLASS=60000\nPCI_ID=8086:0D57");
            Device("0000:00:03.0", "DRIVER=virtio-pci\nPCI_CLASS=20000\nPCI_ID=1AF4:1041");
            Device("0000:01:00.0", "DRIVER=nvidia\nPCI_CLASS=30000\nPCI_ID=10DE:2206");
            // The GPU test expects this file's text, without its newline, as the card's driver
            // version.
            Directory.CreateDirectory(Path.Combine(root, "module/nvidia"));
            File.WriteAllText(Path.Combine(root, "module/nvidia/version"), "535.54.3\n");
            return root;
        }

        /// <summary>Runs f with the WMI stand-in reading the given sysfs tree (null: this machine's /sys).</summary>
        static T With<T>(string sysfs, Func<T> f)
        {
            // The old value is put back in finally even if f throws, so one test's tree cannot
            // leak into a later With call; passing null removes the variable.
            var saved = Environment.GetEnvironmentVariable("ASF_SYSFS_DIR");
            Environment.SetEnvironmentVariable("ASF_SYSFS_DIR", sysfs);
            try { return f(); }
            finally { Environment.SetEnvironmentVariable("ASF_SYSFS_DIR", saved); }
        }

        /// <summary>
        /// Both helpers fill the same GpuDevice list, which is why Rows reads either result.
        /// </summary>
        static GpuInfo Gpus() { var i = new GpuInfo(); i.SetGpuInfo(); return i; }

        static GpuInfo Devices() { var i = new GpuInfo(); i.SetDeviceInfo(); return i; }

        /// <summary>What the device query itself reads: "name / driver version" per device.</summary>
        static List<string> Read(string wmiClass, string nameProperty) =>
            new ManagementObjectSearcher("SELECT * FROM " + wmiClass).Get().Cast<ManagementBaseObject>()
                .Select(d => d[nameProperty] + " / " + d["DriverVersion"]).ToList();

        /// <summary>
        /// Uses the same shape as Read, so Assert.Equal compares both lists in order.
        /// </summary>
        static List<string> Rows(GpuInfo info) => info.GpuDevice.Select(d => d.DeviceName + " / " + d.DriverVersion).ToList();

        [Fact]
        public void GpuButtonListsTheDisplayControllersWithTheirDriverVersions()
        {
            var sysfs = Sysfs();
            // The direct query below runs inside With again because the variable is restored as
            // soon as this call returns.
            var info = With(sysfs, Gpus);

            var gpu = Assert.Single(info.GpuDevice);
            Assert.Equal(With(sysfs, () => Read("Win32_VideoController", "Name")), Rows(info));
            Assert.Equal("535.54.3", gpu.DriverVersion);
            // "535.54.3" becomes four integers, and the missing fourth part is 0.
            Assert.Equal(new[] { 535, 54, 3, 0 }, gpu.Version);
        }

        [Fact]
        public void DeviceButtonListsThisMachinesDevicesAsTheDeviceQueryReadsThem()
        {
            // With the variable removed, both sides read this machine's devices, so the test
            // checks that they agree rather than checking particular devices.
            var info = With(null, Devices);

            Assert.Equal(With(null, () => Read("Win32_PnPSignedDriver", "DeviceName")), Rows(info));
            Assert.All(info.GpuDevice, d => Assert.NotEqual("", d.DriverVersion));
        }

        [Fact]
        public void WithNoMatchingDeviceBothListsAreEmpty()
        {
            // This folder has no bus/pci/devices, and both listings must come back empty instead
            // of throwing.
            var empty = Repo.TempDir();
            Assert.Empty(With(empty, Gpus).GpuDevice);
            Assert.Empty(With(empty, Devices).GpuDevice);
        }

        [Fact]
        public void MinimalProductCheckNamesTheChosenCardOnly()
        {
            var info = With(Sysfs(), Gpus);
            var name = "";

            // With no card chosen, the check returns false and leaves name as it was.
            Assert.False(info.CheckMinimalProduct(ref name));
            Assert.Equal("", name);
            // After choosing index 0, the check still returns false but writes that card's
            // DeviceName into name.
            info.SelectGpu = 0;
            Assert.False(info.CheckMinimalProduct(ref name));
            Assert.Equal(info.GpuDevice[0].DeviceName, name);
        }
    }
}
