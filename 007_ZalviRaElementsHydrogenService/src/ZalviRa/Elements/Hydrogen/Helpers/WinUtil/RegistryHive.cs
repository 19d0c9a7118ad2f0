namespace ZalviRa.Elements.Hydrogen.Helpers.WinUtil
{
    //
    // Summary:
    //     Specifies the top-level node in the Windows registry to open.
    public enum RegistryHive
    {
        //
        // Summary:
        //     The Windows registry base key HKEY_CURRENT_USER.
        CurrentUser = 0,
        //
        // Summary:
        //     The Windows registry base key HKEY_LOCAL_MACHINE.
        LocalMachine = 1,
    }
}
