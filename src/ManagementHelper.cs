/*
 * Reads hardware identifiers through WMI and caches them in ASP.NET application state so later
 * requests can reuse them. Each getter checks its application key (CPUID, HDDID or MacAddress) and
 * queries WMI only when that entry is missing or empty, joining the values of all returned
 * instances. GetCompanyInfo stores each missing key under the application lock by calling the
 * matching getter. Every method reads HttpContext.Current, so it needs a current HTTP request.
 */
using System;
using System.Management;
using System.Web;

namespace Comm.Helper
{
    /// <summary>
    /// 管理信息类
    /// </summary>
    public class ManagementHelper
    {
        /// <summary>
        /// 获取CPU
        /// </summary>
        /// <returns></returns>
        public static String GetCPUInfo()
        {
            Object app = HttpContext.Current.Application["CPUID"];
            // A cached empty string counts as no cache and leads to a fresh WMI query.
            String cpuInfo = (app != null) ? app.ToString() : "";
            //cpu序列号     
            if (String.IsNullOrEmpty(cpuInfo))
            {
                using (ManagementClass mc = new ManagementClass("Win32_Processor"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    // With several processors the IDs are appended one after another with no
                    // separator.
                    foreach (ManagementObject mo in moc)
                    {
                        // ToString throws if the ProcessorId value is null.
                        cpuInfo += mo.Properties["ProcessorId"].Value.ToString();
                        mo.Dispose();
                    }
                }
            }

            return cpuInfo;
        }

        /// <summary>
        /// 获取硬盘
        /// </summary>
        /// <returns></returns>
        public static String GetHDInfo()
        {
            Object app = HttpContext.Current.Application["HDDID"];
            String hdInfo = (app != null) ? app.ToString() : "";
            if (String.IsNullOrEmpty(hdInfo))
            {
                using (ManagementClass mc = new ManagementClass("Win32_DiskDrive"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        // Casting to string lets a null Model add nothing, since concatenating
                        // null keeps the existing text.
                        hdInfo += (string)mo.Properties["Model"].Value;
                        mo.Dispose();
                    }
                }
            }
            return hdInfo;
        }

        /// <summary>
        /// 获取MAC 网卡信息
        /// </summary>
        /// <returns></returns>
        public static String GetMACInfo()
        {
            Object app = HttpContext.Current.Application["MacAddress"];
            String macInfo = (app != null) ? app.ToString() : "";
            //网卡MAC 
            if (String.IsNullOrEmpty(macInfo))
            {
                using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        // Only adapters whose IPEnabled is true add their MAC address.
                        if ((bool)mo["IPEnabled"]) macInfo += mo["MacAddress"].ToString();
                        mo.Dispose();
                    }
                }
            }
            return macInfo;
        }

        /// <summary>
        /// 获取公司信息
        /// </summary>
        public static void GetCompanyInfo()
        {
            // The null check happens before the lock is taken, and the lock covers only the
            // assignment.
            if (HttpContext.Current.Application["CPUID"] == null)
            {
                HttpContext.Current.Application.Lock();
                // The key is still null here, so GetCPUInfo queries WMI rather than returning the
                // cache.
                HttpContext.Current.Application["CPUID"] = GetCPUInfo();
                HttpContext.Current.Application.UnLock();
            }

            if (HttpContext.Current.Application["HDDID"] == null)
            {
                HttpContext.Current.Application.Lock();
                HttpContext.Current.Application["HDDID"] = GetHDInfo();
                HttpContext.Current.Application.UnLock();
            }

            if (HttpContext.Current.Application["MacAddress"] == null)
            {
                HttpContext.Current.Application.Lock();
                HttpContext.Current.Application["MacAddress"] = GetMACInfo();
                HttpContext.Current.Application.UnLock();
            }
        }
    }
}
