using System;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class ResolutionsTableForm : Form
    {
        // From 14 bits, the lowest that the custom configuration offers, up to 25 bits: fine ECR
        // 64 times the 32768 electrical-angle counts, times 16 with the extra resolution flags.
        private const int Minimal_Resolution_In_Bits = 14;
        private const int Maximal_Resolution_In_Bits = 25;

        public ResolutionsTableForm()
        {
            InitializeComponent();

            for (int bits = Minimal_Resolution_In_Bits; bits <= Maximal_Resolution_In_Bits; bits++)
            {
                uint counts = 1U << bits;
                double degrees = Functions.counts_2_degrees(1U, counts);
                listViewResolutions.Items.Add(new ListViewItem(new string[] {
                    bits.ToString(),
                    counts.ToString("N0"),
                    Functions.double_2_string(degrees, "0.000000000"),
                    Functions.double_2_string(degrees * 3600, "0.0000")
                }));
            }
        }
    }
}
