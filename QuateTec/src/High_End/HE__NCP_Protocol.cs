/*
 * Builds and parses the byte frames of the NCP command protocol, and converts a large set of
 * encoder and algorithm parameters to and from a byte block through a native library. Every frame
 * starts with the Address byte and a command byte, and ends with an XOR checksum that Check_Sum
 * computes over all the bytes before it. Command_Info and Make_0x2C_Request build requests, while
 * the Response_*_Valid helpers, Error_Response and the Parse_* methods check and decode replies.
 * Parameter blocks pass through unmanaged memory: Parse_Parameters_Response hands received bytes
 * to the native parser and rebuilds High_end_Parameters, and High_end_Parameters__2__byte_Array
 * runs the reverse path for Make_0x2C_Request. Multi-byte fields are big-endian except in
 * Parse_0x31_Response, and Raw_Response__2__NCP_Response trims any bytes before the address so the
 * checks can index from zero.
 */
using System;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Windows.Forms;


namespace High_End
{
	/// <summary>
	/// Holds no state, and every member except Fun and Fun_1 is static, so callers use it without
	/// an instance.
	/// </summary>
	internal class HE__NCP_Protocol
	{
		/// <summary>
		/// Managed encoder parameters as callers see them. Unlike Encoder_Param__CS it also carries
		/// the three harmonic tables, which the native side receives as separate flat arrays.
		/// </summary>
		internal struct Encoder_Param
		{
			internal int COARSE_SIN_OFFSET;

			internal int COARSE_COS_OFFSET;

			internal byte COARSE_ECR;

			internal int FINE_SIN_OFFSET;

			internal int FINE_COS_OFFSET;

			internal byte FINE_ECR;

			internal byte OUTPUT_RES;

			internal uint SN;

			internal uint ID;

			internal int MEDIUM_SIN_OFFSET;

			internal int MEDIUM_COS_OFFSET;

			internal byte MEDIUM_ECR;

			internal double LANLEBEX;

			internal double MAA;

			/// <summary>
			/// Sized [HARMONIC_Y, HARMONIC_X], 10 rows of 3, by Parse_Parameters_Response.
			/// High_end_Parameters__2__byte_Array flattens it and copies 30 values, so it needs at
			/// least that many elements.
			/// </summary>
			internal double[,] Fine_Harmonic;

			internal double[,] Medium_Harmonic;

			internal double[,] Coarse_Harmonic;

			internal byte AqBres;
		}

		/// <summary>
		/// Algorithm settings. The IRR and filter arrays travel apart from Algorithm_Param__CS,
		/// which holds only the scalar fields.
		/// </summary>
		internal struct Algorithm_Param
		{
			internal byte ExcitationFreq;

			internal byte SpeedMode;

			internal byte IgnoreUpTo;

			internal byte TakeUpTo;

			/// <summary>
			/// Exactly 3 values are read into and copied out of this array during marshaling.
			/// </summary>
			internal double[] IRRCoefficients;

			internal double DTLatencyCompensation;

			internal double ConstantDelay;

			/// <summary>
			/// LPF_A, LPF_B and the two velocity filter arrays each exchange 20 values with the
			/// native library.
			/// </summary>
			internal double[] LPF_A;

			internal double[] LPF_B;

			internal double[] VelocityFilter_A;

			internal double[] VelocityFilter_B;

			internal byte NM_ExcitationMode;

			internal byte NM_NumOfExcitations;

			internal byte NM_ExcitationIgnore;

			internal ushort NM_Iteration;

			internal byte NM_Method;

			internal double NM_AP;

			internal double NM_LANLEBEXOut;

			internal uint NM_n;

			internal uint NM_m;

			internal uint NM_Reject;
		}

		/// <summary>
		/// Result of Parse_Parameters_Response and input to High_end_Parameters__2__byte_Array and
		/// Make_0x2C_Request.
		/// </summary>
		internal struct High_end_Parameters
		{
			internal Encoder_Param Encoder;

			internal Algorithm_Param algo;
		}

		/// <summary>
		/// Flat copy of the scalar algorithm fields, passed by pointer to the native library.
		/// StructureToPtr and PtrToStructure map fields in declared order, so reordering, adding or
		/// retyping a field changes which bytes are read or written.
		/// </summary>
		internal struct Algorithm_Param__CS
		{
			internal byte ExcitationFreq;

			internal byte SpeedMode;

			internal byte IgnoreUpTo;

			internal byte TakeUpTo;

			internal double DTLatencyCompensation;

			internal double ConstantDelay;

			internal byte NM_ExcitationMode;

			internal byte NM_NumOfExcitations;

			internal byte NM_ExcitationIgnore;

			internal ushort NM_Iteration;

			internal byte NM_Method;

			internal double NM_AP;

			internal double NM_LANLEBEXOut;

			internal uint NM_n;

			internal uint NM_m;

			internal uint NM_Reject;
		}

		/// <summary>
		/// Flat copy of the scalar encoder fields, without the harmonic tables, passed by pointer
		/// to the native library. As with Algorithm_Param__CS, the declared field order fixes the
		/// marshalled byte layout.
		/// </summary>
		internal struct Encoder_Param__CS
		{
			internal int COARSE_SIN_OFFSET;

			internal int COARSE_COS_OFFSET;

			internal byte COARSE_ECR;

			internal int FINE_SIN_OFFSET;

			internal int FINE_COS_OFFSET;

			internal byte FINE_ECR;

			internal byte OUTPUT_RES;

			internal uint SN;

			internal uint ID;

			internal int MEDIUM_SIN_OFFSET;

			internal int MEDIUM_COS_OFFSET;

			internal byte MEDIUM_ECR;

			internal double LANLEBEX;

			internal double MAA;

			internal byte AqBres;
		}

		/// <summary>
		/// Describes one request: the finished frame, the reply length a caller should wait for (-1
		/// when Command_Info does not handle the command), and the write and read timeouts.
		/// </summary>
		internal struct COMMAND_INFO
		{
			internal byte Command_ID;

			internal byte[] Request;

			internal int Expected_Response_Length;

			internal int Write_timeout;

			internal int Read_timeout;
		}

		/// <summary>
		/// First byte of every request and of every valid reply. Response_Address_Valid compares
		/// against it, and Raw_Response__2__NCP_Response searches for the same value.
		/// </summary>
		private const byte Address = 176;
		/// <summary>
		/// Same value as the reply length Command_Info expects for command 0x31.
		/// </summary>
		internal const ushort Dump_Buffer_Size = 32768;

