/*
 * Splits a raw SSI word into an AP count in the low bits and, when enabled, a single BIT flag just
 * above them, and publishes both through static properties. BIT_enabled must be set before
 * Resolution_in_Bits, because the resolution setter reads _BIT_enabled.Value, which throws while
 * it is still null.
 */
using System;

namespace QuateTec
{
    static class SSI
    {
        static bool? _BIT_enabled; //1-34566_Manual.pdf/Page 19
        internal static byte Resolution_in_Bits 
        { 
            set 
            { 
                byte res = value; 
                
                // since we want to keep resolution for EEPROM configuration
                #region bit_removal_support_config
                if (_BIT_enabled.Value == true)
                {
                    // For 12 bits the BIT mask is 4096 and the AP mask 4095.
                    _BIT_Mask = (uint)(Math.Pow(2.0, res));
                    _AP_Mask = _BIT_Mask.Value - 1;
                }
                else
                {
                    _BIT_Mask = null;
                    _AP_Mask = (uint)(Math.Pow(2.0, res)-1);
                }
                #endregion // bit_removal_support_config

            } 
        }

        static uint? _BIT_Mask;

        static uint _AP_Mask;

        static bool _is_Data_Valid;
        static uint _AP_cnt;

        internal static bool BIT_enabled
        {
            set
            {
                _BIT_enabled = value;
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

        internal static void Process_Message(uint Data)
        {
            bool BIT_raised = false;
            Break_Down__Message(Data, ref BIT_raised, ref _AP_cnt);
            // With BIT disabled BIT_raised stays false, so every frame counts as valid.
            _is_Data_Valid = !BIT_raised;
        }


        private static void Break_Down__Message(UInt32 Data, ref bool BIT_raised, ref UInt32 AP)
        {
            if (_BIT_enabled == true)
            {
                // A frame is flagged only when the BIT bit itself is set.
                BIT_raised = (Data & _BIT_Mask) == _BIT_Mask;
            }
            AP = Data & _AP_Mask;
        }
    }
}
