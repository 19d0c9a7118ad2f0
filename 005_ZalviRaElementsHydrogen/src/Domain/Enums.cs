/*
 * Defines architecture and license type enums whose members carry explicit integer values from
 * zero upward.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public enum ArchitectureTypes
    {        
        x86 = 0,
        x64 = 1
    }
        
    public enum LicenseType
    {
        SingleUser = 0,
        MultiUser = 1,
        Perpetual = 2,
        TimeTrial = 3,
        Unlimited = 4,
        Subscription = 5
    }
}
