// Stand-in for the paid Syncfusion controls, which are not served here.
namespace Syncfusion.Licensing;

/// <summary>
/// Takes the key the host passes and grants nothing: the stand-in controls need no licence.
/// </summary>
public static class SyncfusionLicenseProvider
{
    public static void RegisterLicense(string licenseKey)
    {
    }
}
