/*
 * Defines two internal uint enums: a file creation mode picked as one value, and share flags
 * combined with bitwise OR.
 */
using System;

namespace Splash
{
    enum NativeFileMode : uint
    {
        CREATE_NEW = 1,
        CREATE_ALWAYS = 2,
        OPEN_EXISTING = 3,
        OPEN_ALWAYS = 4,
        TRUNCATE_EXISTING = 5
    }

    [Flags]
    enum NativeFileShare : uint
    {
        NONE = 0,
        FILE_SHARE_READ = 1,
        FILE_SHARE_WRITE = 2,
        FILE_SHARE_DEELETE = 4
    }
}
