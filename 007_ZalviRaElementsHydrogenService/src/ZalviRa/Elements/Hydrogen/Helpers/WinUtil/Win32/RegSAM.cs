/*
 * Access-right flags for opening registry keys, combined with bitwise OR. WOW64_Res equals the two
 * WOW64 view bits together, and Read and Execute share one value.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Helpers.WinUtil.Win32
{
    [Flags]
    public enum RegSAM
    {
        QueryValue = 1,
        SetValue = 2,
        CreateSubKey = 4,
        EnumerateSubKeys = 8,
        Notify = 16,
        CreateLink = 32,
        WOW64_32Key = 512,
        WOW64_64Key = 256,
        WOW64_Res = 768,
        Read = 131097,
        Write = 131078,
        Execute = 131097,
        AllAccess = 983103,
    }
}
