/*
 * Static helpers for an app that reads position counts: they format an angle using the range
 * chosen in app.config, convert between counts, degrees and millivolts, gate features by firmware
 * version, compute XOR checksums and hex dumps, and pack up to four characters into a UInt32 for
 * catalog names. They also make timestamps, write log files, and open Explorer on the per-user
 * local app-data folder. The class keeps no state between calls. Some helpers build on others:
 * Parse_MT_counts feeds counts_2_degrees, the millivolt converters round through
 * DoubleToNearestSignedInt or DoubleToNearestUnsignedInt, and Generate_CAT_name turns packed
 * numbers back into text with num2str.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms; 

namespace QuateTec
{
    public static class Functions
    {
        public static string AP_degreess__2__Text_presentation(double AP_degrees, byte Resolution_In_Bits)
        {
            // Keeps -1 if no range key is set, so the message box below is followed by "-1"
            // formatted as text.
            double Answer = -1;

            // Keys are tested in order and the first one that reads true wins. A missing key reads
            // as false through Convert.ToBoolean, but any value other than true or false throws
            // FormatException.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["ZeroTo360"]))
            {
                Answer = AP_degrees;
            }
            else if (Convert.ToBoolean(ConfigurationManager.AppSettings["Minus180To180"]))
            {
                // The input is taken as 0..360, so for example 90 degrees becomes -90 here, 1.571
                // under ZeroTo2Pi and -1.571 under MinusPiToPi.
                Answer = AP_degrees - 180;
            }
            else if (Convert.ToBoolean(ConfigurationManager.AppSettings["ZeroTo2Pi"]))
            {
                Answer = (AP_degrees / 360) * 2 * Math.PI;
            }
            else if (Convert.ToBoolean(ConfigurationManager.AppSettings["MinusPiToPi"]))
            {
                Answer = (AP_degrees / 360) * 2 * Math.PI - Math.PI;
            }
            else
            {
                MessageBox.Show("Functions.AP_degreess__2__Text_presentation()\nWrong app.config file", "DEBUG TRAP"); 
            }

            // More resolution bits give more decimals: up to 18 bits gives 3, 19 to 21 gives 4, 22
            // gives 5, and anything higher gives 6. The "N" format uses the current culture, with
            // group separators.
            if (Resolution_In_Bits <= 18)
            {
                return Answer.ToString("N3");
            }
            else if (Resolution_In_Bits <= 21)
            {
                return Answer.ToString("N4");
            }
            else if (Resolution_In_Bits <= 22)
            {
                return Answer.ToString("N5");
            }

            return Answer.ToString("N6");
        }             
        
        internal static String GenerateTimeStamp()
        {
            // Dots and the double underscore in this format are what TimeStamp_2_Date splits on to
            // get the date back.
            return (DateTime.Now.ToString("yyyy.MM.dd__HH.mm.ss"));
        }

        internal static void TimeStamp_2_Date(string TimeStamp, out ushort Year, out byte Month, out byte Day)
        {
            // Splitting on '_' yields date, an empty piece, and time, so only element 0 is used.
            string[] YearMonthDay_And_HourMinuteSec = TimeStamp.Split('_');
            string[] YearMonthDay = YearMonthDay_And_HourMinuteSec[0].Split('.');

            Year = Convert.ToUInt16(YearMonthDay[0]);
            Month = Convert.ToByte(YearMonthDay[1]);
            Day = Convert.ToByte(YearMonthDay[2]);
        }

        internal static uint Duration_From_Start(DateTime StartTime)
        {
            DateTime End = DateTime.Now;
            TimeSpan TimeDifference = End - StartTime;
            // The checked cast throws OverflowException if StartTime is later than now, or if more
            // than about 49.7 days (uint.MaxValue ms) have passed. Fractional milliseconds are
            // truncated.
            uint Back = checked((uint)TimeDifference.TotalMilliseconds);
            return (Back);
        }

        public static bool is_386_AdditionalResolutionBits_supported(double FW_version,uint FW_revision)
        {
            // True only for exactly 3.8 with revision 6 or a revision from 978 to 990 inclusive.
            return (
                (3.8 == FW_version) && (6 == FW_revision || (FW_revision >= 978 && FW_revision <= 990))
                );
        }

        public static bool is_QR_AdditionalResolutionBits_supported(double FW_version, uint FW_revision)
        {
            const double Min_Version_Additional_Resolution_Bits = 4.3;
            // Version 4.3 needs revision 3 or higher; any version above 4.3 and below 5 passes
            // regardless of revision.
            bool OK_1 = (FW_version == Min_Version_Additional_Resolution_Bits && FW_revision >= 3);
            bool OK_2 = (FW_version > Min_Version_Additional_Resolution_Bits && FW_version < 5);
            if (OK_1 || OK_2) { return true; }
            return false;
        }

        #region FW_version_compare
        public static bool FW_A__More_Than__FW_B(double FW_A, double FW_B)
        {
            // Integer parts are compared first; the checked cast throws OverflowException for
            // versions outside the int range.
            int FW_A_Pre = checked((int)FW_A);
            int FW_B_Pre = checked((int)FW_B);

            if (FW_A_Pre < FW_B_Pre)
            {
                return (false);
            }
            
            if (FW_A_Pre > FW_B_Pre)
            {
                return (true);
            }

            //FW_A_Pre = FW_B_Pre
            string StrA = Convert.ToString(FW_A, System.Globalization.CultureInfo.InvariantCulture);
            string StrB = Convert.ToString(FW_B, System.Globalization.CultureInfo.InvariantCulture);

            string[] FW_A_pre_post = StrA.Split(new char[] {'.'});
            string[] FW_B_pre_post = StrB.Split(new char[] { '.' });

            // When integer parts tie, the digits after the point in the invariant text are
            // compared as an integer. For example, 4.12 against 4.3 compares 12 with 3 and returns
            // true. A whole number has no point and counts as 0.
            int Post_A = FW_A_pre_post.Length > 1 ? Convert.ToInt32(FW_A_pre_post[1]) : 0;
            int Post_B = FW_B_pre_post.Length > 1 ? Convert.ToInt32(FW_B_pre_post[1]) : 0;

            if (Post_A > Post_B)
            {
                return (true);
            }

            return (false);            
        }

        public static bool FW_A__More_Or_Equal__FW_B(double FW_A, double FW_B)
        {
            int FW_A_Pre = checked((int)FW_A);
            int FW_B_Pre = checked((int)FW_B);

            if (FW_A_Pre < FW_B_Pre)
            {
                return (false);
            }
            
            if (FW_A_Pre > FW_B_Pre)
            {
                return (true);
            }

            //FW_A_Pre = FW_B_Pre
            string StrA = Convert.ToString(FW_A, System.Globalization.CultureInfo.InvariantCulture);
            string StrB = Convert.ToString(FW_B, System.Globalization.CultureInfo.InvariantCulture);

            string[] FW_A_pre_post = StrA.Split(new char[] {'.'});
            string[] FW_B_pre_post = StrB.Split(new char[] { '.' });

            int Post_A = FW_A_pre_post.Length > 1 ? Convert.ToInt32(FW_A_pre_post[1]) : 0;
            int Post_B = FW_B_pre_post.Length > 1 ? Convert.ToInt32(FW_B_pre_post[1]) : 0;

            // Same as FW_A__More_Than__FW_B except that equal fractional digits also return true.
            if (Post_A >= Post_B)
            {
                return (true);
            }

            return (false);            
        }

        #endregion FW_version_compare

        public static int DoubleToNearestSignedInt(double DoubleValue)
        {
            // Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3, while 2.4 gives 2. NaN
            // fails every test and reaches the throw below.
            if (0 == DoubleValue)
            {
                return (0);
            }

            if (DoubleValue > 0) // Positive value              
            {
                int IntPart = checked((int)DoubleValue);
                double FractionalPart = DoubleValue - IntPart;

                if (FractionalPart < .5) return (IntPart);
                return checked(IntPart + 1);
            }

            if (DoubleValue < 0) // Negative value              
            {
                Double AbsValue = Math.Abs(DoubleValue);
                int IntPart = checked((int)AbsValue);

                double FractionalPart = AbsValue - IntPart;
                // Rounding runs on the absolute value and the sign is put back afterwards, so
                // negatives mirror positives.
                int AbsInt = FractionalPart < .5 ? IntPart : checked(IntPart + 1);

                return checked(-1 * AbsInt);
            }

            throw new Exception("BUG in functions.DoubleToNearestSignedInt()");
        }

        public static UInt32 DoubleToNearestUnsignedInt(double DoubleValue)
        {
            if (0 == DoubleValue)
            {
                return (0);
            }

            if (DoubleValue > 0) // Positive value              
            {
                // Values above UInt32.MaxValue make the checked cast throw OverflowException.
                UInt32 IntPart = checked((UInt32)DoubleValue);
                double FractionalPart = DoubleValue - IntPart;

                if (FractionalPart < .5) return (IntPart);
                return checked((UInt32)(IntPart + 1));
            }
            
            //there is no such action as return(-1*AbsInt) because only nonegative numbers are accepted
            throw (new Exception(
                string.Format("ERROR:\n" + "Illegal value {0} was passed to functions.DoubleToNearestUnsignedInt()",DoubleValue)
                ));            
        }

        public static sbyte byte2sbyte(byte Value_As_Byte)
        {
            // Reinterprets the byte as two's complement: 200 ^ 128 = 72, and 72 - 128 = -56. For
            // 100, 100 ^ 128 = 228, and 228 - 128 = 100.
            return (Convert.ToSByte(checked((Value_As_Byte ^ 128) - 128)));
        }

        public static void Parse_MT_counts(UInt32 MT_Full_position, UInt32 ResolutionInHumanTerms,out uint Multi_cnt,out uint Single_cnt,out double Single_degrees)
        {
            // The mask matches the division only when the resolution is a power of two. With 4096,
            // position 10000 gives Single 10000 & 4095 = 1808, Multi 2, and 158.90625 degrees. A
            // resolution of 0 makes the checked subtraction throw OverflowException.
            Single_cnt = MT_Full_position & checked(ResolutionInHumanTerms - 1);
            Multi_cnt = MT_Full_position / ResolutionInHumanTerms;
            Single_degrees = counts_2_degrees(Single_cnt, ResolutionInHumanTerms);
        }

        public static double degrees_2_doublecounts(double Degrees, uint Resolution)
        {
            double Answer = (Resolution * Degrees) / 360;
            return (Answer);
        }

        public static double counts_2_degrees(uint Counts, uint Resolution)
        {
            // Counts must lie in 0..Resolution-1, so the result is always below 360 degrees.
            if (Counts >= Resolution)
            {
                throw new Exception(
                    "BUG TRAP: Wrong input in Functions.Counts_2_degrees():\n" +
                    string.Format("Number of AP counts {0} is more then encoder resolution {1}.", Counts, Resolution)
                    );
            }

            return (360.0 * Counts / Resolution);
        }

        public static double counts_2_degrees(double Counts, uint Resolution)
        {
            if (Counts >= Resolution)
            {
                throw new Exception(
                    "BUG TRAP: Wrong input in Functions.Counts_2_degrees():\n" +
                    string.Format("Number of AP counts {0} is more then encoder resolution {1}.", Counts, Resolution)
                    );
            }

            return (360.0 * Counts / Resolution);
        }

        public static double cnt_2_mV(int  Counts, double K)
        {
            // K is taken as volts per count, and the factor 1000 turns volts into millivolts;
            // mV_2_cnt undoes this.
            return (Counts* K*1000d);
        }

        public static double cnt_2_mV(double Counts, double K)
        {
            return (Counts * K * 1000d);
        }
       
        public static int mV_2_cnt(int mVolts, double K)
        {
            // With K = 0.0005, 50 mV gives 50/1000/0.0005 = 100 counts, rounded half away from
            // zero.
            return (DoubleToNearestSignedInt(mVolts / 1000d / K));
        }

        public static uint mV__2__RadiusLimitRegister_counts(uint mVolts, double K)
        {
            // The register holds the radius squared: 500 mV with K = 0.001 is about 500 counts,
            // which gives 250000 after rounding. Non-positive or NaN quotients square to zero or
            // NaN; NaN makes the rounding helper throw.
            return (
               DoubleToNearestUnsignedInt(Math.Pow((mVolts / 1000.0 / K), 2))
               );
        }

        public static bool Is_Signal_Saturating(double Signal_WithOutOffsets, double FW_version)
        {
            int Radius_Negative = -2048;
            int Radius_Positive = 2047;
            // From firmware 4.0 the signal limits widen from -2048..2047 to -8192..8191. Reaching
            // either bound, inclusive, counts as saturating.
            if (FW_version >= 4.0)
            {
                Radius_Negative = -8192;
                Radius_Positive = 8191;
            }

            bool Answer = Signal_WithOutOffsets >= Radius_Positive | Signal_WithOutOffsets <= Radius_Negative;
            return Answer;
        }

        internal static byte Buffer_Checksum(byte[] Buffer, UInt32 Length)
        {
            uint Checksum = 0;
            // XORs the first Length bytes; a Length of 0 returns 0. A Length beyond the array
            // throws IndexOutOfRangeException.
            for (uint i = 0; i < Length; i++)
            {
                Checksum = Checksum ^ Buffer[i];
            }
            return ((byte)(Checksum & 0xFF));
        }

        internal static byte Buffer_Checksum(byte[] Buffer)
        {
            uint Checksum = 0;
            // Every byte except the last is included, leaving the final slot out of the XOR; an
            // empty array returns 0.
            for (int i = 0; i < Buffer.Length - 1; i++)
            {
                Checksum = Checksum ^ Buffer[i];
            }
            return ((byte)(Checksum & 0xFF));
        }

        public static String Get_Path_for_Save_data()
        {            
            // The WinForms per-user local app-data folder for this application, which the Explorer
            // helpers below open.
            return System.Windows.Forms.Application.LocalUserAppDataPath;           
        }

        public static void Open_Folder_With_Saved_data()
        {
            string Path_For_Save_data = Get_Path_for_Save_data();            

            System.Diagnostics.ProcessStartInfo SI = new System.Diagnostics.ProcessStartInfo();
            SI.FileName = "explorer";
            // The path is passed unquoted, unlike the /select argument further down.
            SI.Arguments = Path_For_Save_data;
            SI.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

            System.Diagnostics.Process process = new System.Diagnostics.Process()
            {
                StartInfo = SI
            };
            process.Start();
        }

        public static void Display_Folder(String Folder_FullName)
        {
            System.Diagnostics.ProcessStartInfo SI = new System.Diagnostics.ProcessStartInfo()
            {
                FileName = "explorer",
                Arguments = Folder_FullName,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
            };
            
            System.Diagnostics.Process process = new System.Diagnostics.Process()
            {
                StartInfo = SI
            };
            process.Start();
        }

        public static void Open_Folder_with_saved_data__And__Highlight_file(String FileName_without_Path)
        {
            string Path_For_Save_data = Get_Path_for_Save_data();            
            
            /*------------------------  Request dialog --------------------------------------*/
            DialogResult Answer = MessageBox.Show(
                "Data was sucessfully saved.\n\nFile:\n" + FileName_without_Path + "\n\nFolder:\n" + Path_For_Save_data + "\n\nWould you like to open file location?",
                "Open file location", MessageBoxButtons.YesNo);

            // Explorer opens only if the user answers Yes.
            if (DialogResult.Yes != Answer) return;
            /*---------------------------------------------------------------------------------*/

            String FileName = Path_For_Save_data + "\\" + FileName_without_Path;

            System.Diagnostics.ProcessStartInfo procstart = new System.Diagnostics.ProcessStartInfo()
            {
                FileName = "explorer",
                Arguments = "/select, " + "\"" + FileName + "\"",
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
            };
            
            System.Diagnostics.Process process = new System.Diagnostics.Process()
            {
                StartInfo = procstart
            };
            process.Start();
        }


        internal static void Create_Log(String File_name, StringBuilder SB)
        {
            // FileMode.Create replaces any existing file with the same name. The using blocks
            // close the writer, buffer and file in reverse order.
            using (System.IO.FileStream fs = new System.IO.FileStream(File_name, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (System.IO.BufferedStream bs = new System.IO.BufferedStream(fs))
                { 
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(bs))                    
                    {
                        sw.Write(SB.ToString());
                        sw.Flush();                                            
                    }
                }
            }
        }

        internal static void Create_Log(string File_Name, List<KeyValuePair<string, object>> Key_Value__List)
        {
            // The count is only the builder's starting capacity; each pair is written as key, tab,
            // value and newline.
            StringBuilder SB = new StringBuilder(Key_Value__List.Count); 
            foreach (KeyValuePair<string,object> KVPair in Key_Value__List)
            {
                SB.AppendFormat("{0}\t{1}\n", KVPair.Key, KVPair.Value);
            }

            Functions.Create_Log(File_Name, SB);
        }

        public static void Echo(string Msg)
        {
            Console.WriteLine(Msg);
        }

        public static string double_2_string(double Number, string Format)
        {          
            return (Number.ToString(Format, System.Globalization.CultureInfo.InvariantCulture));            
        }

        public static String Buffer_2_String(byte[] Buffer, UInt16 NumberOfBytes)
        {
            StringBuilder SB = new StringBuilder();
            for (UInt16 i = 0; i < NumberOfBytes; i++)
            {
                if (i != NumberOfBytes - 1)
                {
                    // Bytes are written in uppercase hex without zero padding (10 becomes "A"),
                    // separated by tabs, with no tab after the last. Zero bytes gives an empty
                    // string.
                    SB.AppendFormat("{0:X}\t", Buffer[i]);
                }
                else
                {
                    SB.AppendFormat("{0:X}", Buffer[i]);
                }
            }
            return SB.ToString();
        }

        internal static string Get_EncoderFamily(string EncoderType)
        {
            // Returns the text before the second dash, so "AB-12-34" gives "AB-12". Strings with
            // fewer than two dashes return null.
            if (String.IsNullOrWhiteSpace(EncoderType)) throw (new Exception("Encoder Type is null or empty."));

            bool Dash_was_detected = false;
            for (int i = 0; i < EncoderType.Length; i++)
            {
                Char c = EncoderType[i];
                if ('-' == c)
                {
                    if (false == Dash_was_detected)
                    {
                        Dash_was_detected = true;
                    }
                    else
                    {
                        return (EncoderType.Substring(0,i));
                    }
                }
            }
            return (null);
        }
        
        public static String Generate_CAT_name(String EncoderType,UInt32 Postfix_1, UInt32 Postfix_2)
        {
            // A second postfix without a first is rejected, so a name never skips a position.
            if (0 == Postfix_1 && 0 != Postfix_2)
            {
                throw (new ArgumentException(
                    string.Format("Invalid postfix argument passed to Functions.Generate__CAT_name(): Postfix_1=0, but Postfix_2={0}.",Postfix_2)
                    ));
            }

            string CAT_Name = EncoderType;
            //Option 1:
            if (0 != Postfix_1)
            {
                // Zero postfixes are left out, so "XY" with postfixes 0x41 and 0 gives "XY-A".
                CAT_Name += "-" + num2str(Postfix_1);
            }
            //Option 2:
            if (0 != Postfix_2)
            {
                CAT_Name += "-" + num2str(Postfix_2);
            }

            return (CAT_Name);
        }

        // For Postfixs > 2in any case: 
        public static String Generate_CAT_name(UInt32 EncoderType_1, UInt32 EncoderType_2, UInt32 EncoderType_3, UInt32 EncoderType_4)
        {
            // Starts as null, so all-zero inputs return null. A zero first part with a non-zero
            // second gives a name that starts with "-", because concatenating null acts as an
            // empty string.
            string CAT_name = null;

            if (0 != EncoderType_1)
            {
                CAT_name += num2str(EncoderType_1);
            }

            if (0 != EncoderType_2)
            {
                CAT_name += "-" + num2str(EncoderType_2);
            }

            if (0 != EncoderType_3)
            {
                CAT_name += "-" + num2str(EncoderType_3);
            }
            if (0 != EncoderType_4)
            {
                CAT_name += "-" + num2str(EncoderType_4);
            }            

            return (CAT_name);
        }

        // Algorithm: 
        // Consider just first 4 characters
        // Extract each character
        // Assign 8 bit to each character 
        // For string "1234" the result is 
        // "4" means Extract last character 
        // "8" means 8 right shifts  
        // "Shift+Or" 
        //32 bit int             |(4<< (8*0))
        //1 234                  |(3<< (8*1))
        //12 34                  |(2<< (8*2))
        //123 4                  |(1<< (8*3)) ^=4<< 24

        public static UInt32 str2num(string str)
        {
            // The last character goes into the lowest byte: "AB" gives 0x41 << 8 | 0x42 = 0x4142.
            // Strings longer than four characters only show a message box, and the loop goes on.
            int StringLength = str.Length;
            if (StringLength > 4)
            {
                MessageBox.Show("Illegal string " + str, "DEBUG TRAP"); 
            }

            UInt32 Answer = 0;
            int shift = 0;
            for (int i = StringLength - 1; i >= 0; i--)
            {
                Char c = str.ElementAt(i);
                // The checked cast makes characters at or above 0x8000 throw OverflowException.
                checked
                {
                    Int16 s = (Int16)c;
                }
                UInt32 Res = checked((uint)(c << shift));
                Answer = Answer | Res;

                shift += 8;
            }

            return (Answer);
        }

	// Algorithm: (bin&mask)>>(N*8) 
        // 32 bit number      sum(mask>>shift)
        //1 234 & 00FFFFFF    (4 << 0)
        //12 34 & 0000FFFF    (3 << 8)
        //123 4 & 000000FF    (2 <<16)
        //1234  & 00000000    (1 << 24)
        // Because last character is Zero we don't see him 
        // For Version 1.0.2 Calibrators all Postfixs are equal 0 
        // We have to "See zero", and that's why postfix check = "checked" for zero 
        public static String num2str(UInt32 num)
        {
            // Bytes are read from lowest to highest and each one is put in front, which rebuilds
            // the order str2num packed. Every zero byte is skipped, not only leading ones, and 0
            // returns null.
            string str = null;
            char c;            
            uint mask = 0xFF; 
            
            // 0x4142 gives 'B' from this byte and 'A' from the next, so the result is "AB".
            c = (char)(num & mask);
            if (c != 0)
            {
                str = c + str;
            }

            mask = 0xFF00;
            c = (char)((num & mask)>>8);
            if (c != 0)
            {
                str = c + str;
            }

            mask = 0xFF0000;
            c = (char)((num & mask) >> 16);
            if (c != 0)
            {
                str = c + str;
            }

            mask = 0xFF000000;
            c = (char)((num & mask) >> 24);
            if (c != 0)
            {
                str = c + str;
            }
            
            return (str);
        }
    }
}
