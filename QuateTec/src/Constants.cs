/*
 * Gathers the program's shared constants: enums for ADC type, channel and protocol, millisecond
 * delays, single-bit and multi-bit masks over an unsigned word, and string keys for configuration,
 * database and parameter lookups. Nearly every member is a compile-time const, so its value is
 * copied into the calling code and reading it never runs this class's static initializer. The
 * exception is PACKET_VERSION, a static field filled from the running application's product
 * version when the class is first initialized, which ties the class to System.Windows.Forms.
 */
using System;
using System.Windows.Forms;

namespace QuateTec
{
    public static class Constants
    {
        /// <summary>
        /// The two resolution constants below pick their values by comparing members of this enum.
        /// </summary>
        internal enum ADC_TYPES : uint
        {
            INTERNAL = 0,
            EXTERNAL = 1
        } // enum ADC_TYPES


        /// <summary>
        /// The condition compares two different members, so it is false at compile time and the
        /// constant takes the second branch, 8192. With INTERNAL on the left it would be 4096.
        /// </summary>
        internal const uint EA_Resolution__12 = (uint)(ADC_TYPES.EXTERNAL == ADC_TYPES.INTERNAL ? 4096 : 8192); // 12 bits resolution
        /// <summary>
        /// The same false condition gives 32768 here. With INTERNAL on the left it would be 16384.
        /// </summary>
        internal const uint EA_Resolution__14 = (uint)(ADC_TYPES.EXTERNAL == ADC_TYPES.INTERNAL ? 16384 : 32768); // 14 bits resolution

        
        /// <summary>
        /// UNKNOWN is 0, so an unassigned CHANNELS field or default(CHANNELS) reads as UNKNOWN
        /// rather than as one of the three named channels.
        /// </summary>
        public enum CHANNELS
        {
            UNKNOWN = 0,
            FINE = 1,
            MEDIUM = 2,
            COARSE = 3
        } // enum Channels


        /// <summary>
        /// The values are explicit and 3 is skipped, so casting 3 to PROTOCOLS yields a value with
        /// no name. The uint base lets values convert to and from unsigned words.
        /// </summary>
        public enum PROTOCOLS : uint
        {
            SSi = 0,
            BiSS = 1,
            SSi_II = 2,
            AqB = 4,
            SSi_CRC = 5,
            SSi_Sync = 6
        } // enum PROTOCOLS





        /// <summary> Delay after port closing in [milliseconds]</summary>
        public const Int16 Delay_After_ClosePort = 1000; // in [milliseconds] (1000 = 1.0 sec)
        /// <summary>
        /// These delays are Int16, so any value must stay at or below 32767 ms (about 32.8 s); the
        /// largest here is 5000.
        /// </summary>
        public const Int16 Minimal_Delay_After_NanoMIC_Configuration = 500; // in [milliseconds] (500 = 0.5 sec)
        public const Int16 Minimal_Delay_After_Power_OFF = 250; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_OFF_Burning = 1000; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_OFF__VLZ = 3000; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON = 250; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON__VLH = 700; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON__VLZ = 5000; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON__FW_9 = 700; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON__SSi_II = 1000; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_Power_ON_Burning = 1500; // in [milliseconds] (1000 = 1.0 sec)
        public const Int16 Minimal_Delay_After_SW_Reset = 2000; // in [milliseconds] (2000 = 2.0 sec)
        public const Int16 Minimal_Delay_After_SW_Reset__VLH = 3000; // in [milliseconds] (3000 = 3.0 sec)

        public const Int16 Delay_After_Stop_rotation_Before_Jitter_test = 3000; // in [milliseconds] (3000 = 3.0 sec)
        public const string APPCONFIG_KEY__LastOpenedFolderForBurningFW = "LastOpenedFolderForBurningFW";
        /// <summary>
        /// Unlike the other keys, these two key strings differ from their constant names.
        /// </summary>
        public const string APPCONFIG_KEY__Calibration_OffsetLimit_12 = "ioPwc_12";
        public const string APPCONFIG_KEY__Calibration_OffsetLimit_14 = "ioPwc_14";

        /// <summary>
        /// This equals 2^22 − 2^7, so bits 7 through 21 are set and all other bits are clear;
        /// ANDing a word with it keeps only that span.
        /// </summary>
        public const uint SSI_BIT__Mask = 4194176;
        public const uint RUNTIME_ERRORS__Mask = 1572864; // 1,572,864 = (2 ^ 20) + (2 ^ 19)
        /// <summary>
        /// Each Bit_nn__Mask is 2^nn, a single set bit; for example, Bit_19__Mask | Bit_20__Mask
        /// equals RUNTIME_ERRORS__Mask.
        /// </summary>
        public const uint Bit_00__Mask = 1;
        public const uint Bit_01__Mask = 2;
        public const uint Bit_02__Mask = 4;
        public const uint Bit_03__Mask = 8;
        public const uint Bit_04__Mask = 16;
        public const uint Bit_05__Mask = 32;
        public const uint Bit_06__Mask = 64;
        public const uint Bit_07__Mask = 128;
        public const uint Bit_08__Mask = 256;
        public const uint Bit_09__Mask = 512;
        public const uint Bit_10__Mask = 1024;
        public const uint Bit_11__Mask = 2048;
        public const uint Bit_12__Mask = 4096;
        public const uint Bit_13__Mask = 8192;
        public const uint Bit_14__Mask = 16384;
        public const uint Bit_15__Mask = 32768;
        public const uint Bit_16__Mask = 65536;
        public const uint Bit_17__Mask = 131072;
        public const uint Bit_18__Mask = 262144;
        public const uint Bit_19__Mask = 524288;
        public const uint Bit_20__Mask = 1048576;
        public const uint Bit_21__Mask = 2097152;
        public const uint Bit_22__Mask = 4194304;
        public const uint Bit_23__Mask = 8388608;





