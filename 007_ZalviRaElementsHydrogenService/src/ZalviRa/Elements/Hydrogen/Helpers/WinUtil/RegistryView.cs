namespace ZalviRa.Elements.Hydrogen.Helpers.WinUtil
{
    //
    // Summary:
    //     Specifies the alternate view of the Windows registry to open.
    public enum RegistryView
    {
        //
        // Summary:
        //     Open the 64-bit registry view on a 64-bit operating system.
        Registry64 = 0,
        //
        // Summary:
        //     Open the 32-bit registry view on a 64-bit operating system. This setting has
        //     no effect on a 32-bit operating system.
        Registry32 = 1,
    }
}
