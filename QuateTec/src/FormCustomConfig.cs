/*
 * Draws a 40-position bit map of the encoder frame inside panelBitMap. bitsUnitList holds ordered
 * segments of protocol header, resolution, shaft-turn, BIT and tail bits, and ColorAllBits paints
 * them into consecutive labels. In Mapping View each segment gets its type colour. In Limits View
 * positions 0 to 31 are green and positions from 32 on are red. Create_Bits_Viewer builds the
 * labels and legends once, and the mapping code calls ResetAllBits and AddNumberOfBits to refill
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace QuateTec
{
    public partial class FormCustomConfig : Form
    {
        /// <summary>
        /// Class represents bit
        /// </summary>
        internal class BitsUnit
        {
            /// <summary>
            /// Number of bit equals to the BitType
            /// </summary>
            public int numberOfBits { get; set; }

            /// <summary>
            /// Type of the bit
            /// </summary>
            public BitType bitType { get; set; }

            /// <summary>
            /// Data
            /// </summary>
            /// <param name="bitType">Type of the bit</param>
            /// <param name="numberOfBits">Size of the type</param>
            public BitsUnit(BitType bitType, int numberOfBits)
            {
                // One segment of the frame: a bit type and how many consecutive positions it
                // occupies.
                this.numberOfBits = numberOfBits;
                this.bitType = bitType;
            }

            /// <summary>
            /// Increase size of the type
            /// </summary>
            /// <param name="value"></param>
            public void AddUnit(int value)
            {
                // Replaces the stored count with value.
                this.numberOfBits = value;
            }

            /// <summary>
            /// Null size of type
            /// </summary>
            public void RemoveUnit()
            {
                this.numberOfBits = 0;
            }

        }

        /// <summary>
        /// Available types
        /// </summary>
        public enum BitType
        {
            /// <summary>
            /// None is skipped by ColorAllBits and takes no positions.
            /// </summary>
            None,
            BiSS_Header,
            BiSS_Tail,
            Resolution,
            ShaftTurn,
            Bit
        };

        /// <summary>
        /// Styles of custom GUI view
        /// </summary>
        public enum ViewType
        {
            /// <summary>
            /// LimitsView is the first member, so an unset viewType field starts in Limits View.
            /// </summary>
            LimitsView,
            MappingView
        };

        /// <summary>
        /// Current view style
        /// </summary>
        ViewType viewType;

        /// <summary>
        /// View styles options
        /// </summary>
        static string limitsViewTitle = "Limits View";
        static string mappingViewTitle = "Mapping View";

        /// <summary>
        /// Limits View colours. A position is green when it lies inside the 32-bit budget and red
        /// when it lies beyond it.
        /// </summary>
        static Color okBitBackgroundColor = Color.FromArgb(0, 255, 0);
        static Color errorBitBackgroundColor = Color.FromArgb(255, 0, 0);
        static Color emptyBitBackgroundColor = SystemColors.GradientActiveCaption;
        static Color BiSSBackgroundColor = Color.FromArgb(0, 153, 255);
        static Color resolutionBackgroundColor = Color.FromArgb(255, 255, 0);
        static Color shaftBackgroundColor = Color.FromArgb(0, 255, 255);
        static Color bitBackgroundColor = Color.FromArgb(255, 114, 255);

        // Indicators size
        static Size bitIndectorSize = new Size(8, 14);
        static Size definitionsIndectorSize = new Size(10, 10);

        /// <summary>
        /// Max size of the bitArray
        /// </summary>
        static int totalNumberOfBits = 40;

        /// <summary>
        /// Indicator of the bit representation in the total red-green-blue graph
        /// </summary>
        Label[] bitColorArray = new Label[totalNumberOfBits];

        /// <summary>
        /// Legend swatch and label pairs. The four type pairs show only in Mapping View, and the
        /// legal and illegal pairs only in Limits View.
        /// </summary>
        Label bitIndectorProtocol = new Label();
        Label bitIndectorProtocolLabel = new Label();

        Label bitIndectorResolution = new Label();
        Label bitIndectorResolutionLabel = new Label();

        Label bitIndectorShaftTurn = new Label();
        Label bitIndectorShaftTurnLabel = new Label();

        Label bitIndectorBIT = new Label();
        Label bitIndectorBITLabel = new Label();

        Label okIndector = new Label();
        Label okIndectorLabel = new Label();

        Label errorIndector = new Label();
        Label errorIndectorLabel = new Label();

        /// <summary>
        /// Bit list
        /// </summary>
        List<BitsUnit> bitsUnitList = new List<BitsUnit>();

        /// <summary>
        /// Color Of The Apply Changes Status Display
        /// </summary>
        readonly Color FAILED_COLOR = Color.FromArgb(238, 0, 0);
        /// <summary>
        /// Paints the status panel after a successful Apply or Restore. FAILED_COLOR also marks
        /// controls whose value exceeds the limit.
        /// </summary>
        readonly Color SUCCEED_COLOR = Color.FromArgb(0, 238, 0);

        /// <summary>
        /// Set colors of all legal bit in the unique bit map
        /// </summary>
        private void ColorAllBits()
        {
            // Walks the segments in list order, advancing a running start. For example, header 4
            // then resolution 19 occupy positions 0 to 3 and 4 to 22.
            int end_Of_Type_Bit = 0;

            for (int type = 0; type < bitsUnitList.Count; ++type)
            {
                switch(bitsUnitList[type].bitType)
                {
                    case BitType.None:
                    break;

                    case BitType.BiSS_Header:
                    case BitType.BiSS_Tail:
                    SetAllBitsColor111(end_Of_Type_Bit, end_Of_Type_Bit + bitsUnitList[type].numberOfBits, BiSSBackgroundColor);
                    end_Of_Type_Bit += bitsUnitList[type].numberOfBits;
                    break;

                    case BitType.Bit:
                    SetAllBitsColor111(end_Of_Type_Bit, end_Of_Type_Bit + bitsUnitList[type].numberOfBits, bitBackgroundColor);
                    end_Of_Type_Bit += bitsUnitList[type].numberOfBits;
                    break;

                    case BitType.Resolution:
                    SetAllBitsColor111(end_Of_Type_Bit, end_Of_Type_Bit + bitsUnitList[type].numberOfBits, resolutionBackgroundColor);
                    end_Of_Type_Bit += bitsUnitList[type].numberOfBits;
                    break;

                    case BitType.ShaftTurn:
                    SetAllBitsColor111(end_Of_Type_Bit, end_Of_Type_Bit + bitsUnitList[type].numberOfBits, shaftBackgroundColor);
                    end_Of_Type_Bit += bitsUnitList[type].numberOfBits;
                    break;

                }
            }
            
            // Clears every position after the last segment, so bits left over from an earlier,
            // longer frame do not stay coloured.
            SetAllBitsColor111(end_Of_Type_Bit, totalNumberOfBits, emptyBitBackgroundColor);
        }


        /// <summary>
        /// ASet colors of legal bits in a certain range of values
        /// </summary>
        /// <param name="start">start index of the bit array</param>
        /// <param name="end">end index of the bit array</param>
        /// <param name="backgroundColor">color</param>
        private void SetAllBitsColor111(int start, int end, Color backgroundColor)
        {
            // Clamps the end to 40, so frames longer than the viewer are cut off instead of
            // indexing past the array.
            end = Math.Min(end, totalNumberOfBits);

            if (viewType == ViewType.MappingView)
            {
                for (int i = start; i < end; ++i)
                {
                    bitColorArray[i].BackColor = backgroundColor;
                }
            }
            else
            {
                for (int i = start; i < end; ++i)
                {
                    if (backgroundColor == emptyBitBackgroundColor)
                    {
                        bitColorArray[i].BackColor = backgroundColor;
                    }
                    else
                    {
                        // In Limits View, for example, BiSS with 19 resolution and 8 turns spans
                        // 39 positions, and positions 32 to 38 turn red.
                        if (i > 31)           // Start of safety bits
                        {
                            bitColorArray[i].BackColor = errorBitBackgroundColor;
                        }
                        else
                        {
                            bitColorArray[i].BackColor = okBitBackgroundColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recalculate bit list according to new bit description
        /// </summary>
        /// <param name="numberBits">Total number of bits</param>
        /// <param name="bitType">Type of bit</param>
        private void AddNumberOfBits(int numberBits, BitType bitType)
        {
            // Updates the count of an existing segment of this type, or appends a new one, then
            // repaints the whole map.
            bool isNew = false;

            for (int i = 0; i < bitsUnitList.Count; ++i)
            {
                if (bitsUnitList[i].bitType == bitType)
                {
                    bitsUnitList[i].numberOfBits = numberBits;

                    // Removes segments whose count is now zero after the update.
                    FixedBitUnitList();

                    isNew = true;
                    break;
                }
            }

            // The flag is true when an existing segment was found. Only otherwise is a new segment
            // appended at the end.
            if (!isNew)
            {
                BitsUnit unit = new BitsUnit(bitType, numberBits);
                bitsUnitList.Add(unit);
            }

            ColorAllBits();
        }

        /// <summary>
        /// Delete all items with null length
        /// </summary>
        private void FixedBitUnitList()
        {
            // Removes zero-length segments so they do not appear in the list.
            for (int i = 0; i < bitsUnitList.Count; ++i)
            {
                if (bitsUnitList[i].numberOfBits == 0)
                {
                    bitsUnitList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Take into account protection bits
        /// </summary>
        /// <returns></returns>
        private bool IsTotalOfBitsLegal()
        {
            // Sums every segment and reports whether the total fits in 32 bits.
            bool isLegal = false;
            int sum = 0;

            for (int i = 0; i < bitsUnitList.Count; ++i)
            {
                sum += bitsUnitList[i].numberOfBits;
            }

            if (sum <= 32)
            {
                isLegal = true;
            }

            return isLegal;
        }

        /// <summary>
        /// Sett all bits to the setted color
        /// </summary>
        private void ResetAllBits()
        {
            // Repaints all 40 positions as empty and drops every segment, so the next
            // AddNumberOfBits calls start a new frame.
            for (int i = 0; i < totalNumberOfBits; ++i)
            {
                ResetBit(i);
            }

            bitsUnitList.Clear();
        }

        /// <summary>
        /// Set color of a certain bit
        /// </summary>
        /// <param name="index">Index of the bit in the array</param>
        private void ResetBit(int index)
        {
            bitColorArray[index].BackColor = emptyBitBackgroundColor;
        }

        /// <summary>
        /// Switches the view type, repaints with the matching colour scheme, swaps which legend
        /// pairs are visible and retitles the panel.
        /// </summary>
        private void checkBoxMappingView_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                viewType = ViewType.MappingView;

                ColorAllBits();

                okIndector.Visible = false;
                okIndectorLabel.Visible = false;

                errorIndector.Visible = false;
                errorIndectorLabel.Visible = false;

                bitIndectorProtocol.Visible = true;
                bitIndectorProtocolLabel.Visible = true;

                bitIndectorResolution.Visible = true;
                bitIndectorResolutionLabel.Visible = true;

                bitIndectorBIT.Visible = true;
                bitIndectorBITLabel.Visible = true;

                bitIndectorShaftTurn.Visible = true;
                bitIndectorShaftTurnLabel.Visible = true;

                labelBitMap.Text = mappingViewTitle;
            }
            else
            {
                viewType = ViewType.LimitsView;

                ColorAllBits();

                bitIndectorProtocol.Visible = false;
                bitIndectorProtocolLabel.Visible = false;

                bitIndectorResolution.Visible = false;
                bitIndectorResolutionLabel.Visible = false;

                bitIndectorBIT.Visible = false;
                bitIndectorBITLabel.Visible = false;

                bitIndectorShaftTurn.Visible = false;
                bitIndectorShaftTurnLabel.Visible = false;

                okIndector.Visible = true;
                okIndectorLabel.Visible = true;

                errorIndector.Visible = true;
                errorIndectorLabel.Visible = true;

                labelBitMap.Text = limitsViewTitle;
            }
        }

        /// <summary>
        /// Create visual representation of the limit bit
        /// </summary>
        private void Create_Bits_Viewer()
        {
            // Builds the 40 position labels and the six legend pairs once. The constructor calls
            // it before any handler can repaint.
            labelBitMap.Text = limitsViewTitle;

            int shift = 0;
            for (int i = 0; i < totalNumberOfBits; ++i)
            {
                // Bit represent
                bitColorArray[i] = new Label();

                //Init Label
                bitColorArray[i].BackColor = SystemColors.GradientActiveCaption;
                bitColorArray[i].BorderStyle = BorderStyle.FixedSingle;
                // Labels are 9 pixels apart, with an extra 6 after every fourth one. For example,
                // bit 3 sits at x = 47 and bit 4 at x = 62.
                bitColorArray[i].Location = new Point(20 + shift + i*9, 9);
                bitColorArray[i].Margin = new Padding(0);
                bitColorArray[i].Name = String.Format("labelBit" + Convert.ToString(i));
                bitColorArray[i].Size = bitIndectorSize;
                bitColorArray[i].Text = "";
                panelBitMap.Controls.Add(bitColorArray[i]);

                if (((i + 1) % 4) == 0)
                {
                    shift += 6;
                }

                // Numbers every fourth position (0, 4, 8 and so on), placed 2 pixels left of that
                // bit's label.
                if ((i % 4) == 0)
                {
                    Label byte_Numeration = new Label();
                    byte_Numeration.Name = "l" + i.ToString();

                    byte_Numeration.Font = new Font("Segoe UI", 6f, System.Drawing.FontStyle.Regular);

                    byte_Numeration.Location = new Point(18 + shift + i * 9, 25);
                    byte_Numeration.Size = new Size(16 , 12);
                    byte_Numeration.Text = i.ToString();
                    byte_Numeration.ForeColor = SystemColors.ControlText;

                    panelBitMap.Controls.Add(byte_Numeration);
                }
            }

            // Starts with all positions empty and no segments before any mapping is drawn.
            ResetAllBits();

            // BiSS Indector
            {
                bitIndectorProtocol.BackColor = BiSSBackgroundColor;
                bitIndectorProtocol.BorderStyle = BorderStyle.FixedSingle;
                bitIndectorProtocol.Location = new Point(110, 46);
                bitIndectorProtocol.Size = definitionsIndectorSize;
                bitIndectorProtocol.Text = "";
                bitIndectorProtocol.Visible = false;
                panelBitMap.Controls.Add(bitIndectorProtocol);

                bitIndectorProtocolLabel.Text = "BiSS";
                bitIndectorProtocolLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                bitIndectorProtocolLabel.Location = new Point(120, 42);
                bitIndectorProtocolLabel.Size = new Size(55, 14);
                bitIndectorProtocolLabel.Visible = false;
                panelBitMap.Controls.Add(bitIndectorProtocolLabel);
            }

            // Resolution Indector
            {
                bitIndectorResolution.BackColor = resolutionBackgroundColor;
                bitIndectorResolution.BorderStyle = BorderStyle.FixedSingle;
                bitIndectorResolution.Location = new Point(200, 46);
                bitIndectorResolution.Size = definitionsIndectorSize;
                bitIndectorResolution.Text = "";
                bitIndectorResolution.Visible = false;
                panelBitMap.Controls.Add(bitIndectorResolution);

                bitIndectorResolutionLabel.Text = "Resolution";
                bitIndectorResolutionLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                bitIndectorResolutionLabel.Location = new Point(210, 42);
                bitIndectorResolutionLabel.Size = new Size(70, 14);
                bitIndectorResolutionLabel.Visible = false;
                panelBitMap.Controls.Add(bitIndectorResolutionLabel);
            }

            // BIT Indector
            {
                bitIndectorBIT.BackColor = bitBackgroundColor;
                bitIndectorBIT.BorderStyle = BorderStyle.FixedSingle;
                bitIndectorBIT.Location = new Point(300, 46);
                bitIndectorBIT.Size = definitionsIndectorSize;
                bitIndectorBIT.Text = "";
                bitIndectorBIT.Visible = false;
                panelBitMap.Controls.Add(bitIndectorBIT);

                bitIndectorBITLabel.Text = "BIT";
                bitIndectorBITLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                bitIndectorBITLabel.Location = new Point(310, 42);
                bitIndectorBITLabel.Size = new Size(25, 14);
                bitIndectorBITLabel.Visible = false;
                panelBitMap.Controls.Add(bitIndectorBITLabel);
            }

            // ShaftTurn Indector
            {
                bitIndectorShaftTurn.BackColor = shaftBackgroundColor;
                bitIndectorShaftTurn.BorderStyle = BorderStyle.FixedSingle;
                bitIndectorShaftTurn.Location = new Point(360, 46);
                bitIndectorShaftTurn.Size = definitionsIndectorSize;
                bitIndectorShaftTurn.Text = "";
                bitIndectorShaftTurn.Visible = false;
                panelBitMap.Controls.Add(bitIndectorShaftTurn);

                bitIndectorShaftTurnLabel.Text = "Shaft-Turn";
                bitIndectorShaftTurnLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                bitIndectorShaftTurnLabel.Location = new Point(370, 42);
                bitIndectorShaftTurnLabel.Size = new Size(68, 14);
                bitIndectorShaftTurnLabel.Visible = false;
                panelBitMap.Controls.Add(bitIndectorShaftTurnLabel);
            }

            // Ok Indector
            {
                // The legal and illegal legends start visible, matching the Limits View the form
                // opens in.
                okIndector.BackColor = okBitBackgroundColor;
                okIndector.BorderStyle = BorderStyle.FixedSingle;
                okIndector.Location = new Point(140, 46);
                okIndector.Size = definitionsIndectorSize;
                okIndector.Text = "";
                okIndector.Visible = true;
                panelBitMap.Controls.Add(okIndector);

                okIndectorLabel.Text = "Legal Bit";
                okIndectorLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                okIndectorLabel.Location = new Point(150, 42);
                okIndectorLabel.Size = new Size(55, 16);
                okIndectorLabel.Visible = true;
                panelBitMap.Controls.Add(okIndectorLabel);
            }

            // Error Indector
            {
                errorIndector.BackColor = errorBitBackgroundColor;
                errorIndector.BorderStyle = BorderStyle.FixedSingle;
                errorIndector.Location = new Point(230, 46);
                errorIndector.Size = definitionsIndectorSize;
                errorIndector.Text = "";
                errorIndector.Visible = true;
                panelBitMap.Controls.Add(errorIndector);

                errorIndectorLabel.Text = "Illegal Bit";
                errorIndectorLabel.Font = new Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                errorIndectorLabel.Location = new Point(240, 42);
                errorIndectorLabel.Size = new Size(64, 16);
                errorIndectorLabel.Visible = true;
                panelBitMap.Controls.Add(errorIndectorLabel);
            }
        }
    }
}
