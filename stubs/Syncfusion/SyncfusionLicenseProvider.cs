// Stands in for Syncfusion's licence registration (Syncfusion.Licensing.SyncfusionLicenseProvider), written from its
// one caller (001 Program.cs). This stand-in holds no licensed code, so it checks no key and makes none.
namespace Syncfusion.Licensing
{
	public static class SyncfusionLicenseProvider
	{
		public static void RegisterLicense(string licenseKey)
		{
		}
	}
}
