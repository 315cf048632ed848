/*
 * Declares the callback types that link the auto-calibration code to the form. Each Display
 * delegate for data receives a duration plus exactly the outputs of one QR__AutoCalibrator parse
 * method. Those are jitter, amplitudes, offsets or LANLEBEX/MAA, and each kind comes in fine,
 * medium and coarse variants with identical signatures. The remaining delegates carry label text,
 * a total time and a stage limit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;

namespace QuateTec.QR__AutoCalibration
{
	/// <summary>
	/// Receives the last stage to run and reports success as a bool.
	/// </summary>
	internal delegate bool Perform_AutoCalibration(AUTO_CALIBRATION_STEP Max_Stage);

	/// <summary>
	/// These parameters match Parse_JitterTest_Data's three 16-bit outputs.
	/// </summary>
	internal delegate void Display__Fine_Jitter__Data(UInt32 Duration_millisec, UInt16 First_EA, UInt16 PositiveCounts, UInt16 NegativeCounts);
	internal delegate void Display__Medium_Jitter__Data(UInt32 Duration_millisec, UInt16 First_EA, UInt16 PositiveCounts, UInt16 NegativeCounts);
	internal delegate void Display__Coarse_Jitter__Data(UInt32 Duration_millisec, UInt16 First_EA, UInt16 PositiveCounts, UInt16 NegativeCounts);
	/// <summary>
	/// The two arrays match Parse_Amplitudes_Data's outputs, one entry per 5-byte sample.
	/// </summary>
	internal delegate void Display__Fine_Amplitudes__Data(UInt32 Duration_millisec, int[] Max_Amplitudes, Byte[] DigitalPotentiometers);
	internal delegate void Display__Medium_Amplitudes__Data(UInt32 Duration_millisec, int[] Max_Amplitudes, Byte[] DigitalPotentiometers);
	internal delegate void Display__Coarse_Amplitudes__Data(UInt32 Duration_millisec, int[] Max_Amplitudes, Byte[] DigitalPotentiometers);
	/// <summary>
	/// These parameters match Parse_Offsets_Data's sample arrays and 16-byte trailer.
	/// </summary>
	internal delegate void Display__Fine_Offsets__Data(UInt32 Duration_millisec, int[] Sine, int[] Cosine, uint Max_Radius, uint Min_Radius, int Sine_Offset, int Cosine_Offset);
	internal delegate void Display__Medium_Offsets__Data(UInt32 Duration_millisec, int[] Sine, int[] Cosine, uint Max_Radius, uint Min_Radius, int Sine_Offset, int Cosine_Offset);
	internal delegate void Display__Coarse_Offsets__Data(UInt32 Duration_millisec, int[] Sine, int[] Cosine, uint Max_Radius, uint Min_Radius, int Sine_Offset, int Cosine_Offset);
	/// <summary>
	/// These parameters match Parse_LANLEBEX_MAA_Data's three arrays and two trailer values.
	/// </summary>
	internal delegate void Display__LANLEBEX_MAA__Data(UInt32 Duration_millisec, int[] Fine_EA, int[] Medium_EA, int[] Coarse_EA, uint InterChannel_1_Error, uint InterChannel_2_Error);

	/// <summary>
	/// Each pair carries one label's key and its new text.
	/// </summary>
	internal delegate void Update_Labels_Text(List<KeyValuePair<string, string>> Labels_Text);
	internal delegate void Display__Total_Duration_Time(UInt32 Total_Duration_millisec);

	internal delegate void Display__SSiNCP_Calculation(int Max_stage);
}
