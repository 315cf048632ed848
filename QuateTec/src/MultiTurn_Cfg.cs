/*
 * Unpacks a 32-bit multi-turn flags word into separate fields and packs those fields back into a
 * word; the two round-trip bits 0 to 7, while bits above 7 are dropped on repacking.
 */
using System.Windows.Forms;
using System.IO.Ports;
namespace QuateTec
{
    internal struct MultiTurn_Cfg
    {
        // 32 bit
        internal uint MULTITURN_FLAGS__Value;

        // bit 0
        internal bool bit_00__GLOBAL_ENABLE;

        // bit 1
        internal bool bit_01__REVERSED_TO_ENCODER;

        // bits 2,3,4,5,6
        internal byte MT_Resolution_bits;

        // bit 7
        internal bool? bit_07__SW_MultiTurn;

        internal MultiTurn_Cfg(uint Flags_value)
        {
            MULTITURN_FLAGS__Value = Flags_value;

            bit_00__GLOBAL_ENABLE = ((Flags_value & 0x0001) == 0x0001);

            bit_01__REVERSED_TO_ENCODER = ((Flags_value & 0x0002) == 0x0002);

            // Masks bits 2 to 6 and divides by 4 to shift them down, so 0x0014 gives 5.
            MT_Resolution_bits = (byte)((Flags_value & 0x007C) / 0x0004);

            bit_07__SW_MultiTurn = ((Flags_value & 0x0080) == 0x0080);
        }

        internal uint Calculate__MULTITURN_FLAGS__Value()
        {
            // Resets the stored value first so repeated calls don't accumulate.
            MULTITURN_FLAGS__Value = (uint)0;

            if (bit_00__GLOBAL_ENABLE) { MULTITURN_FLAGS__Value += 0x0001; }

            if (bit_01__REVERSED_TO_ENCODER) { MULTITURN_FLAGS__Value += 0x0002; }

            // Expects 0 to 31; larger values carry into bit 7 and above.
            MULTITURN_FLAGS__Value += (uint)(MT_Resolution_bits << 2);

            // A null flag packs the same as false.
            if (bit_07__SW_MultiTurn != null && bit_07__SW_MultiTurn == true) { MULTITURN_FLAGS__Value += 0x0080; }

            return MULTITURN_FLAGS__Value;
        }
    }
}
