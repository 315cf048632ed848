/*
 * Decodes one fixed-length SSI frame whose bits arrive in reverse order. The low
 * Calcutate__Message_length_in_bits() bits of the raw word are mirrored, then read as a header at
 * bit 0, the AP count in bits 1..n and parity at bit n+1, where n is the encoder resolution. The
 * constructor derives the positions and masks once from n, and Process_Message uses them for every
 * frame.
 */
using System;

namespace QuateTec
{
    /// <summary>
    /// Is also known as Format 6.
    /// </summary>
    public class Parser_SSI_II__RALROTRA
    {
        Exception exception;

        // frame bits mask parameters.
        byte EncoderResolution_inBits;
        int headerPosition;
        int ParityPosition;

        // masks
        uint HeaderMask;
        uint APMask;
        uint ParityMask;

        // for replace AP 

        bool reverseAP = true;

        /// <summary>
        /// For n = 2 the frame is 5 bits, the parity sits at 1-based position 4 and APMask is
        /// 0b110.
        /// </summary>
        public Parser_SSI_II__RALROTRA(byte EncoderResolution_inBits)
        {
            this.EncoderResolution_inBits = EncoderResolution_inBits;
            this.headerPosition = 1;
            this.ParityPosition = Calcutate__Message_length_in_bits() - 1; ;
            this.HeaderMask = 1;
            this.ParityMask = (uint)(1 << ParityPosition - 1);
            this.APMask = (uint)(((1 << this.EncoderResolution_inBits) - 1) << 1);
        }

        internal void Process_Message(uint RawData, ref uint AP_cnt, ref bool is_Parity_OK)
        {
            #region Замененить биты AP

            int data_length = Calcutate__Message_length_in_bits();
            uint inv_RawData = 0;

            // Mirrors bit i to bit length-1-i; for n = 2, raw 0b10110 becomes 0b01101, which gives
            // header 1 and AP 2.
            for (int i = 0; i < data_length; i++)
            {
                uint pos = (uint)((RawData & (1 << i)) >> i);
                inv_RawData += pos << (data_length - i - 1);
            }
            #endregion Замененить биты AP
            AP_cnt = ((inv_RawData & APMask) >> 1);
            uint received_Header = getValueAtPosition(inv_RawData, headerPosition);
            // A header other than 1 aborts with an exception after AP_cnt has already been
            // written, leaving is_Parity_OK untouched.
            if (received_Header != 1) throw new Exception(String.Format("Wrong Header: received {0}, expected {1}.\nRaw data {2}", received_Header, 1, RawData));
            // Parity is the count of set bits over the header and AP bits, taken mod 2; in the
            // example that is two ones, so 0, against a received bit 3 of 1.
            int calculated_AP_Parity = Calculate_AP_Parity(inv_RawData & (APMask + HeaderMask)) % 2;

            uint received_Parity = getValueAtPosition(inv_RawData, ParityPosition);

            is_Parity_OK = calculated_AP_Parity == received_Parity;
        }

        /// <summary>
        /// Position is 1-based: pos 1 reads bit 0.
        /// </summary>
        private uint getValueAtPosition(uint input, int pos)
        {
            return (uint)((input & (1 << (pos - 1))) >> (pos - 1));
        }

        private byte Calculate_AP_Parity(uint AP_cnt)
        {
            byte parity = 0;
            int B = Calcutate__Message_length_in_bits();
            for (int i = 0; i < B; i++)
            {
                uint pos = (uint)(1 << i);
                if ((AP_cnt & pos) == pos)
                {
                    parity += 1;
                }
            }
            return parity;
        }

        public byte Calcutate__Message_length_in_bits()
        {
            return (byte)(this.EncoderResolution_inBits + 3);
        }
    }
}
