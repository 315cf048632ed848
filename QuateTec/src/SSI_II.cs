/*
 * Checks an SSI frame made of an m-bit AP count in the low bits and one parity bit at bit m, using
 * odd parity over the AP and parity bits, and publishes the count and the verdict through static
 * properties. Resolution_in_Bits must be set first: before that both masks are zero, AP reads 0
 * and every frame is reported invalid.
 */
using System;

namespace QuateTec
{
    static class SSi_II
    {
        /// <summary>
        /// В зависимости от резолжуна. (2^8=256, 2^10=1024, 2^12=4096).
        /// Хранится для того, чтобы сдвинуть на единицу и пройтись по массиву AP.
        /// А также для вычисления проверочного бита соответственно
        /// </summary>
        static byte _Resolution_in_Bits = 255; 
        static int _ParityBit_Position = -1;

        static uint _AP_Mask;

        static uint _ParityBit_Mask = 0;

        static bool _is_Data_Valid;
        static uint _AP_cnt;

        internal static byte Resolution_in_Bits 
        {
            set
            {
                _Resolution_in_Bits = value;
                _ParityBit_Position = _Resolution_in_Bits;
                _ParityBit_Mask = (uint)(Math.Pow(2d, _Resolution_in_Bits));
                _AP_Mask = _ParityBit_Mask - 1; // 2^m - 1
            }
        }

        internal static bool is_Data_Valid
        {
            get
            {
                return _is_Data_Valid;
            }
        }

        internal static uint AP_cnt
        {
            get
            {
                return _AP_cnt;
            }
        }

        internal static void Process_Message(uint RawData)
        {
            bool is_Parity_OK = false;
            #region Валидность данных
            if (RawData < 0) is_Parity_OK = true;
            #endregion // Валидность данных

            _AP_cnt = RawData & _AP_Mask;
            uint receivedParityBit = RawData & _ParityBit_Mask;
            // Calculate_AP_Parity starts at 1, so its low bit is 1 when AP has an even number of
            // ones. For m = 10 and raw 0x403, AP is 3 with two ones, the expected bit is 1, the
            // received bit is 1, and the data is valid.
            int calculatedParityBit = Calculate_AP_Parity() & 1;

            uint receivedValue = receivedParityBit >> _Resolution_in_Bits;
            if (calculatedParityBit != receivedValue)
            {
                is_Parity_OK = true;
            }

            _is_Data_Valid = !is_Parity_OK;
        }

        private static byte Calculate_AP_Parity()
        {
            byte parity = 1;
            for (int i = 0; i < _Resolution_in_Bits; i++)
            {
                uint pos = (uint)(1 << i);
                if ((_AP_cnt & pos) == pos)
                {
                    parity += 1;
                }
            }
            return parity;
        }
    }
}
