/*
 * Loads low-pass filter presets from an XML resource embedded in the assembly and from XML files
 * in a fixed folder, then picks presets by working frequency, matches an encoder coefficient array
 * against them, or finds one by Id. Initialize must run before any lookup, since it fills the two
 * static lists that every other method reads, and it throws when any Id appears twice across both
 * lists. Recognize_Filter builds on Get_Suitable_Filters and compares parsed coefficients,
 * searching added presets before embedded ones. Coefficients are kept as a comma-separated string
 * and parsed again on every comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace QuateTec
{
    public static class Filters
    {
        /// <summary>
        /// Root of the XML documents read here; each Filter element becomes one entry of Filters.
        /// </summary>
        [XmlRoot("Low_Pass_Filters")]
        public class Low_Pass_Filters
        {
            [XmlElement("Filter")]
            public List<Filter> Filters { get; set; }
        }

        /// <summary>
        /// Browsable(false) keeps a property out of property-grid style displays, while XmlElement
        /// still maps it to and from the XML.
        /// </summary>
        public class Filter
        {
            [Browsable(false)]
            [XmlElement("Id")]
            public uint Id { get; set; }

            [Browsable(false)]
            [XmlElement("Working_Frequency")]
            public uint Working_Frequency { get; set; }

            [XmlElement("Bandwith")]
            public string Bandwith { get; set; }

            [XmlElement("Max_Velocity")]
            public string Max_Velocity { get; set; }

            [XmlElement("Noise_STD")]
            public string Noise_STD { get; set; }

            [Browsable(false)]
            [XmlElement("Coefficients")]
            public string Coefficients { get; set; }

            /// <summary>
            /// Each call appends one more zero, so repeated calls can push the count past 64 and
            /// make Get_Coefficients throw.
            /// </summary>
            public void Add_Trail_0_Coefficient()
            {
                Coefficients += ", 0";
            }

            /// <summary>
            /// Parses the string on every call, for example "1, -2, 3, 4" gives [1, -2, 3, 4];
            /// Convert.ToInt32 tolerates the spaces after commas but throws FormatException on a
            /// non-numeric entry.
            /// </summary>
            public int[] Get_Coefficients()
            {
                string[] Coeffs_Strings = Coefficients.Split(',');
                // The count is checked before any parsing, so "1,2,3" throws even though each
                // entry is a valid number.
                if (Coeffs_Strings.Length < 4 || Coeffs_Strings.Length > 64) throw new Exception("The number of filter coefficients must be from 4 up to 64");
                int[] Coeffs = new int[Coeffs_Strings.Length];
                int i = 0;
                foreach (string Coeff in Coeffs_Strings)
                {
                    Coeffs[i++] = Convert.ToInt32(Coeff);
                }
                return Coeffs;
            }
        }

        /// <summary>
        /// Also serves as the marker that Is_Default_Filter(Filter) compares Bandwith against.
        /// </summary>
        internal const string DEFAULT_FILTER__str = "Default (1.1 k)";
        internal const string SEPARATOR__str = "----------";

        /// <summary>
        /// Both lists are set by Initialize; the additional list stays null when no extra filter
        /// files exist, and the code that reads it checks for that.
        /// </summary>
        internal static List<Filter> Embedded_Filters_List; // embedded filters
        internal static List<Filter> Additional_Filters_List; // additional filters

        /// <summary>
        /// True from 4.5 up to but not including 5.00, so 4.99 passes and 5.0 fails.
        /// </summary>
        internal static bool Supported(double FW_version) => FW_version >= 4.5 && FW_version < 5.00;

        // the filter in this case is the default one
        internal static Filter Create_DefaultFilter_35()
        {
            // "0" plus 63 ", 0" entries gives 64 zeros, the largest count Get_Coefficients
            // accepts.
            string Coefficients = "0";
            for (int i = 1; i < 64; i++) Coefficients += ", 0";

            Filter Filter = new()
            {
                Id = 0xFFFF,
                Working_Frequency = 35,
                Bandwith = DEFAULT_FILTER__str,
                Max_Velocity = "Vø (datasheet)",
                Noise_STD = "Nø",
                Coefficients = Coefficients,
            };
            // Parsing here throws at creation time if the count falls outside 4 to 64.
            Filter.Get_Coefficients(); // just to check that everything is fine...

            return Filter;
        }

        internal static void Initialize()
        {
            Embedded_Filters_List = Load_Embedded_Filters();
            Additional_Filters_List = Load_Additional_Filters();

            // With no additional filters, the embedded list alone is checked for duplicate Ids.
            List<Filter> Filters = Additional_Filters_List != null ? Embedded_Filters_List.Concat(Additional_Filters_List).ToList() : Embedded_Filters_List;

            foreach (Filter Filter in Filters)
            {
                IEnumerable<Filter> SameIds = from F in Filters where F.Id == Filter.Id select F;
                // With Ids 1, 2, 1 the first pass already finds two matches and throws "2 filters
                // with the same ID 1".
                if (SameIds.Count() > 1) throw new Exception(string.Format("ERROR: {0} filters with the same ID {1} were found", SameIds.Count(), Filter.Id));
            }
        }

        private static List<Filter> Load_Embedded_Filters()
        {
            // Embedded resource names join the default namespace, the folder path and the file
            // name with dots.
            const string XML_File_Name = "QuateTec.Low_Pass_Filters.Low_Pass_Filters.xml";
            List<Filter> Filters;

            // If no resource has this name the stream is null and the StreamReader constructor
            // throws.
            using (Stream S = Assembly.GetExecutingAssembly().GetManifestResourceStream(XML_File_Name))
            {
                XmlSerializer XmlSerializer = new XmlSerializer(typeof(Low_Pass_Filters));
                using (StreamReader Reader = new StreamReader(S))
                {
                    Low_Pass_Filters F = (Low_Pass_Filters)XmlSerializer.Deserialize(Reader);
                    Filters = F.Filters;
                }
            }
            return Filters;
        }

        private static List<Filter> Load_Additional_Filters()
        {
            // Both the older single AdditionalFilters file and the per-filter Filter_* files are
            // read from this folder, older first.
            const string PATH = @"C:\DallerelFiltersLib";
            List<Filter> Filters = new();

            // OLD: Load the Additional_Filters file
            string FullPath = PATH + "\\AdditionalFilters";
            if (File.Exists(FullPath))
            {
                using (FileStream R = new FileStream(FullPath, FileMode.Open))
                {
                    XmlSerializer XmlSerializer = new XmlSerializer(typeof(Low_Pass_Filters));
                    using (StreamReader Reader = new StreamReader(R))
                    {
                        List<Filter> Old_Filters = ((Low_Pass_Filters)XmlSerializer.Deserialize(Reader)).Filters;
                        Filters.AddRange(Old_Filters);
                    }
                }
            }

            // NEW: Load the Filter files
            string[] Filter_Files = Directory.Exists(PATH) ? Directory.GetFiles(PATH, "Filter_*", SearchOption.TopDirectoryOnly) : new string[0];
            if (Filter_Files.Any())
            {
                foreach (string Filter_File in Filter_Files)
                {
                    using (FileStream R = new FileStream(Filter_File, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer XmlSerializer = new XmlSerializer(typeof(Low_Pass_Filters));
                        using (StreamReader Reader = new StreamReader(R))
                        {
                            List<Filter> NewAdded_Filters = ((Low_Pass_Filters)XmlSerializer.Deserialize(Reader)).Filters;
                            // Each file contributes only its first Filter element; any later ones
                            // in the same file are ignored.
                            Filters.Add(NewAdded_Filters[0]);
                        }
                    }
                }
            }

            // An empty result becomes null, which is why callers test Additional_Filters_List for
            // null.
            return Filters.Any() ? Filters : null;
        }

        /// <summary>
        /// Either half of the pair is null rather than empty when no preset has the frequency, for
        /// example asking for 35 when every embedded preset is at 30 and nothing was added gives
        /// (null, null).
        /// </summary>
        public static (List<Filter> Embedded_Filters, List<Filter> Added_Filters) Get_Suitable_Filters(uint Working_Frequency_In_kHz)
        {
            // Working freqency filters
            var Embedded_Filters_var = from Filter in Embedded_Filters_List where Filter.Working_Frequency == Working_Frequency_In_kHz select Filter;
            List<Filter> Embedded_Filters = null;
            if (Embedded_Filters_var.Any())
            {
                Embedded_Filters = new List<Filter>(Embedded_Filters_var.Count());
                foreach (Filter Filter in Embedded_Filters_var)
                {
                    Embedded_Filters.Add(Filter);
                }
            }

            List<Filter> Added_Filters = null;
            if (Additional_Filters_List != null && Additional_Filters_List.Any())
            {
                var Added_Filters_var = from Filter in Additional_Filters_List where Filter.Working_Frequency == Working_Frequency_In_kHz select Filter;
                if (Added_Filters_var.Any())
                {
                    Added_Filters = new List<Filter>(Added_Filters_var.Count());
                    foreach (Filter Filter in Added_Filters_var)
                    {
                        Added_Filters.Add(Filter);
                    }
                }
            }

            return (Embedded_Filters, Added_Filters);
        }

        internal static Filter Recognize_Filter(uint Working_Frequency_In_kHz, int[] Encoder_Coefficients, uint Actual_Number_Of_Coefficients)
        {
            var (Embedded_Filters, Added_Filters) = Get_Suitable_Filters(Working_Frequency_In_kHz);

            // Only the first Actual_Number_Of_Coefficients entries are compared, so a 64-entry
            // buffer with 8 used coefficients matches an 8-coefficient preset.
            int[] Actual_Encoder_Coefficients = Encoder_Coefficients.Take((int)Actual_Number_Of_Coefficients).ToArray();
            // Added presets are searched first, so an added preset wins over an embedded one with
            // identical coefficients.
            if (Added_Filters != null)
            {
                // firstly, search among Added filters
                var result = from p in Added_Filters
                             where p.Get_Coefficients().SequenceEqual(Actual_Encoder_Coefficients)
                             select p;
                if (result.Any()) return result.First();
                else
                {
                    foreach (Filter Filter in Added_Filters)
                    {
                        if (Filter.Get_Coefficients().SequenceEqual(Actual_Encoder_Coefficients)) return Filter;
                    }
                }
            }

            // Embedded_Filters is null when no embedded preset has this working frequency, and
            // there is then nothing more to search.
            if (Embedded_Filters == null) return null; // not found
            var result1 = from p in Embedded_Filters
                          where p.Get_Coefficients().SequenceEqual(Actual_Encoder_Coefficients)
                          select p;
            if (result1.Any()) return result1.First();
            else
            {
                foreach (Filter Filter in Embedded_Filters)
                {
                    if (Filter.Get_Coefficients().SequenceEqual(Actual_Encoder_Coefficients)) return Filter; // found
                }
            }
            return null; // not found
        }

        internal static Filter Get_Filter_By_Id(int Id)
        {
            // Embedded presets take precedence on a shared Id; the int argument is compared with
            // the uint Id, so a negative value never matches.
            Filter result = Embedded_Filters_List.FirstOrDefault(id => id.Id == Id);
            if (result != null) return result;
            result = Additional_Filters_List?.FirstOrDefault(id => id.Id == Id);
            if (result != null) return result;
            return null;
        }

        /// <summary>
        /// Check whether the filter in question is the default one
        /// </summary>
        internal static bool Is_Default_Filter(uint Excitation_Frequency_In_kHz, int[] Coefficients, int Actual_Number_Of_Coefficients)
        {
            // Only 30 and 35 kHz have a default; any other frequency returns false.
            switch (Excitation_Frequency_In_kHz)
            {
                case 30:
                    // The 30 kHz default is the embedded preset with Id 0; if none exists
                    // FirstOrDefault returns null and the call throws.
                    int[] Default_Filter_Coeffs = Embedded_Filters_List.FirstOrDefault(id => id.Id == 0).Get_Coefficients(); // 30 kHz
                    int[] Actual_Coeffs = Coefficients.Take(Actual_Number_Of_Coefficients).ToArray();
                    // The length is checked first, so a matching prefix with a different count
                    // still counts as not default.
                    if (Actual_Number_Of_Coefficients != Default_Filter_Coeffs.Length) return false;
                    if (!Default_Filter_Coeffs.SequenceEqual(Actual_Coeffs)) return false;
                    return true;
                case 35:
                    // At 35 kHz the default means a count of zero and every entry of the whole
                    // array zero, not just a prefix.
                    if (Actual_Number_Of_Coefficients != 0) return false; // 0 coefficients
                    for (int i = 0; i < Coefficients.Length; i++)
                    {
                        if (Coefficients[i] != 0) return false;
                    }
                    return true;
                default:
                    return false;
            }
        }

        // Only for 35 kHz filter
        internal static bool Is_Default_Filter(Filter Filter)
        {
            // Only the label is compared, so any filter whose Bandwith equals DEFAULT_FILTER__str
            // counts as default regardless of its coefficients.
            if (Filter.Bandwith == DEFAULT_FILTER__str) return true;
            return false;
        }
    }
}
