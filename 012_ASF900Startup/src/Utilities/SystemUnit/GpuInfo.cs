using System;
using System.Collections.Generic;
using System.Management;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// GPUボード・デバイス情報
    /// </summary>
    public class GpuInfoData
    {
        /// <summary>Device name as the device query reports it.</summary>
        public string DeviceName { get; set; }

        /// <summary>Driver version text, e.g. "27.21.14.2140".</summary>
        public string DriverVersion { get; set; }

        /// <summary>The driver version split at its dots, at least four parts ([27, 21, 14, 2140]).</summary>
        public int[] Version { get; set; }

        /// <summary>1 for a card of the minimal product, otherwise 0.</summary>
        public int ProductStatus { get; set; }
    }

    /// <summary>
    /// GPUボード情報 (used by ASF900Startup and DeviceInfoGet)
    /// </summary>
    public class GpuInfo
    {
        /// <summary>
        /// Lowest driver version accepted, written as the last digit of the third version part
        /// followed by the fourth part ("x.x.24.2140" gives 42140).
        /// </summary>
        public const int MUST_VERSION = 42140;

        /// <summary>GPUボード(デバイス)一覧</summary>
        public List<GpuInfoData> GpuDevice { get; private set; }

        /// <summary>Index in GpuDevice of the card chosen by the user; -1 for none.</summary>
        public int SelectGpu { get; set; }

        public GpuInfo()
        {
            GpuDevice = new List<GpuInfoData>();
            SelectGpu = -1;
        }

        /// <summary>
        /// GPUボード情報の取得
        /// </summary>
        public void SetGpuInfo()
        {
            DeviceQuery("SELECT Name, DriverVersion FROM Win32_VideoController", "Name");
        }

        /// <summary>
        /// デバイス情報の取得
        /// </summary>
        public void SetDeviceInfo()
        {
            DeviceQuery("SELECT DeviceName, DriverVersion FROM Win32_PnPSignedDriver", "DeviceName");
        }

        /// <summary>
        /// Minimal product check of the chosen card
        /// </summary>
        /// <param name="productName">the chosen card's name ("" with none chosen)</param>
        /// <returns>true: the chosen card is a minimal product</returns>
        public bool CheckMinimalProduct(ref string productName)
        {
            if (SelectGpu < 0 || SelectGpu >= GpuDevice.Count)
            {
                return false;
            }

            GpuInfoData gpu = GpuDevice[SelectGpu];
            productName = gpu.DeviceName;
            return gpu.ProductStatus == 1;
        }

        private void DeviceQuery(string query, string nameProperty)
        {
            GpuDevice.Clear();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            foreach (ManagementBaseObject device in searcher.Get())
            {
                GpuInfoData data = new GpuInfoData();
                data.DeviceName = Convert.ToString(device[nameProperty]);
                data.DriverVersion = Convert.ToString(device["DriverVersion"]);

                string[] parts = data.DriverVersion.Split('.');
                int[] version = new int[Math.Max(4, parts.Length)];
                for (int i = 0; i < parts.Length; i++)
                {
                    int.TryParse(parts[i], out version[i]);
                }
                data.Version = version;
                GpuDevice.Add(data);
            }
        }
    }
}
