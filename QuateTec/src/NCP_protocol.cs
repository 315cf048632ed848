/*
 * Builds lookup tables keyed by error bit masks, whose contents depend on the firmware version
 * passed in.
 */
using System.Collections.Generic;

namespace QuateTec
{
    internal static class NCP_protocol
    {

        internal static Dictionary<uint, List<string>> CustomerErrors(double FW_version)
        {
            // Each value holds two strings, a category then a message; a new dictionary is built
            // on every call.
            return new Dictionary<uint, List<string>>() {
                {
                    (uint)(0x780 |
                        (FW_version < 4 ? 0x4000 : 0) |
                        0x20000 |
                        0x40000),
                    new List<string> { "Power-On", "Amplitude out of range, check mechanical mounting." }
                },
                {
                    0x1000u, new List<string> { "Rotation On Startup", "Overspeed on start up." }
                },
                {
                    0x180000u, new List<string> {"Runtime", "Amplitude out of range." }
                },
                {
                    0xA00000u, new List<string> {"Internal Error", "Contact Fabrikam Support." }
                }
            };
        }

        internal static Dictionary<uint, string> ErrorBitMask(double firmwareVersion)
        {
            // Only below version 4 is 0x4000 described; otherwise the returned dictionary is
            // empty.
            if (firmwareVersion < 4)
            {
                return new Dictionary<uint, string>
                {
                    { 0x4000u, "NM algorithm failure" }
                };
            }

            return new Dictionary<uint, string>();
        }
    }
}
