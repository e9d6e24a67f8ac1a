/*
 * Checks, inside the shared test site, that GetCompanyInfo stores this machine's CPU, disk and MAC
 * identifiers in application state under CPUID, HDDID and MacAddress, matching what the
 * single-value getters return.
 */
using System.Web;
using Xunit;

namespace Comm.Helper.Tests
{
    public class ManagementTests
    {
        [Fact]
        public void GetCompanyInfoCachesThisMachinesIdentity() => Site.Run(() =>
        {
            Site.Request();
            HttpApplicationState app = HttpContext.Current.Application;
            // Application state lives as long as the shared host, so it is cleared first; the keys
            // checked below can then only come from this test's call.
            app.Clear();
            string cpu = ManagementHelper.GetCPUInfo(), hd = ManagementHelper.GetHDInfo(), mac = ManagementHelper.GetMACInfo();
            Assert.NotEmpty(cpu);
            Assert.NotEmpty(hd);
            Assert.NotEmpty(mac);
            ManagementHelper.GetCompanyInfo();
            Assert.Equal(cpu, app["CPUID"]);
            Assert.Equal(hd, app["HDDID"]);
            Assert.Equal(mac, app["MacAddress"]);
        });

        [Fact]
        public void CachedDiskIdComesBackAsItIs() => Site.Run(() =>
        {
            Site.Request();
            HttpContext.Current.Application.Clear();
            ManagementHelper.GetCompanyInfo();
            // Compares the HDDID entry written by GetCompanyInfo with what GetHDInfo returns
            // afterwards, so any change to the value between them fails here.
            Assert.Equal(HttpContext.Current.Application["HDDID"], ManagementHelper.GetHDInfo());
        });
    }
}
