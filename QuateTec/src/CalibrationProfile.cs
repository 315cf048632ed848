namespace QuateTec
{
	/// <summary>
	/// Calibration limits of one encoder model, from the identifier table (EIdentifiers__C) or
	/// read from the encoder. Radii and offset limits are in mV; K converts counts to volts.
	/// </summary>
	public class CalibrationProfile
	{
		public uint UUTrevision { get; set; }

		public uint MaximumFineRadius { get; set; }
		public uint MinimumFineRadius { get; set; }
		public uint MaximumMediumRadius { get; set; }
		public uint MinimumMediumRadius { get; set; }
		public uint MaximumCoarseRadius { get; set; }
		public uint MinimumCoarseRadius { get; set; }

		public uint FineOffsetLimit__mV { get; set; }
		public uint MediumOffsetLimit__mV { get; set; }
		public uint CoarseOffsetLimit__mV { get; set; }

		public uint FineRoundnessFactor { get; set; }
		public uint MediumRoundnessFactor { get; set; }
		public uint CoarseRoundnessFactor { get; set; }

		public double K { get; set; }
		public string EncoderType { get; set; }
		public bool Disable_Customer_Calibration { get; set; }

		/// <summary>
		/// Null when the table gives no limit.
		/// </summary>
		public byte? DigitalPotentiometer_High_Limit { get; set; }
		public byte? DigitalPotentiometer_Low_Limit { get; set; }
	}
}