		/// <summary>
		/// Each harmonic table holds HARMONIC_Y rows of HARMONIC_X values, 30 doubles in all, and
		/// is passed flat to the native library.
		/// </summary>
		internal const int HARMONIC_X = 3;
		internal const int HARMONIC_Y = 10;
		/// <summary>
		/// Element counts of the filter and IRR arrays. The marshaling methods allocate and copy
		/// these same counts.
		/// </summary>
		private const int NUMBERS_OF_LPF_B_COEFFICIENTS = 20;
		private const int NUMBERS_OF_LPF_A_COEFFICIENTS = 20;
		private const int NUMBERS_OF_VELOCITY_A_VECTOR = 20;
		private const int NUMBERS_OF_VELOCITY_B_VECTOR = 20;
		private const int NUMBERS_OF_IRRCOEFFICIENTS = 3;

		#region Method from dll.
		/// <summary>
		/// Returns the byte length of the serialized parameter block.
		/// High_end_Parameters__2__byte_Array sizes its output from it, so the returned array
		/// length comes from the native library.
		/// </summary>
		[DllImport ("High_End.dll",CallingConvention =CallingConvention.Cdecl)]
		private static extern int Parameters_Buffer_Size ();

		/// <summary>
		/// Parses a parameter block into the two structs and the eight flat arrays. No lengths are
		/// passed, so every pointer must reference memory already sized for what the native side
		/// writes.
		/// </summary>
		[DllImport ("High_End.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Parse_Parameters_Buffer__CS (IntPtr Buffer,
																 IntPtr pEncoder_Param__CS,
																 IntPtr pAlgorithm_Param__CS,
																 IntPtr Fine_Harmonic__IntPtr,
																 IntPtr Medium_Harmonic__IntPtr,
																 IntPtr Coarse_Harmonic__IntPtr,
																 IntPtr IRRCoefficients,
																 IntPtr LPF_A,
																 IntPtr LPF_B,
																 IntPtr VelocityFilter_A,
																 IntPtr VelocityFilter_B);
		/// <summary>
		/// Inverse of Parse_Parameters_Buffer__CS: reads the structs and arrays and writes the
		/// serialized block into Buffer, which needs Parameters_Buffer_Size() bytes.
		/// </summary>
		[DllImport ("High_End.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void Parameters__CS__2__byte_Buffer (IntPtr pEncoder_Param__CS,
																   IntPtr pAlgorithm_Param__CS,
																   IntPtr Fine_Harmonic__IntPtr,
																   IntPtr Medium_Harmonic__IntPtr,
																   IntPtr Coarse_Harmonic__IntPtr,
																   IntPtr IRRCoefficients,
																   IntPtr LPF_A,
																   IntPtr LPF_B,
																   IntPtr VelocityFilter_A,
																   IntPtr VelocityFilter_B,
																   IntPtr Buffer);
		#endregion

		/// <summary>
		/// Decodes a parameters reply into High_end_Parameters. It stages the payload and empty
		/// output buffers in unmanaged memory, lets the native parser fill them, then copies
		/// everything back into managed fields and arrays.
		/// </summary>
		internal static High_end_Parameters Parse_Parameters_Response (byte[] Response)
		{
			// Response:=[Encoder_Param]+[algo_Param]+[1byte checksum]

			// Step 1:prepare memory for unmanaged DLL….............................
			int Response_size = Marshal.SizeOf (Response [0]) * (Response.Length - 1 - 1 - 1);
			// Response_size is Length - 3 because the two leading bytes (address and command) and
			// the trailing checksum are left out. The copy starts at index 2, so for a 1174-byte
			// reply bytes 2 to 1172 (1171 bytes) reach the native parser.
			IntPtr pResponse   = Marshal.AllocHGlobal (Response_size);
			Marshal.Copy (Response, 2, pResponse, Response_size);
			//Making Encoder and Algorithm Param pointers
			IntPtr pEncoder_Param = Marshal.AllocHGlobal (Marshal.SizeOf (typeof (Encoder_Param__CS)));
			// Output buffers for the native parser: the structs at their marshalled size, the IRR
			// array at 3 doubles and each filter array at 20 doubles (160 bytes).
			IntPtr pAlgorithm_Param = Marshal.AllocHGlobal (Marshal.SizeOf (typeof (Algorithm_Param__CS)));
			//Making Encoder and Algorithm variables pointers
			int Size_of_IRRCoefficients = Marshal.SizeOf (typeof (double)) * 3;
			int Size_of_LPF_A = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_LPF_B = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_VelocityFilter_A = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_VelocityFilter_B = Marshal.SizeOf (typeof (double)) * 20;
			IntPtr IRRCoefficients__IntPtr = Marshal.AllocHGlobal (Size_of_IRRCoefficients);
			IntPtr LPF_A__IntPtr = Marshal.AllocHGlobal (Size_of_LPF_A);
			IntPtr LPF_B__IntPtr  = Marshal.AllocHGlobal (Size_of_LPF_B);
			IntPtr VelocityFilter_A__IntPtr  = Marshal.AllocHGlobal (Size_of_VelocityFilter_A);
			IntPtr VelocityFilter_B__IntPtr  = Marshal.AllocHGlobal (Size_of_VelocityFilter_B);
			//Making Harmonic pointers
			int Size_of_X__HARMONIC = Marshal.SizeOf (typeof (double)) * HARMONIC_X * HARMONIC_Y;
			int Size_of_M__HARMONIC = Marshal.SizeOf (typeof (double)) * HARMONIC_X * HARMONIC_Y;
			int Size_of_C__HARMONIC = Marshal.SizeOf (typeof (double)) * HARMONIC_X * HARMONIC_Y;
			// Each harmonic buffer holds 3 * 10 = 30 doubles, which is 240 bytes.
			IntPtr pFine_Harmonic__CS   = Marshal.AllocHGlobal (Size_of_X__HARMONIC);
			IntPtr pMedium_Harmonic__CS = Marshal.AllocHGlobal (Size_of_M__HARMONIC);
			IntPtr pCoarse_Harmonic__CS = Marshal.AllocHGlobal (Size_of_C__HARMONIC);

			// Step 2 : Call function from unmanaged dll….........................
			Parse_Parameters_Buffer__CS (pResponse,
										 pEncoder_Param, pAlgorithm_Param,
										 pFine_Harmonic__CS, pMedium_Harmonic__CS, pCoarse_Harmonic__CS,
										 IRRCoefficients__IntPtr, LPF_A__IntPtr, LPF_B__IntPtr, VelocityFilter_A__IntPtr, VelocityFilter_B__IntPtr);

			// Step 3 : Convert unmanaged array to managed one….....................
			Encoder_Param__CS Encoder_Param    = (Encoder_Param__CS)Marshal.PtrToStructure (pEncoder_Param  , typeof (Encoder_Param__CS));
			// PtrToStructure copies the native-filled bytes into new managed struct values, so the
			// unmanaged blocks can be freed afterward.
			Algorithm_Param__CS algo_Param__CS = (Algorithm_Param__CS)Marshal.PtrToStructure (pAlgorithm_Param  , typeof (Algorithm_Param__CS));

			// The harmonic tables come back flat, 30 values each, and are reshaped into 10x3
			// arrays in Step 5.
			double[] Fine_Harmonic__CS   = new double[HARMONIC_X * HARMONIC_Y]; Marshal.Copy (pFine_Harmonic__CS, Fine_Harmonic__CS, 0, 30);
			double[] Medium_Harmonic__CS = new double[HARMONIC_X * HARMONIC_Y]; Marshal.Copy (pMedium_Harmonic__CS, Medium_Harmonic__CS, 0, 30);
			double[] Coarse_Harmonic__CS = new double[HARMONIC_X * HARMONIC_Y]; Marshal.Copy (pCoarse_Harmonic__CS, Coarse_Harmonic__CS, 0, 30);

			double[] IRRCoefficients                 = new double[3]; Marshal.Copy (IRRCoefficients__IntPtr, IRRCoefficients                , 0, 3);
			double[] LPF_A                           = new double[NUMBERS_OF_LPF_A_COEFFICIENTS]; Marshal.Copy (LPF_A__IntPtr, LPF_A                          , 0, 20);
			double[] LPF_B                           = new double[NUMBERS_OF_LPF_B_COEFFICIENTS]; Marshal.Copy (LPF_B__IntPtr, LPF_B                          , 0, 20);
			double[] VelocityFilter_A                = new double[NUMBERS_OF_VELOCITY_A_VECTOR]; Marshal.Copy (VelocityFilter_A__IntPtr, VelocityFilter_A, 0, 20);
			double[] VelocityFilter_B                = new double[NUMBERS_OF_VELOCITY_B_VECTOR]; Marshal.Copy (VelocityFilter_B__IntPtr, VelocityFilter_B, 0, 20);

			// Step 4 : Release unmanaged memory allocation.
			Marshal.FreeHGlobal (pResponse);
			// Every managed copy is complete before this point, so nothing still refers to the
			// blocks freed here.
			Marshal.FreeHGlobal (pEncoder_Param);
			Marshal.FreeHGlobal (pAlgorithm_Param);
			Marshal.FreeHGlobal (pFine_Harmonic__CS);
			Marshal.FreeHGlobal (pMedium_Harmonic__CS);
			Marshal.FreeHGlobal (pCoarse_Harmonic__CS);
			Marshal.FreeHGlobal (IRRCoefficients__IntPtr);
			Marshal.FreeHGlobal (LPF_A__IntPtr);
			Marshal.FreeHGlobal (LPF_B__IntPtr);
			Marshal.FreeHGlobal (VelocityFilter_A__IntPtr);
			Marshal.FreeHGlobal (VelocityFilter_B__IntPtr);

			// Step 5 : Convert to structure…………………
			High_end_Parameters High_end_Parameters = default (High_end_Parameters);

			// Scalar encoder fields are copied one by one because Encoder_Param and
			// Encoder_Param__CS are separate types. A new field must be added to both structs and
			// to this list.
			High_end_Parameters.Encoder.COARSE_SIN_OFFSET 	= Encoder_Param.COARSE_SIN_OFFSET;
			High_end_Parameters.Encoder.COARSE_COS_OFFSET 	= Encoder_Param.COARSE_COS_OFFSET;
			High_end_Parameters.Encoder.COARSE_ECR 			= Encoder_Param.COARSE_ECR;
			High_end_Parameters.Encoder.FINE_SIN_OFFSET   	= Encoder_Param.FINE_SIN_OFFSET;
			High_end_Parameters.Encoder.FINE_COS_OFFSET 	= Encoder_Param.FINE_COS_OFFSET;
			High_end_Parameters.Encoder.FINE_ECR 			= Encoder_Param.FINE_ECR;
			High_end_Parameters.Encoder.OUTPUT_RES 			= Encoder_Param.OUTPUT_RES;
			High_end_Parameters.Encoder.SN 					= Encoder_Param.SN;
			High_end_Parameters.Encoder.ID 					= Encoder_Param.ID;
			High_end_Parameters.Encoder.MEDIUM_SIN_OFFSET 	= Encoder_Param.MEDIUM_SIN_OFFSET;
			High_end_Parameters.Encoder.MEDIUM_COS_OFFSET 	= Encoder_Param.MEDIUM_COS_OFFSET;
			High_end_Parameters.Encoder.MEDIUM_ECR 			= Encoder_Param.MEDIUM_ECR;
			High_end_Parameters.Encoder.LANLEBEX 				= Encoder_Param.LANLEBEX;
			High_end_Parameters.Encoder.MAA 				= Encoder_Param.MAA;
			High_end_Parameters.Encoder.AqBres 				= Encoder_Param.AqBres;

			High_end_Parameters.algo.ExcitationFreq = algo_Param__CS.ExcitationFreq;
			High_end_Parameters.algo.SpeedMode = algo_Param__CS.SpeedMode;
			High_end_Parameters.algo.IgnoreUpTo = algo_Param__CS.IgnoreUpTo;
			High_end_Parameters.algo.TakeUpTo = algo_Param__CS.TakeUpTo;
			// The managed arrays created in Step 3 are stored by reference, not copied again.
			High_end_Parameters.algo.IRRCoefficients = IRRCoefficients;
			High_end_Parameters.algo.DTLatencyCompensation = algo_Param__CS.DTLatencyCompensation;
			High_end_Parameters.algo.ConstantDelay = algo_Param__CS.ConstantDelay;
			High_end_Parameters.algo.LPF_A = LPF_A;
			High_end_Parameters.algo.LPF_B = LPF_B;
			High_end_Parameters.algo.VelocityFilter_A = VelocityFilter_A;
			High_end_Parameters.algo.VelocityFilter_B = VelocityFilter_B;
			High_end_Parameters.algo.NM_ExcitationMode = algo_Param__CS.NM_ExcitationMode;
			High_end_Parameters.algo.NM_NumOfExcitations = algo_Param__CS.NM_NumOfExcitations;
			High_end_Parameters.algo.NM_ExcitationIgnore = algo_Param__CS.NM_ExcitationIgnore;
			High_end_Parameters.algo.NM_Iteration = algo_Param__CS.NM_Iteration;
			High_end_Parameters.algo.NM_Method = algo_Param__CS.NM_Method;
			High_end_Parameters.algo.NM_AP = algo_Param__CS.NM_AP;
			High_end_Parameters.algo.NM_LANLEBEXOut = algo_Param__CS.NM_LANLEBEXOut;
			High_end_Parameters.algo.NM_n = algo_Param__CS.NM_n;
			High_end_Parameters.algo.NM_m = algo_Param__CS.NM_m;
			High_end_Parameters.algo.NM_Reject = algo_Param__CS.NM_Reject;

			// Declared as [HARMONIC_Y, HARMONIC_X], which is 10 rows by 3 columns.
			High_end_Parameters.Encoder.Fine_Harmonic = new double[HARMONIC_Y, HARMONIC_X];
			High_end_Parameters.Encoder.Medium_Harmonic = new double[HARMONIC_Y, HARMONIC_X];
			High_end_Parameters.Encoder.Coarse_Harmonic = new double[HARMONIC_Y, HARMONIC_X];

			// Flat index i maps to row i / 3 and column i % 3, so i = 7 lands at [2, 1]. This
			// inverts the row-major flattening in Convert_TWO_Dim_Array__2__ONE_Dim_Array, so a
			// table survives a round trip unchanged.
			for (int i = 0; i < HARMONIC_X * HARMONIC_Y; i++)
			{
				int Row = i / HARMONIC_X;
				int Col = i % HARMONIC_X;
				High_end_Parameters.Encoder.Fine_Harmonic[Row, Col] = Fine_Harmonic__CS[i];
			}

			// Same reshaping, applied to the medium table.
			for (int i = 0; i < HARMONIC_X * HARMONIC_Y; i++)
			{
				int Row = i / HARMONIC_X;
				int Col = i % HARMONIC_X;
				High_end_Parameters.Encoder.Medium_Harmonic[Row, Col] = Medium_Harmonic__CS[i];
			}
			// Same reshaping, applied to the coarse table.
			for (int i = 0; i < HARMONIC_X * HARMONIC_Y; i++)
			{
				int Row = i / HARMONIC_X;
				int Col = i % HARMONIC_X;
				High_end_Parameters.Encoder.Coarse_Harmonic[Row, Col] = Coarse_Harmonic__CS[i];
			}

			return High_end_Parameters;
		}

		/// <summary>
		/// Serializes High_end_Parameters into the native byte block. Scalar fields go into the
		/// __CS structs, the harmonic tables are flattened, and every piece is placed in unmanaged
		/// memory for the native writer to fill Buffer. The returned array is
		/// Parameters_Buffer_Size() bytes long. The IRR array needs at least 3 elements, each
		/// filter array 20 and each harmonic table 30, otherwise Marshal.Copy throws; null arrays
		/// throw as well.
		/// </summary>
		internal static byte[] High_end_Parameters__2__byte_Array (High_end_Parameters High_end_Parameters)
		{
			// init pointers, to make sure that if bad things will happen
			// clean up will not cause unhandled exceptions
			IntPtr pEncoder_Param__CS     = IntPtr.Zero;
			IntPtr pAlgorithm_Param__CS   = IntPtr.Zero;
			IntPtr Fine_Harmonic__IntPtr  = IntPtr.Zero;
			IntPtr Medium_Harmonic__IntPtr = IntPtr.Zero;
			IntPtr Coarse_Harmonic__IntPtr = IntPtr.Zero;
			IntPtr IRRCoefficients__IntPtr = IntPtr.Zero;
			IntPtr LPF_A__IntPtr          = IntPtr.Zero;
			IntPtr LPF_B__IntPtr          = IntPtr.Zero;
			IntPtr VelocityFilter_A__IntPtr = IntPtr.Zero;
			IntPtr VelocityFilter_B__IntPtr = IntPtr.Zero;

			// => init buffer
			int parameters_buffer_size = Parameters_Buffer_Size ();
			// The unmanaged buffer and the managed result share the size reported by the native
			// library.
			IntPtr Buffer = Marshal.AllocHGlobal (Marshal.SizeOf (typeof (byte)) * parameters_buffer_size);
			byte[] Buffer_byte_array = new byte[parameters_buffer_size];
			// <=

			// => marshaling encoder part
			Encoder_Param__CS Encoder_Param__CS = new Encoder_Param__CS
			{
				COARSE_SIN_OFFSET = High_end_Parameters.Encoder.COARSE_SIN_OFFSET,
				COARSE_COS_OFFSET = High_end_Parameters.Encoder.COARSE_COS_OFFSET,
				COARSE_ECR = High_end_Parameters.Encoder.COARSE_ECR,
				FINE_SIN_OFFSET = High_end_Parameters.Encoder.FINE_SIN_OFFSET,
				FINE_COS_OFFSET = High_end_Parameters.Encoder.FINE_COS_OFFSET,
				FINE_ECR = High_end_Parameters.Encoder.FINE_ECR,
				OUTPUT_RES = High_end_Parameters.Encoder.OUTPUT_RES,
				SN = High_end_Parameters.Encoder.SN,
				ID = High_end_Parameters.Encoder.ID,
				MEDIUM_SIN_OFFSET = High_end_Parameters.Encoder.MEDIUM_SIN_OFFSET,
				MEDIUM_COS_OFFSET = High_end_Parameters.Encoder.MEDIUM_COS_OFFSET,
				MEDIUM_ECR = High_end_Parameters.Encoder.MEDIUM_ECR,
				LANLEBEX = High_end_Parameters.Encoder.LANLEBEX,
				MAA = High_end_Parameters.Encoder.MAA,
				AqBres = High_end_Parameters.Encoder.AqBres,
			};

			// StructureToPtr writes the struct into the newly allocated block using its marshalled
			// layout.
			pEncoder_Param__CS = Marshal.AllocHGlobal (Marshal.SizeOf (typeof (Encoder_Param__CS)));
			bool fDeleteOld = true;
			Marshal.StructureToPtr (Encoder_Param__CS, pEncoder_Param__CS, fDeleteOld);
			// <=

			// => marshaling Encoder Harmonic part
			double[] Fine_Harmonic      = Convert_TWO_Dim_Array__2__ONE_Dim_Array (High_end_Parameters.Encoder.Fine_Harmonic);
			double[] Medium_Harmonic   = Convert_TWO_Dim_Array__2__ONE_Dim_Array (High_end_Parameters.Encoder.Medium_Harmonic);
			double[] Coarse_Harmonic = Convert_TWO_Dim_Array__2__ONE_Dim_Array (High_end_Parameters.Encoder.Coarse_Harmonic);

			int Size_Of_Any_Harmonic__In_Bytes = 
				Marshal.SizeOf (typeof (double)) *HARMONIC_Y * HARMONIC_X;

			Fine_Harmonic__IntPtr    = Marshal.AllocHGlobal (Size_Of_Any_Harmonic__In_Bytes);
			Medium_Harmonic__IntPtr = Marshal.AllocHGlobal (Size_Of_Any_Harmonic__In_Bytes);
			Coarse_Harmonic__IntPtr = Marshal.AllocHGlobal (Size_Of_Any_Harmonic__In_Bytes);
			Marshal.Copy (Fine_Harmonic, 0, Fine_Harmonic__IntPtr, HARMONIC_X * HARMONIC_Y);
			Marshal.Copy (Medium_Harmonic, 0, Medium_Harmonic__IntPtr, HARMONIC_X * HARMONIC_Y);
			Marshal.Copy (Coarse_Harmonic, 0, Coarse_Harmonic__IntPtr, HARMONIC_X * HARMONIC_Y);
			// <=

			// => marshaling algorithm part
			Algorithm_Param__CS algo_Param__CS = new Algorithm_Param__CS
			{
				ExcitationFreq           = High_end_Parameters.algo.ExcitationFreq,
				SpeedMode                = High_end_Parameters.algo.SpeedMode,
				IgnoreUpTo               = High_end_Parameters.algo.IgnoreUpTo,
				TakeUpTo                 = High_end_Parameters.algo.TakeUpTo,
				DTLatencyCompensation    = High_end_Parameters.algo.DTLatencyCompensation,
				ConstantDelay            = High_end_Parameters.algo.ConstantDelay,
				NM_ExcitationMode        = High_end_Parameters.algo.NM_ExcitationMode,
				NM_NumOfExcitations      = High_end_Parameters.algo.NM_NumOfExcitations,
				NM_ExcitationIgnore      = High_end_Parameters.algo.NM_ExcitationIgnore,
				NM_Iteration             = High_end_Parameters.algo.NM_Iteration,
				NM_Method                = High_end_Parameters.algo.NM_Method,
				NM_AP                    = High_end_Parameters.algo.NM_AP,
				NM_LANLEBEXOut                = High_end_Parameters.algo.NM_LANLEBEXOut,
				NM_n                     = High_end_Parameters.algo.NM_n,
				NM_m                     = High_end_Parameters.algo.NM_m,
				NM_Reject                = High_end_Parameters.algo.NM_Reject,
			};

			pAlgorithm_Param__CS = Marshal.AllocHGlobal (Marshal.SizeOf (typeof (Algorithm_Param__CS)));
			Marshal.StructureToPtr (algo_Param__CS, pAlgorithm_Param__CS, fDeleteOld);

			int Size_of_IRRCoefficients = Marshal.SizeOf (typeof (double)) * 3;
			int Size_of_LPF_A = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_LPF_B = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_VelocityFilter_A = Marshal.SizeOf (typeof (double)) * 20;
			int Size_of_VelocityFilter_B = Marshal.SizeOf (typeof (double)) * 20;
			IRRCoefficients__IntPtr = Marshal.AllocHGlobal (Size_of_IRRCoefficients);
			LPF_A__IntPtr = Marshal.AllocHGlobal (Size_of_LPF_A);
			LPF_B__IntPtr = Marshal.AllocHGlobal (Size_of_LPF_B);
			VelocityFilter_A__IntPtr = Marshal.AllocHGlobal (Size_of_VelocityFilter_A);
			VelocityFilter_B__IntPtr = Marshal.AllocHGlobal (Size_of_VelocityFilter_B);

			// Only the first 3 or 20 elements are copied; longer arrays are accepted and their
			// extra values are ignored.
			Marshal.Copy (High_end_Parameters.algo.IRRCoefficients, 0, IRRCoefficients__IntPtr, 3);
			Marshal.Copy (High_end_Parameters.algo.LPF_A, 0, LPF_A__IntPtr, 20);
			Marshal.Copy (High_end_Parameters.algo.LPF_B, 0, LPF_B__IntPtr, 20);
			Marshal.Copy (High_end_Parameters.algo.VelocityFilter_A, 0, VelocityFilter_A__IntPtr, 20);
			Marshal.Copy (High_end_Parameters.algo.VelocityFilter_B, 0, VelocityFilter_B__IntPtr, 20);
			// <=

			// => Call dll method
			Parameters__CS__2__byte_Buffer (pEncoder_Param__CS, pAlgorithm_Param__CS,
											Fine_Harmonic__IntPtr, Medium_Harmonic__IntPtr, Coarse_Harmonic__IntPtr,
											IRRCoefficients__IntPtr, LPF_A__IntPtr, LPF_B__IntPtr, VelocityFilter_A__IntPtr, VelocityFilter_B__IntPtr,
											Buffer);
			// <=

			// => clean up
			Marshal.Copy (Buffer, Buffer_byte_array, 0, parameters_buffer_size);
			// The native output is copied into Buffer_byte_array before these frees; freeing
			// Buffer first would leave that copy reading released memory.
			Marshal.FreeHGlobal (pEncoder_Param__CS);
			Marshal.FreeHGlobal (pAlgorithm_Param__CS);
			Marshal.FreeHGlobal (Fine_Harmonic__IntPtr);
			Marshal.FreeHGlobal (Medium_Harmonic__IntPtr);
			Marshal.FreeHGlobal (Coarse_Harmonic__IntPtr);
			Marshal.FreeHGlobal (IRRCoefficients__IntPtr);
			Marshal.FreeHGlobal (LPF_A__IntPtr);
			Marshal.FreeHGlobal (LPF_B__IntPtr);
			Marshal.FreeHGlobal (VelocityFilter_A__IntPtr);
			Marshal.FreeHGlobal (VelocityFilter_B__IntPtr);
			Marshal.FreeHGlobal (Buffer);
			// <=

			return Buffer_byte_array;
		}

		/// <summary>
		/// Builds a 0x2C frame carrying the serialized parameters: 0xb0 (the Address value), 0x2c,
		/// a big-endian 16-bit payload length, the payload, the byte W, and the checksum. For a
		/// 1171-byte payload the frame is 4 + 1171 + 1 + 1 = 1177 bytes, and the length bytes are
		/// 0x04, 0x93.
		/// </summary>
		internal static byte[] Make_0x2C_Request (High_end_Parameters High_end_Parameters, byte W)
		{
			byte[] payload__byte_array   = High_end_Parameters__2__byte_Array (High_end_Parameters);
			int    payload__byte_array_size = Parameters_Buffer_Size ();

			// bring request length to 2 bytes array
			byte[] Parameters_Buffer_size__2__byte_array = UInt16_2_ByteArray ((ushort)payload__byte_array.Length);
			// Four header bytes, then the payload, then W, then the checksum.
			int Request_length = 4 + payload__byte_array.Length + 1 + 1;

			byte[] Request = new byte[Request_length];

			Request[0] = 0xb0;
			Request[1] = 0x2c;
			Request[2] = Parameters_Buffer_size__2__byte_array[0];
			Request[3] = Parameters_Buffer_size__2__byte_array[1];

			// => start body copy
			Array.Copy (payload__byte_array, 0, Request, 4, payload__byte_array.Length);
			// <=

			// => start footer
			Request[Request_length - 2] = W;
			// W is written first so the XOR checksum covers it. Check_Sum skips the last byte,
			// which is still zero here.
			Request[Request_length - 1] = Check_Sum (Request);
			// <=

			return Request;
		}

		/// <summary>
		/// Big-endian split: 0x12345678 gives 0x12, 0x34, 0x56, 0x78.
		/// </summary>
		internal static byte[] UInt32_2_ByteArray (uint Value)
		{
			return new byte[]
			{
				(byte)((Value & 0xFF000000) >> 24),
				(byte)((Value & 0x00FF0000) >> 16),
				(byte)((Value & 0x0000FF00) >>  8),
				(byte) (Value & 0x000000FF)
			};
		}

		/// <summary>
		/// Big-endian read of four bytes from StartIdx. A first byte of 0x80 or more yields a
		/// negative int, for example FF FF FF FE gives -2. StartIdx + 3 must lie within the array.
		/// </summary>
		internal static int ByteArray_2_Int32 (byte[] ByteArray, int StartIdx)
		{
			return ByteArray[StartIdx + 0] << 24 |
					 ByteArray[StartIdx + 1] << 16 |
					 ByteArray[StartIdx + 2] << 8 |
					 ByteArray[StartIdx + 3] << 0;
		}

		/// <summary>
		/// Big-endian split of the low 16 bits only. Higher bits of Value are dropped, so 0x10493
		/// gives the same 0x04, 0x93 as 1171.
		/// </summary>
		internal static byte[] UInt16_2_ByteArray (uint Value)
		{
			return new byte[]
			{
				(byte)((Value & 0xFF00) >> 8),
				(byte) (Value & 0x00FF)
			};
		}

		/// <summary>
		/// Big-endian 16-bit read cast to short, so FF FF gives -1 and 80 00 gives -32768.
		/// </summary>
		internal static short ByteArray_2_Int16 (byte[] ByteArray, int StartIndex)
		{
			return (short)(ByteArray[StartIndex] << 8 |
							 ByteArray[StartIndex + 1]);
		}

		/// <summary>
		/// XOR of every byte except the last. The last slot is where the checksum lives, so a frame
		/// can be summed while that slot is empty, and a reply can be checked against its own last
		/// byte. Example: {176, 0x02, 0} gives 0xB0 ^ 0x02 = 0xB2. An empty or one-byte buffer
		/// gives 0.
		/// </summary>
		internal static byte Check_Sum (byte[] Buffer)
		{
			byte Check_Sum = 0x00;


			for (int i = 0; i < Buffer.Length - 1; i++)
			{
				// exclude all the message exclude last one
				Check_Sum ^= Buffer[i];
			}

			Check_Sum &= 0xFF;

			return Check_Sum;
		}

		/// <summary>
		/// Recomputes the XOR over all but the final byte and compares it with that byte; the reply
		/// must hold at least one byte.
		/// </summary>
		internal static bool Response_Check_Sum_Valid (byte[] Response)
		{
			byte Calc_Check_Sum = Check_Sum (Response);
			int Last_Byte_idx   = Response.Length - 1;

			return Response[Last_Byte_idx] == Calc_Check_Sum;
		}

		/// <summary>
		/// Inspects index 0 only. Pass replies through Raw_Response__2__NCP_Response first when
		/// bytes may come before the address.
		/// </summary>
		internal static bool Response_Address_Valid (byte[] Response)
		{
			return Response[0] == Address;
		}

		/// <summary>
		/// Response[1] carries the command code echoed in the reply, the same position
		/// Error_Response checks for 0xEE.
		/// </summary>
		internal static bool Response_Command_Valid (byte[] Response, byte Command)
		{
			return Response[1] == Command;
		}

		internal static bool Response_Length_Valid (byte[] Response, int Desired_Length)
		{
			return Response.Length == Desired_Length;
		}

		/// <summary>
		/// A command byte of 0xEE marks an error reply, and bytes 2 to 4 form a big-endian 24-bit
		/// error word: 00 01 02 gives 0x000102 (258). Errors stays 0 for other replies. The reply
		/// needs at least 5 bytes when Response[1] is 0xEE.
		/// </summary>
		internal static bool Error_Response (byte[] Response, out uint Errors)
		{
			Errors = 0x000000;

			if (Response[1] == 0xEE)
			{
				Errors = (uint)(Response[2] << 16 | Response[3] << 8 | Response[4]);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Maps a command code to its request frame, expected reply length and timeouts. Commands
		/// that break out of the switch share the plain three-byte frame built after it: address,
		/// command and checksum. Commands with arguments build their own frame and return early,
		/// reading the first two or four entries of Arguments, which must be present. Default
		/// timeouts are 100 for both write and read.
		/// </summary>
		internal static COMMAND_INFO Command_Info (byte Command_ID, params byte[] Arguments)
		{
			byte[] Request = null;

			int Request_Length = 0;
			// Stays -1 when the command code is not handled.
			int Expected_Response_Length = -1;


			int Write_timeout = 100;
			int Read_timeout  = 100;

			switch (Command_ID)
			{
				// Uses a longer write timeout and a shorter read timeout than the 100 defaults.
				case 0x01:  // Get encoder mode
					Request_Length = 3;

					Expected_Response_Length = 7;


					Write_timeout = 500;
					Read_timeout  =  50;

					break;

				case 0x02:  // Get encoder Id
					Request_Length = 3;

					Expected_Response_Length = 7;

					break;

				// Four-byte frame with a fixed zero selector in byte 2; the checksum of {176,
				// 0x09, 0x00} is 0xB9.
				case 0x09:  // Get_Encoder_Resolution
					Request_Length = 4;

					Expected_Response_Length = 3;


					Request = new byte[Request_Length];

					Request[0] = Address;
					Request[1] = Command_ID;
					Request[2] = 0x00; // which resolution set

					Request[Request_Length - 1] = Check_Sum (Request);

					return new COMMAND_INFO
					{
						Command_ID               = Command_ID,
						Request                  = Request,
						Expected_Response_Length = Expected_Response_Length,
					};

				case 0x0E:  // Get_Encoder_Fault Not implemented
					Request_Length = 3;

					Expected_Response_Length = 6;

					break;

				case 0x0F:  // Get encoder status
					Request_Length = 3;

					Expected_Response_Length = 3;

					break;

				case 0x12:  // Get_connection
					Request_Length = 3;

					Expected_Response_Length = 7;

					break;

				case 0x1C:  // Save_Data_To_EEPROM
					Request_Length = 3;

					Expected_Response_Length = 3;

					break;

				// Five-byte frame with Arguments[0] and Arguments[1] in bytes 2 and 3.
				case 0x21:  // Set_Encoder_Direction

					Request_Length = 5;

					Expected_Response_Length = 3;


					Request = new byte[Request_Length];

					Request[0] = Address;
					Request[1] = Command_ID;
					Request[2] = Arguments[0];
					Request[3] = Arguments[1];

					Request[Request_Length - 1] = Check_Sum (Request);

					return new COMMAND_INFO
					{
						Command_ID                = Command_ID,
						Request                   = Request,
						Expected_Response_Length = Expected_Response_Length,
					};

				// Arguments[0] to [3] go into bytes 2 to 5, and the reply is expected to be 515
				// bytes.
				case 0x26:  // Set _Encoder_Resolution
					Request_Length = 7;

					Expected_Response_Length = 515;


					Request = new byte[Request_Length];

					Request[0] = Address;
					Request[1] = Command_ID;
					Request[2] = Arguments[0];
					Request[3] = Arguments[1];
					Request[4] = Arguments[2];
					Request[5] = Arguments[3];

					Request[Request_Length - 1] = Check_Sum (Request);

					return new COMMAND_INFO
					{
						Command_ID = Command_ID,
						Request = Request,
						Expected_Response_Length = Expected_Response_Length,
					};

				case 0x28:  // Get_reading_without_prediction 
					Request_Length = 3;

					Expected_Response_Length = 3;

					break;

				case 0x2B:  // Get_velocity
					Request_Length = 3;

					Expected_Response_Length = 11;

					break;

				// Requests a parameter block, sending its size as a big-endian 16-bit value. The
				// read timeout of 5000 is fifty times the default.
				case 0x2D:  // Set_High_end_Parameters
					Request_Length = 5;

					int Expected_Buffer_Size = Parameters_Buffer_Size ();
					Expected_Buffer_Size = 1171;
					byte[] Parameters_Buffer_size__2__byte_array = UInt16_2_ByteArray ((ushort)Expected_Buffer_Size);

					// Address and command bytes, the 1171-byte block and the checksum: 2 + 1171 +
					// 1 = 1174 bytes, the layout Parse_Parameters_Response strips.
					Expected_Response_Length = 2 + Expected_Buffer_Size + 1;

					Request = new byte[Request_Length];

					Request[0] = Address;
					Request[1] = Command_ID;
					Request[2] = Parameters_Buffer_size__2__byte_array[0];
					Request[3] = Parameters_Buffer_size__2__byte_array[1];

					Request[Request_Length - 1] = Check_Sum (Request);



					return new COMMAND_INFO
					{
						Command_ID = Command_ID,
						Request = Request,
						Expected_Response_Length = Expected_Response_Length,

						Write_timeout = Write_timeout,
						Read_timeout = 5000,
					};

				case 0x2E:  // Get encoder SN 
					Request_Length = 3;

					Expected_Response_Length = 7;

					break;

				case 0x2F:  // Get_Refrence_Mode
					Request_Length = 3;

					Expected_Response_Length = 3;

					break;

				// Same four-argument layout as 0x26, with a 3-byte reply expected.
				case 0x30:  // Set_Refrence_Mode
					Request_Length = 7;

					Expected_Response_Length = 3;

					Request = new byte[Request_Length];

					Request[0] = Address;
					Request[1] = Command_ID;
					Request[2] = Arguments[0];
					Request[3] = Arguments[1];
					Request[4] = Arguments[2];
					Request[5] = Arguments[3];

					Request[Request_Length - 1] = Check_Sum (Request);

					return new COMMAND_INFO
					{
						Command_ID               = Command_ID,
						Request                  = Request,
						Expected_Response_Length = Expected_Response_Length,
					};

				// Expects Dump_Buffer_Size bytes, which Parse_0x31_Response decodes.
				case 0x31:  // reading_Webpage
					Request_Length = 3;

					Expected_Response_Length = 32768;

					break;

				case 0x35:  // Get_Velocity_Reading_Without_Prediction
					Request_Length = 3;

					Expected_Response_Length = 5;

					break;

				// Shows a message box and leaves Request_Length at 0 and Expected_Response_Length
				// at -1.
				default:
					MessageBox.Show(string.Format("Function Command_Info({0}) did not implemented yed", Command_ID), "HE__NCP_Protocol");
					// inform user that your app not supports this command
					break;

			}

			// Not all of the commands need special handling, extract the common settings.
			Request = new byte[Request_Length];

			// The checksum goes last, after Address and the command are set, because Check_Sum
			// reads them. Command 0x02 gives {176, 0x02, 0xB2}.
			Request[0] = Address;
			Request[1] = Command_ID;
			Request[Request_Length - 1] = Check_Sum (Request);


			return new COMMAND_INFO
			{
				Command_ID               = Command_ID,
				Request                  = Request,
				Expected_Response_Length = Expected_Response_Length,

				Write_timeout = Write_timeout,
				Read_timeout  = Read_timeout,
			};
		}

		/// <summary>
		/// Big-endian int from bytes 2 to 5, the first four bytes after address and command.
		/// </summary>
		internal static int Parse_Response (byte[] Response)
		{
			return Response[2] << 24 | Response[3] << 16 | Response[4] << 8 | Response[5];
		}
		/// <summary>
		/// Unlike the rest of the class, this needs an instance.
		/// </summary>
		public (int, int, int) Fun()
		{
			return (3,5, 0);
		}

		/// <summary>
		/// Returns new zero-filled arrays of HARMONIC_Y bytes and NUMBERS_OF_LPF_A_COEFFICIENTS
		/// ints, 10 and 20 elements.
		/// </summary>
		public (byte[], int[]) Fun_1()
		{
			byte[] HARMONIC__01  = new byte [HARMONIC_Y];
			int[]  Harmonic__02 = new int[NUMBERS_OF_LPF_A_COEFFICIENTS];

			return (HARMONIC__01, Harmonic__02);
		}
		/// <summary>
		/// Decodes a reply, chosen by its command byte, into up to four outputs of type T; unused
		/// outputs stay zero converted to T. Each value goes through Convert.ChangeType, so T must
		/// be a type it can reach, and a value outside T's range throws OverflowException. An
		/// unhandled command byte throws; every handled one returns true.
		/// </summary>
		internal static bool Parse_Response<T> (byte[] Response, out T Result_1, out T Result_2,
                                                                 out T Result_3, out    T Result_4)
		{
			int  i   = 0;
			float f   = 0.0f;

			Result_1 = Result_2 = Result_3 = Result_4 = (T)Convert.ChangeType (0, Type.GetTypeCode (typeof (T)));

			switch (Response[1])
			{
				case 0x01: // Get_Encoder_Mode_Resoponse
					// The wire bytes are big-endian, and reversing them gives the order
					// BitConverter.ToSingle expects on a little-endian machine.
					byte[] float_ = new byte[] { Response[5], Response[4], Response[3], Response[2] };
					f = BitConverter.ToSingle(float_, 0);
					Result_1 = (T)Convert.ChangeType(f, Type.GetTypeCode(typeof(T)));

					return true;

				case 0x02: // Get_Encoder_ID_Resoponse
					// Shifting into an int can give a negative value. The (uint) cast restores the
					// unsigned 32-bit ID, so FF FF FF FF gives 4294967295.
					i = Response[2] << 24 | Response[3] << 16 | Response[4] << 8 | Response[5];

					Result_1 = (T)Convert.ChangeType ((uint)i, Type.GetTypeCode (typeof (T)));

					return true;

				case 0x0E: // Get_Encoder_Faults_Status_Response -NOT  implemented yet
					// 24-bit big-endian fault word taken from bytes 2 to 4.
					i = Response[2] << 16 | Response[3] << 8 | Response[4];

					Result_1 = (T)Convert.ChangeType ((uint)i, Type.GetTypeCode (typeof (T)));

					return true;

				case 0x12: // Get_Output_Protocol_Response
					// Two big-endian 16-bit words: bytes 2-3 go to Result_1 and bytes 4-5 go to
					// Result_2.
					int Bit7_to_Bit0   = ((Response[2]) << 8) | (Response[3]);
					int Bit15_to_Bit8 = ((Response[4]) << 8) | (Response[5]);

					Result_1 = (T)Convert.ChangeType (Bit7_to_Bit0, Type.GetTypeCode (typeof (T)));
					Result_2 = (T)Convert.ChangeType (Bit15_to_Bit8, Type.GetTypeCode (typeof (T)));

					return true;
				case 0x28: // Get_Reading_Without_Prediction_Response
					// The four bytes are returned separately, unassembled, in reply order.
					int Byte_1 = Response[2];
					int Byte_2 = Response[3];
					int Byte_3 = Response[4];
					int Byte_4 = Response[5];


					Result_1 = (T)Convert.ChangeType (Byte_1, Type.GetTypeCode (typeof (T)));
					Result_2 = (T)Convert.ChangeType (Byte_2, Type.GetTypeCode (typeof (T)));
					Result_3 = (T)Convert.ChangeType (Byte_3, Type.GetTypeCode (typeof (T)));
					Result_4 = (T)Convert.ChangeType (Byte_4, Type.GetTypeCode (typeof (T)));
					return true;


				case 0x2B: // Get_Velocity_Response
					// Two big-endian floats, velocity at bytes 2-5 and raw velocity at 6-9,
					// reversed for BitConverter as in the 0x01 case. The reply must hold at least
					// 10 bytes.
					var velocityBytes = new byte[] { Response[2], Response[3], Response[4], Response[5] };
					var rawVelocityBytes = new byte[] { Response[6], Response[7], Response[8], Response[9] };
					float VelocityVal = BitConverter.ToSingle (velocityBytes.ToArray().Reverse().ToArray(), 0);
					float RawVelocityVal = BitConverter.ToSingle (rawVelocityBytes.ToArray().Reverse().ToArray(), 0);

					Result_1 = (T)Convert.ChangeType(VelocityVal, Type.GetTypeCode(typeof (T)));
					Result_2 = (T)Convert.ChangeType(RawVelocityVal, Type.GetTypeCode(typeof (T)));

					return true;

				case 0x2E: // Get_Encoder_Sn_Response
					// Same unsigned 32-bit assembly as the ID reply.
					i = Response[2] << 24 | Response[3] << 16 | Response[4] << 8 | Response[5];

					Result_1 = (T)Convert.ChangeType ((uint)i, Type.GetTypeCode (typeof (T)));

					return true;

				default:
					throw new Exception(string.Format("Function Parse_Response: Code {0} does not implement yet", Response[1]));
			}
		}

		/// <summary>
		/// Splits a 0x31 dump into 16-bit words read little-endian, unlike the other helpers: bytes
		/// 34 12 give 0x1234. The whole array is decoded with no header or checksum removed. A
		/// trailing odd byte is ignored, since the result holds Length / 2 words.
		/// </summary>
		internal static ushort[] Parse_0x31_Response (byte[] Response)
		{
			ushort[] Respond = new ushort[Response.Length/2];

			for (int i = 0, j = 0; i < Response.Length - 1; i += 2, j++)
			{
				int Value = Response[i+1] << 8 | Response[i+0];

				Respond[j] = (ushort)Value;
			}

			return Respond;
		}

		/// <summary>
		/// Row-major flattening: element [i, j] lands at i * columns + j, so in a 10x3 table [2, 1]
		/// goes to 7. Works for any element type and returns an empty array for an empty input.
		/// </summary>
		private static T[] Convert_TWO_Dim_Array__2__ONE_Dim_Array<T> (T[,] TWO_Dim_Array)
		{
			T[] ONE_Dim_Array = new T[TWO_Dim_Array.Length];


			int Idx = 0;
			for (int i = 0; i < TWO_Dim_Array.GetLength (0); i++)
			{
				for (int j = 0; j < TWO_Dim_Array.GetLength (1); j++)
				{
					ONE_Dim_Array[Idx++] = TWO_Dim_Array[i, j];
				}
			}

			return ONE_Dim_Array;
		}

		/// <summary>
		/// Flattens a 2x6 table whose values, with HARMONIC_Y equal to 10, run from 0 to 11, so a
		/// row-major result lists them in order.
		/// </summary>
		internal static void Convert_TWO_Dim_Array__2__ONE_Dim_Array__TEST ()
		{
			int[,] TWO_Dim_Array =
			{
				{0,1,2,3,4,5},
				{6,7,8,9,HARMONIC_Y,11}
			};

			// call function
			int[] Result = Convert_TWO_Dim_Array__2__ONE_Dim_Array (TWO_Dim_Array);
		}

		/// <summary>
		/// Drops any bytes in front of the first byte equal to 176 so frame checks can index from
		/// zero. For {0x00, 0xFF, 176, 0x02, ...} the result starts at 176. When no such byte
		/// exists, the same array instance is returned unchanged.
		/// </summary>
		internal static byte[] Raw_Response__2__NCP_Response (byte[] Raw_Response)
		{
			byte NCP_Address = 176; // says in NCP documnet

			if (!Raw_Response.Contains (NCP_Address))
			{
				return Raw_Response;
			}
			
			int idx = 0;
			// The Contains check above guarantees this search stops inside the array.
			for (; Raw_Response[idx] != NCP_Address; idx++)
			{
				// nothing
			}

			// Everything from the address to the end is kept, including any trailing bytes.
			int Len = Raw_Response.Length - idx;

			byte[] NCP_Response = new byte[Len];

			Array.Copy (Raw_Response, idx, NCP_Response, 0, Len);

			return NCP_Response;
		}
	}
}
