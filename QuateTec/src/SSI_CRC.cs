/*
 * Splits an SSI frame laid out, from least significant upward, as CRC bits, AP bits and an
 * optional BIT flag, and checks the CRC with a table-driven routine. The constructor fixes the
 * widths and derives every mask once. Process_Message then uses Break_Down__Message to extract the
 * fields and ssi_calculate_biss_crc_var to recompute the CRC over the BIT and AP bits.
 */
using System;

namespace QuateTec
{
    /// <summary>
    /// SSI frame contains: 1-bit BIT (if enabled), several bits of AP (depends on resulion), several bits of CRC.
    /// 
    /// </summary>
    class SSi_CRC
    {
        /// <summary>
        /// Indexed first by the CRC width in bits and then by the running CRC value, as
        /// ssi_calculate_biss_crc_var reads it.
        /// </summary>
        static readonly byte[][] crc_table = new byte[][]{
                                                           new byte[1]
                                                         , new byte[]{0,1}
                                                         , new byte[]{0,3,2,1}
                                                         , new byte[]{0,3,6,5,4,7,2,1}
                                                         , new byte[1]
                                                         , new byte[1]
                                                         , new byte[]{0,3,6,5,12,15,10,9,24,27,30,29,20,23,18,17,48,51,54,53,60,63,58,57,40,43,46,45,36,39,34,33,35,32,37,38,47,44,41,42,59,56,61,62,55,52,49,50,19,16,21,22,31,28,25,26,11,8,13,14,7,4,1,2}
                                                         };

        readonly byte _Resolution_in_Bits;
        readonly byte _Number_of_CRC_bits;

        readonly bool _BIT_enabled;
        readonly byte _BIT_position;


        readonly UInt32 _BIT_mask;
        readonly UInt32 _AP_mask;
        readonly UInt32 _CRC_mask;

        readonly UInt32 _Mask_for_CRC_calculation;

        public byte Message_Length { get; private set; }

        internal static byte Calcutate__Message_length_in_bits(bool BIT_enabled, byte Resolution_in_Bits, byte Number_of_CRC_bits)
        {
            return (byte)(BIT_enabled ? (1 + Resolution_in_Bits + Number_of_CRC_bits) : (Resolution_in_Bits + Number_of_CRC_bits));
        }

        internal SSi_CRC(bool BIT_enabled, byte Resolution_in_Bits, byte Number_of_CRC_bits)
        {
            _BIT_enabled = BIT_enabled;
            _Resolution_in_Bits = Resolution_in_Bits;
            _Number_of_CRC_bits = Number_of_CRC_bits;
            this.Message_Length = SSi_CRC.Calcutate__Message_length_in_bits(_BIT_enabled, _Resolution_in_Bits, _Number_of_CRC_bits);

            // Example: 12-bit resolution, 6 CRC bits and BIT on give a 19-bit message, with BIT at
            // bit 18, CRC mask 0x3F and AP mask 0x3FFC0.
            _BIT_position = (byte)(_Resolution_in_Bits + _Number_of_CRC_bits);

            _BIT_mask = (uint)(1 << _BIT_position);
            _CRC_mask = (uint)((1 << _Number_of_CRC_bits) - 1);
            _AP_mask = (uint)(((1 << (Resolution_in_Bits + _Number_of_CRC_bits)) - 1) & ~(_CRC_mask));
            _Mask_for_CRC_calculation = _BIT_mask | _AP_mask;
        }

        internal void Process_Message(uint Message, ref bool CRC_valid /*is Valid*/, ref bool BIT_raised, ref uint AP)
        {
            uint BIT_uint = UInt32.MaxValue;
            uint CRC_uint_received = UInt32.MaxValue;

            Break_Down__Message(Message, ref BIT_uint, ref AP, ref CRC_uint_received);

            // BIT_raised is only written when BIT is enabled; otherwise the caller's value is
            // kept.
            if (_BIT_enabled)
            {
                if (BIT_uint == 0)
                {
                    BIT_raised = false;
                }
                else if (BIT_uint == 1)
                {
                    BIT_raised = true;
                }
                else
                {
                    throw new Exception("$SSi_CRC: wrong BIT { BIT_uint }");
                }
            }

            // With zero CRC bits no check runs and CRC_valid keeps the caller's value.
            if (_Number_of_CRC_bits > 0)
            {
                UInt32 CRC_input = Message & _Mask_for_CRC_calculation;
                // The CRC is computed over the BIT and AP bits, shifted down so that the received
                // CRC field drops out.
                UInt32 CRC_calculation_input = CRC_input >> _Number_of_CRC_bits;
                byte CRC_calculated = (byte)ssi_calculate_biss_crc_var(CRC_calculation_input, _Number_of_CRC_bits);

                CRC_valid = CRC_uint_received == CRC_calculated;
            }
        }

        public void Break_Down__Message(UInt32 Data, ref UInt32 BIT, ref UInt32 AP, ref UInt32 CRC)
        {
            if (_BIT_enabled)
            {
                BIT = (Data & _BIT_mask) >> _BIT_position;
            }


            //уровень информации (AP), который используется для пересчета угла на вал. После AP 4 бита - CRC
            AP = (Data & _AP_mask) >> _Number_of_CRC_bits;

            //контрольная сумма
            CRC = Data & _CRC_mask;
        }

        /// <summary>
        /// Processes data in width-sized chunks from the top. The leftover (32 mod width) high bits
        /// seed the CRC, then each lower chunk is XORed with the table entry for the current CRC.
        /// For width 6, total_bits is 30, the top 2 bits seed the CRC and five 6-bit chunks follow.
        /// </summary>
        internal static byte ssi_calculate_biss_crc_var(uint data, uint num_crc_bits)
        {
            UInt32 d_mask0 = (UInt32)uint.MaxValue >> (int)(32 - num_crc_bits);
            UInt32 total_bits = (32 / (UInt32)num_crc_bits) * (UInt32)num_crc_bits;
            UInt32 d_mask1 = (UInt32)uint.MaxValue >> (int)(32 % num_crc_bits);

            UInt32 crc = (data >> (int)total_bits) & d_mask1;

            while (total_bits > 0)
            {
                total_bits -= (UInt32)num_crc_bits;
                crc = (UInt32)(((byte)((data >> (int)total_bits) & (d_mask0))) ^ crc_table[num_crc_bits][crc]);
            }

            // One last table step, then every bit of the width is inverted by the XOR with
            // d_mask0.
            return (byte)(crc_table[num_crc_bits][crc] ^ d_mask0);
        }
    }
}
