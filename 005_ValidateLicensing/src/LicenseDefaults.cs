/*
 * Declares an empty public class that has no members or behaviour.
 */
namespace ValidateLicensing
{
    public class LicenseDefaults
    {
    }
}