        public const string EIdentifiers__C = "EIdentifiers__C";

        public const uint MedianSamplingCounter = 11;






        /// <summary>
        /// In this block each key string repeats its constant's name after the DB_Key__ prefix.
        /// Editing the string changes the stored key, but renaming the constant does not.
        /// </summary>
        public const string DB_Key__ParametersRevision = "ParametersRevision";
        public const string DB_Key__K = "K";
        public const string DB_Key__EncoderType = "EncoderType";
        public const string DB_Key__MinimumCustomerNominalFineRadius = "MinimumCustomerNominalFineRadius";
        public const string DB_Key__MaximumCustomerNominalFineRadius = "MaximumCustomerNominalFineRadius";
        public const string DB_Key__MinimumCustomerNominalMediumRadius = "MinimumCustomerNominalMediumRadius";
        public const string DB_Key__MaximumCustomerNominalMediumRadius = "MaximumCustomerNominalMediumRadius";
        public const string DB_Key__MinimumCustomerNominalCoarseRadius = "MinimumCustomerNominalCoarseRadius";
        public const string DB_Key__MaximumCustomerNominalCoarseRadius = "MaximumCustomerNominalCoarseRadius";
        public const string DB_Key__MaximumFineSineOffset = "MaximumFineSineOffset";
        public const string DB_Key__MaximumMediumSineOffset = "MaximumMediumSineOffset";
        public const string DB_Key__MaximumCoarseSineOffset = "MaximumCoarseSineOffset";
        public const string DB_Key__FineCustomerOffsetLimit = "FineCustomerOffsetLimit";
        public const string DB_Key__MediumCustomerOffsetLimit = "MediumCustomerOffsetLimit";
        public const string DB_Key__CoarseCustomerOffsetLimit = "CoarseCustomerOffsetLimit";

        public const string DB_Key__FineRoundnessFactor = "FineRoundnessFactor";
        public const string DB_Key__MediumRoundnessFactor = "MediumRoundnessFactor";
        public const string DB_Key__CoarseRoundnessFactor = "CoarseRoundnessFactor";
        public const string DB_Key__Disable_Customer_Calibration = "Disable_Customer_Calibration";

        public const string DB_Key__DigitalPotentiometer_Customer_High_Limit = "DigitalPotentiometer_Customer_High_Limit";
        public const string DB_Key__DigitalPotentiometer_Customer_Low_Limit = "DigitalPotentiometer_Customer_Low_Limit";
        public const string DB_Key__Customer_Calibration_Fine_Jitter_Test = "Customer_Calibration_Fine_Jitter_Test";
        public const string DB_Key__Customer_Calibration_Medium_Jitter_Test = "Customer_Calibration_Medium_Jitter_Test";
        public const string DB_Key__Customer_Calibration_Coarse_Jitter_Test = "Customer_Calibration_Coarse_Jitter_Test";
        public const string DB_Key__Calibration_Max_Interchannel_Error_1 = "Calibration_Max_Interchannel_Error_1";
        public const string DB_Key__Calibration_Max_Interchannel_Error_2 = "Calibration_Max_Interchannel_Error_2";



        public const string NCP_Parameter__Multiturn_Flags = "Multiturn_Flags";
        public const string NCP_Parameter__Multiturn_MTAA = "Multiturn_MTAA";



        public const string DB_Key__Number_of_CRC_bits = "Number_of_CRC_bits";






        public const string NCP_Parameter__Auto_Calibration_Flags_2 = "Auto_Calibration_Flags_2";





        public const string NCP_Parameter__NCP_Baud_Rate = "NCP_Baud_Rate";


        public const string DB_Key__Postfix_2 = "Postfix_2";
        public const string DB_Key__Excitation_Frequency = "EXCITATION_FREQ";
        public const string DB_Key__FLRL_OP = "FLRL_OP";



        /// <summary>
        /// Verbatim string, so the backslash is taken literally; the path is absolute and fixed to
        /// the C: drive.
        /// </summary>
        public const string FiltersLib = @"C:\DallerelFiltersLib";
        public const Int32 WorkingFrequency_30__DefaultFilter_ID = 0;
        public const string NCP_Parameter__FILTER_COEFFICIENT__1 = "FILTER_Coefficient__1";
        public const string NCP_Parameter__FILTER_COEFFICIENT_64 = "FILTER_Coefficient_64";
        public const string NCP_Parameter__FILTER_NUM_OF_COEFFS = "FILTER_Num_Of_Coefffs";




        public const string Error_bit__NM_algorithm_failure = "NM algorithm failure";





        private static string[] APPLICATION_VERSION = Application.ProductVersion.Split(new char[] { '.' });


        public static string PACKET_VERSION = String.Join(".", new String[] { APPLICATION_VERSION[0], APPLICATION_VERSION[1], APPLICATION_VERSION[2] });

    } // static class Constants
} // namespace QuateTec
