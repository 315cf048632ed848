/*
 * Talks to an encoder device over a byte-framed link and holds the static math used to calibrate
 * its multi-channel angle readings. Most request methods follow the same steps. They clear the
 * shared TransmitBuffer and ReceiveBuffer and flush the link, then write a frame of header 0xB0,
 * command, optional feature ID and XOR checksum and call SendWithResponse. The reply is decoded
 * into fields such as identifier, bitMap or the error flags only if its length and trailing XOR
 * match. The static side turns electrical angles into cycle indexes (IndexCalc, NMO), fits sine
 * and cosine offsets, and searches for channel shifts with CalculateLANLEBEXUsingNM. Since
 * exchanges reuse the same two buffers, one must finish before the next starts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Configuration;

namespace QuateTec
{
    public partial class SSiNCP
    {
        /// <summary>
        /// Asks the device for its identifier feature and stores it in identifier. Returns true
        /// only when the reply passes ParseResponse, is exactly 7 bytes long and its last byte
        /// equals the XOR of the first six. Any exception, wrong length or bad checksum gives false
        /// and leaves identifier as it was.
        /// </summary>
        private bool GetIdentifier()
        {

            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            // Pending input and output on the link are discarded before sending, so bytes left
            // over from an earlier exchange are not read as part of this reply.
            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B; // Get Features Report
            TransmitBuffer[2] = 0x0D; // Get Identifier
            // The checksum is the XOR of every byte before it; for this frame 0xB0 ^ 0x0B ^ 0x0D =
            // 0xB6.
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            try
            {
                // Sends the 4-byte frame and asks for a 7-byte reply. The returned count is the
                // number of bytes actually read, and it is checked below rather than assumed.
                int Bytes_Read = SendWithResponse(4, 7, 100, 80);

                if (false == ParseResponse(Bytes_Read))
                {
                    return false;
                }

                // Reply layout relied on here: bytes 2 to 5 carry a 32-bit value and byte 6 is the
                // XOR of bytes 0 to 5. A reply of any other length is rejected even if
                // ParseResponse accepted it.
                if ((Bytes_Read == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
                {

                    // The code treats bytes 2 to 5 as most significant first. BitConverter reads
                    // in host order, so on a little-endian host the in-place reverse makes byte 2
                    // the most significant; 00 00 01 02 becomes 258. The reverse changes
                    // ReceiveBuffer itself.
                    Array.Reverse(ReceiveBuffer, 2, 4);
                    // Passing the value through its decimal string and back yields the same
                    // unsigned number as the direct conversion.
                    identifier = Convert.ToUInt32((BitConverter.ToUInt32(ReceiveBuffer, 2)).ToString());


                    return true;
                }

                return false;

            }
            catch (Exception)
            {
                // Any exception from the exchange, including a lost connection, is swallowed here
                // and reported only as false.
                return false;
            }
        }
        /// <summary>
        /// Same exchange as GetIdentifier but with feature ID 0x50. On success the decoded 32-bit
        /// value goes into catalog_Num_Postfix__1; on any failure that field keeps its previous
        /// value.
        /// </summary>
        private bool Get__Catalog_Num_Postfix_1()
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B; // Get Features Report
            TransmitBuffer[2] = 0x50; // Get Catalog_Num_Postfix_1
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            try
            {

                int Bytes_Read = SendWithResponse(4, 7, 100, 80);

                if (false == ParseResponse(Bytes_Read))
                {
                    return false;
                }

                if ((Bytes_Read == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
                {
                    Array.Reverse(ReceiveBuffer, 2, 4);
                    // Stored as the raw unsigned value, without the string round trip used for the
                    // identifier.
                    catalog_Num_Postfix__1 = (BitConverter.ToUInt32(ReceiveBuffer, 2));

                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Identical to the postfix-1 request except for feature ID 0x51 and the target field
        /// catalog_Num_Postfix__2. Each of the two reads is self-contained, so neither depends on
        /// the other having run.
        /// </summary>
        private bool Get__Catalog_Num_Postfix_2()
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B; // Get Features Report
            TransmitBuffer[2] = 0x51; // Get Catalog_Num_Postfix_2
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            try
            {

                int Bytes_Read = SendWithResponse(4, 7, 100, 80);

                if (false == ParseResponse(Bytes_Read))
                {
                    return false;
                }

                if ((Bytes_Read == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
                {
                    Array.Reverse(ReceiveBuffer, 2, 4);
                    catalog_Num_Postfix__2 = (BitConverter.ToUInt32(ReceiveBuffer, 2));

                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Packs three error bytes into a 24-bit value with Rx_E2 highest, so E2 0x01, E1 0x00 and
        /// E0 0x04 give 0x010004. errorFlags is replaced on every call, even by zero. The two
        /// cumulative fields only gain bits: a zero report leaves them untouched, and nothing here
        /// clears them.
        /// </summary>
        private void Parse_ErrorResponse(byte Rx_E2, byte Rx_E1, byte Rx_E0)
        {
            errorFlags = (uint)(Rx_E0 | (Rx_E1 << 8) | (Rx_E2 << 16));

            if (0 != errorFlags)
            {
                errorFlags__Occured_FromBegin |= errorFlags;
                errorFlags__Occured_LastTime |= errorFlags;
            }
        }

        /// <summary>
        /// Sends the read-error command and, on a valid 6-byte reply, passes bytes 2, 3 and 4 to
        /// Parse_ErrorResponse as E2, E1 and E0. Unlike the feature reads it does not call
        /// ParseResponse. A USB disconnection goes to the caller. Any other send failure, short
        /// reply or bad checksum returns false and leaves the error fields as they were.
        /// </summary>
        public bool ReadErrorAndUpdateTheErrorFlagsProperty()
        {
            Clear_ReceiveBuffer();
            Clear_TransmitBuffer();

            encoderBridge.DiscardOutBuffer();
            encoderBridge.DiscardInBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0E; // Read Error
            // A frame with no feature byte, so the checksum covers two bytes: 0xB0 ^ 0x0E = 0xBE.
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

            var number_of_bytes_read = 0;

            try
            {
                number_of_bytes_read = SendWithResponse(3, 6, 40, 50);
            }
            catch(NetCom.USBDisconnectedException e)
            {
                // The disconnection exception is the only one let out of this method, so a caller
                // can tell a lost device from a failed read.
                throw e;
            }
            catch (Exception)
            {
                return false;
            }

            // Byte 5 must equal the XOR of bytes 0 to 4; only then are the error fields touched.
            if ((number_of_bytes_read == 6) && (ReceiveBuffer[5] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4])))
            {
                Parse_ErrorResponse(ReceiveBuffer[2], ReceiveBuffer[3], ReceiveBuffer[4]);
                return true;
            }

            return false;
        }





        /// <summary>
        /// Sends the reset-error command. With OnlySendRequest the frame is only written and
        /// SendWithoutResponse's result is returned as is; that path has no try block, so its
        /// exceptions reach the caller. Otherwise a 3-byte reply whose byte 2 equals the XOR of
        /// bytes 0 and 1 is required, and any exception gives false. The error fields kept by
        /// Parse_ErrorResponse are not changed here.
        /// </summary>
        public bool ResetError(bool OnlySendRequest = false)
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0F; // Reset Error
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);


            int num_of_bytes_to_write = 3;
            // The same 500 goes to both send calls, so the write limit does not depend on whether
            // a reply is awaited.
            int Writing_TimeOut = 500;

            if (OnlySendRequest)
            {

                return SendWithoutResponse(num_of_bytes_to_write, Writing_TimeOut);

            }
            else
            {
                try
                {

                    // The count must be exactly 3 before the checksum is looked at, because &&
                    // stops at the first false test; a partial reply is rejected without judging
                    // its bytes.
                    return ((3 == SendWithResponse(num_of_bytes_to_write, 3, Writing_TimeOut, 1000)) && (ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1])) ? true : false);

                }
                catch (System.TimeoutException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

        }
        /// <summary>
        /// For one fine and one coarse reading given in counts, finds which electrical cycle of
        /// each channel the shaft is in. Readings become electrical degrees by dividing by the
        /// resolution and multiplying by 360. Every coarse cycle is tried, and for each one the
        /// fine cycle that best fits the implied mechanical angle is picked. The pair whose
        /// mechanical angles disagree least wins. If CoarseECR is 0 or less the loop never runs and
        /// both outputs keep their start values.
        /// </summary>
        public static void IndexCalc(
            double FineResolution,
            double CoarseResolution,
            double FineECR,
            double CoarseECR,
            double RealFineElectric,
            double RealCoarseElectric,
            out uint FineIndex,
            out uint CoarseIndex
            )
        {
            // Start values are twice each cycle count, outside the valid range 0 to ECR-1, and
            // they survive only if no candidate is accepted. The cast comes before the multiply,
            // so FineECR 32.7 gives 64.
            FineIndex = (uint)FineECR * 2;
            CoarseIndex = (uint)CoarseECR * 2;

            // Counts to electrical degrees: 1024 counts at a resolution of 4096 become 90. Only
            // the parameter copies are overwritten, so the caller's values stay as they were.
            RealFineElectric = ((RealFineElectric / FineResolution) * 360.0);
            RealCoarseElectric = ((RealCoarseElectric / CoarseResolution) * 360.0);

            var minDiffError = 360.0; // Different initialization to make sure some Index will be found

            double coarseSampleShiftered;
            double fineSampleCorrespondingToMsampleWithIndex;
            double currentDiffError;
            double currentDiffErrorAbsolute;
            // coarseIndex runs over whole numbers below CoarseECR, so a fractional CoarseECR such
            // as 4.5 tries indexes 0 to 4.
            for (var coarseIndex = 0; coarseIndex < CoarseECR; coarseIndex++)
            {
                // Mechanical angle for this coarse candidate, since one coarse electrical turn
                // spans 360/CoarseECR mechanical degrees. With CoarseECR 2 and a coarse reading of
                // 100 the candidates are 50 and 230.
                coarseSampleShiftered = ((RealCoarseElectric / CoarseECR) + (coarseIndex * (360.0 / CoarseECR)));
                // The same angle in fine electrical turns. Its whole part is the fine cycle the
                // coarse channel predicts, and its fraction times 360 is the fine reading it
                // predicts. For 50 degrees and FineECR 5 this is 0.694, so cycle 0 and a predicted
                // fine reading of 250.
                double fineElectricalAngleFromCoarseShiftered = (coarseSampleShiftered * FineECR) / 360.0;

                int fineMainIndex = (int)fineElectricalAngleFromCoarseShiftered;
                double diffFineVsCoarse = ((fineElectricalAngleFromCoarseShiftered - fineMainIndex) * 360) - RealFineElectric;
                // When the prediction and the actual fine reading are more than half a turn apart,
                // the actual reading belongs to the neighbouring cycle. With FineECR 5, a coarse
                // angle of 230 and a fine reading of 340, there are 3.194 turns and the prediction
                // is 70. The difference is -270, so the index drops from 3 to 2.
                if (diffFineVsCoarse < -180.0)
                {
                    fineMainIndex--;
                    // Stepping below cycle 0 wraps to the last fine cycle.
                    if (fineMainIndex < 0)
                    {
                        fineMainIndex = (int)FineECR - 1;
                    }
                }
                else if (diffFineVsCoarse > 180.0)
                {
                    fineMainIndex++;
                    // Stepping past the last fine cycle wraps to 0, so fineMainIndex stays within
                    // 0 to FineECR-1.
                    if (fineMainIndex > FineECR - 1.0)
                    {
                        fineMainIndex = 0;
                    }
                }

                // Mechanical angle from the fine side: whole cycles plus the actual fine reading
                // scaled into one cycle. In the example, cycle 2 gives 2 * 72 + 68 = 212.
                fineSampleCorrespondingToMsampleWithIndex = (fineMainIndex * (360.0 / FineECR)) + (RealFineElectric / FineECR);
                // Disagreement between the coarse and fine mechanical angles. Beyond half a turn
                // either way, the coarse angle moves by 360 so that angles near 0 and near 360
                // compare as close. In the example, 230 against 212 gives 18.
                currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                if (currentDiffError > 180)
                {
                    coarseSampleShiftered -= 360;
                    currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                }
                else if (currentDiffError < -180.0)
                {
                    coarseSampleShiftered += 360;
                    currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                }

                currentDiffErrorAbsolute = Math.Abs(currentDiffError);
                // The test is strict, so on equal disagreement the earlier coarse index is kept.
                if (currentDiffErrorAbsolute < minDiffError)
                {
                    minDiffError = currentDiffErrorAbsolute;
                    FineIndex = (uint)fineMainIndex;
                    CoarseIndex = (uint)coarseIndex;
                }

            }
        }
        /// <summary>
        /// Same search as the other overload, but RealFineElectric and RealCoarseElectric arrive
        /// already in electrical degrees. With CoarseECR 1, as NMO uses it, only candidate 0 is
        /// tried. The coarse input then acts as a single mechanical reference, and the method just
        /// picks the fine cycle nearest to it.
        /// </summary>
        public static void IndexCalc(
            double FineECR,
            double CoarseECR,
            double RealFineElectric,
            double RealCoarseElectric,
            out uint FineIndex,
            out uint CoarseIndex
            )
        {
            FineIndex = (uint)FineECR * 2;
            CoarseIndex = (uint)CoarseECR * 2;

            var minDiffError = 360.0; // Different initialization to make sure some Index will be found

            double coarseSampleShiftered;
            double fineSampleCorrespondingToMsampleWithIndex;
            double currentDiffError;
            double currentDiffErrorAbsolute;
            for (var coarseIndex = 0; coarseIndex < CoarseECR; coarseIndex++)
            {
                // From here the steps match the other overload one for one; the worked numbers
                // there apply unchanged.
                coarseSampleShiftered = ((RealCoarseElectric / CoarseECR) + (coarseIndex * (360.0 / CoarseECR)));
                double fineElectricalAngleFromCoarseShiftered = (coarseSampleShiftered * FineECR) / 360.0;

                int fineMainIndex = (int)fineElectricalAngleFromCoarseShiftered;
                double diffFineVsCoarse = ((fineElectricalAngleFromCoarseShiftered - fineMainIndex) * 360) - RealFineElectric;
                if (diffFineVsCoarse < -180.0)
                {
                    fineMainIndex--;
                    if (fineMainIndex < 0)
                    {
                        fineMainIndex = (int)FineECR - 1;
                    }
                }
                else if (diffFineVsCoarse > 180.0)
                {
                    fineMainIndex++;
                    if (fineMainIndex > FineECR - 1.0)
                    {
                        fineMainIndex = 0;
                    }
                }

                fineSampleCorrespondingToMsampleWithIndex = (fineMainIndex * (360.0 / FineECR)) + (RealFineElectric / FineECR);
                currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                if (currentDiffError > 180)
                {
                    coarseSampleShiftered -= 360;
                    currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                }
                else if (currentDiffError < -180.0)
                {
                    coarseSampleShiftered += 360;
                    currentDiffError = coarseSampleShiftered - fineSampleCorrespondingToMsampleWithIndex;
                }

                currentDiffErrorAbsolute = Math.Abs(currentDiffError);
                if (currentDiffErrorAbsolute < minDiffError)
                {
                    minDiffError = currentDiffErrorAbsolute;
                    FineIndex = (uint)fineMainIndex;
                    CoarseIndex = (uint)coarseIndex;
                }

            }
        }
        /// <summary>
        /// Resolves fine, medium and coarse cycle indexes for one three-channel sample. Only Type
        /// "Blue" is handled; any other value shows a modal message box and leaves all three
        /// outputs at 999. Medium and coarse are matched with IndexCalc first. The medium
        /// mechanical angle built from that result then serves as the only reference for picking
        /// the fine cycle, so a wrong medium index carries into the fine index.
        /// </summary>
        private static void NMO(
            string Type,
            bool IsEAInCounts,
            double FineECR,
            double MediumECR,
            double CoarseECR,
            double FineEAValue,
            double MediumEAValue,
            double CoarseEAValue,
            double FineResolution,
            double MediumResolution,
            double CoarseResolution,
            out uint FineIndex,
            out uint MediumIndex,
            out uint CoarseIndex)
        {
        FineIndex = 999; MediumIndex = 999; CoarseIndex = 999;

            // String != is an ordinal, case-sensitive comparison, so "blue" is rejected.
            if (Type != "Blue")
            {
                System.Windows.Forms.MessageBox.Show("Wrong NMO type!!!", "Error!!!");
                return;
            }

            var FineEAValueInElec = 0.0;
            var MediumEAValueInElec = 0.0;
            var CoarseEAValueInElec = 0.0;
            // Readings in counts become electrical degrees; otherwise they are taken as already in
            // degrees and the resolutions play no part.
            if (IsEAInCounts)
            {
                FineEAValueInElec = FineEAValue / FineResolution * 360.0;
                MediumEAValueInElec = MediumEAValue / MediumResolution * 360.0;
                CoarseEAValueInElec = CoarseEAValue / CoarseResolution * 360.0;
            }
            else
            {
                FineEAValueInElec = FineEAValue;
                MediumEAValueInElec = MediumEAValue;
                CoarseEAValueInElec = CoarseEAValue;

            }

            // Medium takes the fine role and coarse the coarse role in this first match.
            IndexCalc(
                MediumECR,
                CoarseECR,
                MediumEAValueInElec,
                CoarseEAValueInElec,
                out MediumIndex,
                out CoarseIndex);

            // ignore_me receives the second match's coarse index, which can only be candidate 0 or
            // the start value.
            uint ignore_me;

            // Medium mechanical angle is (cycle + fraction of a cycle) times 360/MediumECR.
            // MediumIndex 3 and a medium reading of 180 with MediumECR 32 give 3.5 * 11.25 =
            // 39.375.
            var MediumEAValueWithReferenceToFineInELEC = (MediumIndex + MediumEAValueInElec / 360) * 360 / MediumECR;

            // The fine channel is matched against that angle with a cycle count of 1. In the
            // example the fine index is whichever fine cycle's mechanical angle lies nearest to
            // 39.375.
            IndexCalc(
                FineECR,
                1,
                FineEAValueInElec,
                MediumEAValueWithReferenceToFineInELEC,
                out FineIndex,
                out ignore_me);

        }

        /// <summary>
        /// Fits a sine offset, a cosine offset and a radius so that the shifted (sine, cosine)
        /// points lie close to a circle around the origin, scored by the sum of absolute radius
        /// errors. Each pass tries six one-step moves and takes the best if it beats the current
        /// score; otherwise it halves the step. It stops once the step drops below FinalStep. The
        /// callers' arrays are copied and not modified. Every finishing path returns true, and
        /// problems surface as exceptions.
        /// </summary>
        public static bool CalculateOffsets(
         double[] SineSample,
         double[] CosineSample,
         double FinalStep,
         out double SineOffset,
         out double CosineOffset,
         out double FinalRadius)
        {
            int whileCounter = 0;

            // When an app setting Calibration_FinalStep is present and not blank, it replaces the
            // FinalStep argument. It is parsed with the invariant culture, so "0.001" reads the
            // same on any locale, and text that is not a number throws FormatException.
            string configurationValue = ConfigurationManager.AppSettings["Calibration_FinalStep"];

            if (!string.IsNullOrWhiteSpace(configurationValue))
                FinalStep = Convert.ToDouble(configurationValue, CultureInfo.InvariantCulture);

            var SineSampleShiftedByOffset = new double[SineSample.Length];
            // The offsets found are applied to these working copies. The cosine array must be at
            // least as long as the sine array, because the loops run over the sine length.
            Array.Copy(SineSample, SineSampleShiftedByOffset, SineSample.Length);

            var CosineSampleShiftedByOffset = new double[CosineSample.Length];
            Array.Copy(CosineSample, CosineSampleShiftedByOffset, CosineSample.Length);

            var currentRadius = 0.0;

            SineOffset = 0;
            CosineOffset = 0;


            // The first sample's radius is both the starting circle radius and the first step
            // size. An empty sine array throws here. A first sample at the origin makes both 0;
            // with a positive FinalStep the loop is then skipped, giving offsets 0 and radius 0.
            var initialRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[0], 2) + Math.Pow(CosineSampleShiftedByOffset[0], 2));
            var stepSize = initialRadius;

            // F scores the current state. The M sums move the sine samples up or down by the step,
            // and the N sums move the cosine samples. The two InitialRadius sums leave the samples
            // alone and test the radius plus the step (Msample) and the radius minus the step
            // (Nsample).
            var sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius = 0.0;

            var sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep = 0.0;
            var sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep = 0.0;
            var sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep = 0.0;
            var sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep = 0.0;
            var sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep = 0.0;
            var sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep = 0.0;

            // If FinalStep is 0 or less, halving never takes the step below it, and the loop ends
            // only through the watchdog exception.
            while (stepSize >= FinalStep)
            {
                sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius = 0.0;

                sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep = 0.0;
                sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep = 0.0;
                sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep = 0.0;
                sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep = 0.0;
                sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep = 0.0;
                sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep = 0.0;

                for (var sample_counter = 0; sample_counter < SineSampleShiftedByOffset.Length; sample_counter++)
                {
                    // The current score and all six trial scores are built from the same working
                    // arrays, which change only after a move has been chosen.
                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter], 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter], 2));
                    sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius += Math.Abs(currentRadius - initialRadius);


                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter] + stepSize, 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter], 2));
                    sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep += Math.Abs(currentRadius - initialRadius);

                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter] - stepSize, 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter], 2));
                    sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep += Math.Abs(currentRadius - initialRadius);



                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter], 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter] + stepSize, 2));
                    sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep += Math.Abs(currentRadius - initialRadius);

                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter], 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter] - stepSize, 2));
                    sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep += Math.Abs(currentRadius - initialRadius);


                    // The two radius trials reuse the unshifted sample radius and compare it with
                    // the circle radius raised or lowered by the step.
                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter], 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter], 2));
                    sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep += Math.Abs(currentRadius - (initialRadius + stepSize));


                    currentRadius = Math.Sqrt(Math.Pow(SineSampleShiftedByOffset[sample_counter], 2) + Math.Pow(CosineSampleShiftedByOffset[sample_counter], 2));
                    sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep += Math.Abs(currentRadius - (initialRadius - stepSize));







                }

                // Each branch tests its move against F and against the moves listed after it. An
                // earlier, smaller move would already have been taken, so the cascade picks the
                // move with the smallest sum, provided it is strictly below F. On an exact tie
                // between moves the later-listed one wins.
                if (
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                     &&
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep)
                     &&
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep)
                     &&
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep)
                     &&
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep)
                     &&
                     (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep)
                    )
                {
                    // SineOffset is the total added to the raw sine samples, so a corrected sine
                    // equals raw plus SineOffset. Points on a unit circle whose centre sits at
                    // sine 0.5 lead it towards -0.5.
                    SineOffset = SineOffset + stepSize;

                    for (var sample_counter = 0; sample_counter < SineSampleShiftedByOffset.Length; sample_counter++)
                    {
                        SineSampleShiftedByOffset[sample_counter] += stepSize;
                    }
                }
                else if (
                          (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                          &&
                          (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep)
                          &&
                          (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep)
                          &&
                          (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep)
                          &&
                          (sum_Of_AbsoluteDiffs_of_Msample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep)
                         )
                {

                    SineOffset = SineOffset - stepSize;

                    for (var sample_counter = 0; sample_counter < SineSampleShiftedByOffset.Length; sample_counter++)
                    {
                        SineSampleShiftedByOffset[sample_counter] -= stepSize;
                    }
                }
                else if (
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                         &&
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep)
                         &&
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep)
                         &&
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep)
                        )
                {
                    CosineOffset = CosineOffset + stepSize;

                    for (var sample_counter = 0; sample_counter < CosineSampleShiftedByOffset.Length; sample_counter++)
                    {
                        CosineSampleShiftedByOffset[sample_counter] += stepSize;
                    }
                }
                else if (
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                         &&
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep)
                         &&
                         (sum_Of_AbsoluteDiffs_of_Nsample_from_InitialRadius_MinusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep)
                        )
                {
                    CosineOffset = CosineOffset - stepSize;


                    for (var sample_counter = 0; sample_counter < CosineSampleShiftedByOffset.Length; sample_counter++)
                    {
                        CosineSampleShiftedByOffset[sample_counter] -= stepSize;
                    }
                }
                else if (
                          (sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                          &&
                          (sum_Of_AbsoluteDiffs_of_InitialRadiusMsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep)
                         )
                {
                    // Only the fitted radius moves here; the sample arrays stay as they are.
                    initialRadius += stepSize;
                }

                else if (
                          (sum_Of_AbsoluteDiffs_of_InitialRadiusNsample_from_InitialRadius_PlusStep < sum_Of_AbsoluteDiffs_of_Fsample_from_InitialRadius)
                        )
                {
                    initialRadius -= stepSize;
                }

                else
                {
                    // Halving happens only when no move improves the score. For samples (1,0),
                    // (0,1), (-1,0), (0,-1) the score is already 0, so the step halves from 1
                    // until it drops below FinalStep. This leaves both offsets at 0 and the radius
                    // at 1.
                    stepSize /= 2;
                }

                // Every pass counts, moves and halvings alike. More than 100000 passes throws,
                // with FinalStep and the count in the message.
                whileCounter++;
                if (whileCounter > 100000)
                {
                    throw new Exception(string.Format("SSiNCP.CalculateOffsets() watchdog: FinalStep {0:N3}, Iteration counter {1}", FinalStep, whileCounter));
                }

            }

            FinalRadius = initialRadius;
            return true;

        }

        /// <summary>
        /// Finds a shift of the coarse readings that makes the coarse and fine channels agree on
        /// mechanical angle across all samples, and returns it as LANLEBEX. Each sample is resolved
        /// with IndexCalc and its coarse-minus-fine error is kept. While the errors' spread exceeds
        /// the limit, coarse is shifted one electrical degree further and the pass repeats, up to a
        /// full turn. Coarse needs at least as many samples as fine. Empty arrays throw
        /// InvalidOperationException from Max().
        /// </summary>
        public static void CalculateLANLEBEXUsingNM(
            bool IsEAInCounts,
            double[] FineEAValue,
            double[] CoarseEAValue,
            out double[] FineMAOut,
            out double[] CoarseMAOut,
            out double[] CoarseToFineErrorArrayBeforeFix,
            out double[] CoarseToFineErrorArrayAfterFix,
            out bool WasOverFlowDetected,
            out double LANLEBEX,
            out uint[] FineIndexOut,
            out uint[] CoarseIndexOut,
            double FineECR,
            double CoarseECR,
            double FineResolution,
            double CoarseResolution,
            out double NumberOfIterations
            )
        {
            // The spread limit is 0.8 * 360 / (FineECR * CoarseECR): FineECR 32 with CoarseECR 4
            // gives 2.25 degrees.
            var MSBOverflowDetected = 0.8;

            var FineEAValueInElec = new double[FineEAValue.Length];
            var CoarseEAValueInElec = new double[CoarseEAValue.Length];

            if (IsEAInCounts)
            {
                // The loop runs over the fine length and reads coarse at the same index.
                for (int i = 0; i < FineEAValue.Length; i++)
                {
                    FineEAValueInElec[i] = FineEAValue[i] / FineResolution * 360.0;
                    CoarseEAValueInElec[i] = CoarseEAValue[i] / CoarseResolution * 360.0;
                }
            }
            else
            {
                Array.Copy(FineEAValue, FineEAValueInElec, FineEAValue.Length);
                Array.Copy(CoarseEAValue, CoarseEAValueInElec, CoarseEAValue.Length);
            }


            // Copy of the unshifted coarse degrees, copied back into CoarseEAValueInElec before
            // each return.
            var tempCoarseEAValue = new double[CoarseEAValueInElec.Length];
            Array.Copy(CoarseEAValueInElec, tempCoarseEAValue, CoarseEAValueInElec.Length);



            CoarseToFineErrorArrayBeforeFix = new double[FineEAValueInElec.Length];
            CoarseToFineErrorArrayAfterFix = new double[FineEAValueInElec.Length];

            FineIndexOut = new uint[FineEAValueInElec.Length];
            CoarseIndexOut = new uint[FineEAValueInElec.Length];

            WasOverFlowDetected = false;
            LANLEBEX = double.NaN;
            NumberOfIterations = 0;

            var InitialFineIndexes = new uint[FineEAValueInElec.Length];
            var InitialCoarseIndexes = new uint[FineEAValueInElec.Length];
            var tempFineMAOut = new double[FineEAValueInElec.Length];
            var tempCoarseMAOut = new double[CoarseEAValueInElec.Length];
            var tempCoarseToFineErrorArray = new double[FineEAValueInElec.Length];
            // Degrees are turned back into counts only because this IndexCalc overload divides by
            // the resolution again, so each reading reaches it unchanged in degrees.
            for (int i = 0; i < FineEAValueInElec.Length; i++)
            {
                // go back in time wiith the raw sample, and compare what you would get this this offset
                IndexCalc(
                    FineResolution,
                    CoarseResolution,
                    FineECR,
                    CoarseECR,
                    FineEAValueInElec[i] / 360.0 * FineResolution,
                    CoarseEAValueInElec[i] / 360.0 * CoarseResolution,
                    out InitialFineIndexes[i],
                    out InitialCoarseIndexes[i]);

                // Mechanical angle is (fraction of a cycle + cycle index) times the cycle width
                // 360/ECR. A fine reading of 90 in cycle 5 with FineECR 32 gives 5.25 * 11.25 =
                // 59.0625.
                tempFineMAOut[i] = (FineEAValueInElec[i] / 360.0 + InitialFineIndexes[i]) * (360.0 / FineECR);
                tempCoarseMAOut[i] = (CoarseEAValueInElec[i] / 360.0 + InitialCoarseIndexes[i]) * (360.0 / CoarseECR);

                // The error is wrapped into [-180, 180] so that angles on either side of 0 compare
                // as close: coarse 359 against fine 1 gives -2, not 358.
                var initialdiff = tempCoarseMAOut[i] - tempFineMAOut[i];

                if (initialdiff < -180.0)
                {
                    initialdiff += 360;
                }
                else if (initialdiff > 180.0)
                {
                    initialdiff -= 360;

                }

                tempCoarseToFineErrorArray[i] = initialdiff;



            }

            // These unshifted errors become the before-fix array, whichever way the method ends.
            Array.Copy(tempCoarseToFineErrorArray, CoarseToFineErrorArrayBeforeFix, tempCoarseToFineErrorArray.Length);

            double degreesCounter = 0.0;
            // The shift grows by a fixed 1 electrical degree, so at most 360 shifts are tried.
            double step_in_degrees = 1;
            var shiftedCoarseEAValue = new double[FineEAValueInElec.Length];
            Array.Copy(CoarseEAValueInElec, shiftedCoarseEAValue, FineEAValueInElec.Length);
            // Spread is plain max minus min, not a wrapped range, so errors grouped near both +180
            // and -180 count as widely spread.
            while (Math.Abs(tempCoarseToFineErrorArray.Max() - tempCoarseToFineErrorArray.Min()) > MSBOverflowDetected * 360.0 / (FineECR * CoarseECR))
            {
                // Counts shifts tried; with a step of 1 it equals degreesCounter.
                NumberOfIterations++;

                degreesCounter += step_in_degrees;
                for (int i = 0; i < FineEAValueInElec.Length; i++)
                {
                    // Each coarse reading moves back by the total shift, and adding 360 before %
                    // keeps readings that were in [0, 360) in that range: 5 shifted by 10 gives
                    // 355.
                    shiftedCoarseEAValue[i] = (CoarseEAValueInElec[i] - degreesCounter + 360) % 360;
                    // go back in time wiith the raw sample, and compare what you would get this this offset

                    IndexCalc(
                        FineResolution,
                        CoarseResolution,
                        FineECR,
                        CoarseECR,
                        FineEAValueInElec[i] / 360.0 * FineResolution,
                        shiftedCoarseEAValue[i] / 360.0 * CoarseResolution,
                        out InitialFineIndexes[i],
                        out InitialCoarseIndexes[i]);

                    tempFineMAOut[i] = (FineEAValueInElec[i] / 360.0 + InitialFineIndexes[i]) * (360.0 / FineECR);
                    tempCoarseMAOut[i] = (shiftedCoarseEAValue[i] / 360.0 + InitialCoarseIndexes[i]) * (360.0 / CoarseECR);

                    var diffAfter = tempCoarseMAOut[i] - tempFineMAOut[i];
                    if (diffAfter < -180.0)
                    {
                        diffAfter += 360;
                    }
                    else if (diffAfter > 180.0)
                    {
                        diffAfter -= 360;
                    }

                    tempCoarseToFineErrorArray[i] = diffAfter;

                }

                // After a full 360 degrees of shifting without bringing the spread under the
                // limit, the method gives up searching. It reports the last shift with
                // WasOverFlowDetected set, and this LANLEBEX leaves out degreesCounter.
                if (degreesCounter >= 360.0)
                {
                    Array.Copy(shiftedCoarseEAValue, CoarseEAValueInElec, FineEAValueInElec.Length);
                    var tempTWOMAOut = new double[tempCoarseToFineErrorArray.Length];
                    Array.Copy(tempCoarseToFineErrorArray, tempTWOMAOut, tempCoarseToFineErrorArray.Length);
                    // Min and max sit at the ends of the sorted copy. Their midpoint is subtracted
                    // from every error so the after-fix errors centre on zero.
                    Array.Sort(tempTWOMAOut);
                    for (var i = 0; i < tempCoarseToFineErrorArray.Length; i++)
                    {
                        tempCoarseToFineErrorArray[i] = tempCoarseToFineErrorArray[i] - (tempTWOMAOut[0] + tempTWOMAOut[tempTWOMAOut.Length - 1]) / 2;
                    }

                    Array.Copy(tempCoarseToFineErrorArray, CoarseToFineErrorArrayAfterFix, CoarseToFineErrorArrayAfterFix.Length);

                    // The midpoint is in mechanical degrees, and multiplying by CoarseECR gives
                    // the coarse channel's electrical degrees. For example, a 0.5 degree midpoint
                    // with CoarseECR 4 gives LANLEBEX 2.
                    LANLEBEX = (tempTWOMAOut[0] + tempTWOMAOut[tempTWOMAOut.Length - 1]) / 2 * CoarseECR;

                    // For readings in [0, 360), a shift of exactly 360 leaves each reading as it
                    // was. The indexes and angles returned in this case therefore equal those of
                    // the unshifted first pass.
                    WasOverFlowDetected = true;
                    Array.Copy(InitialFineIndexes, FineIndexOut, InitialFineIndexes.Length);
                    Array.Copy(InitialCoarseIndexes, CoarseIndexOut, InitialCoarseIndexes.Length);

                    Array.Copy(tempCoarseEAValue, CoarseEAValueInElec, CoarseEAValueInElec.Length);
                    FineMAOut = new double[FineEAValueInElec.Length];
                    CoarseMAOut = new double[FineEAValueInElec.Length];
                    Array.Copy(tempFineMAOut, FineMAOut, tempFineMAOut.Length);
                    Array.Copy(tempCoarseMAOut, CoarseMAOut, tempCoarseMAOut.Length);

                    return;
                }


                // Same test as the loop condition, on the errors just computed. A spread still too
                // large sends the loop round again with one more degree of shift.
                var abscissas = new double[tempCoarseToFineErrorArray.Length];
                Array.Copy(tempCoarseToFineErrorArray, abscissas, tempCoarseToFineErrorArray.Length);
                Array.Sort(abscissas);
                var diff = Math.Abs(abscissas[abscissas.Length - 1] - abscissas[0]);
                if (diff > MSBOverflowDetected * 360.0 / (FineECR * CoarseECR))
                {
                    Array.Sort(tempCoarseToFineErrorArray);
                    Array.Copy(CoarseEAValueInElec, shiftedCoarseEAValue, FineEAValueInElec.Length);
                }
                else
                {
                    // The first shift that brings the spread under the limit is kept. The errors
                    // are re-centred on the midpoint of min and max, and LANLEBEX adds degreesCounter
                    // on top of that midpoint scaled by CoarseECR.
                    Array.Copy(shiftedCoarseEAValue, CoarseEAValueInElec, FineEAValueInElec.Length);
                    var tempTWOErrors = new double[tempCoarseToFineErrorArray.Length];
                    Array.Copy(tempCoarseToFineErrorArray, tempTWOErrors, tempCoarseToFineErrorArray.Length);
                    Array.Sort(tempTWOErrors);
                    for (var i = 0; i < tempCoarseToFineErrorArray.Length; i++)
                    {
                        tempCoarseToFineErrorArray[i] = tempCoarseToFineErrorArray[i] - (tempTWOErrors[0] + tempTWOErrors[tempTWOErrors.Length - 1]) / 2;
                    }

                    Array.Copy(tempCoarseToFineErrorArray, CoarseToFineErrorArrayAfterFix, CoarseToFineErrorArrayAfterFix.Length);


                    // Errors from 0.4 to 1.0 after a 10-degree shift, with CoarseECR 4, give a
                    // midpoint of 0.7. The after-fix errors then run from -0.3 to 0.3, and
                    // LANLEBEX = 0.7 * 4 + 10 = 12.8.
                    LANLEBEX = (tempTWOErrors[0] + tempTWOErrors[tempTWOErrors.Length - 1]) / 2 * CoarseECR + degreesCounter;
                    Array.Copy(InitialFineIndexes, FineIndexOut, InitialFineIndexes.Length);
                    Array.Copy(InitialCoarseIndexes, CoarseIndexOut, InitialCoarseIndexes.Length);

                    Array.Copy(tempCoarseEAValue, CoarseEAValueInElec, CoarseEAValueInElec.Length);
                    FineMAOut = new double[FineEAValueInElec.Length];
                    CoarseMAOut = new double[FineEAValueInElec.Length];
                    Array.Copy(tempFineMAOut, FineMAOut, tempFineMAOut.Length);
                    // CoarseMAOut here holds angles built from the shifted coarse readings.
                    Array.Copy(tempCoarseMAOut, CoarseMAOut, tempCoarseMAOut.Length);
                    return;
                }

            }


            // This point is reached only if the first pass's spread is already within the limit,
            // so no shift was applied and LANLEBEX is just the scaled midpoint.
            var tempErrors = new double[tempCoarseToFineErrorArray.Length];
            Array.Copy(tempCoarseToFineErrorArray, tempErrors, tempCoarseToFineErrorArray.Length);
            Array.Sort(tempErrors);
            for (var i = 0; i < tempCoarseToFineErrorArray.Length; i++)
            {
                tempCoarseToFineErrorArray[i] = tempCoarseToFineErrorArray[i] - (tempErrors[0] + tempErrors[tempErrors.Length - 1]) / 2;
            }

            Array.Copy(tempCoarseToFineErrorArray, CoarseToFineErrorArrayAfterFix, CoarseToFineErrorArrayAfterFix.Length);

            // Errors from -0.2 to 0.4 give a midpoint of 0.1. With CoarseECR 4, LANLEBEX is 0.4
            // and the after-fix errors run from -0.3 to 0.3.
            LANLEBEX = (tempErrors[0] + tempErrors[tempErrors.Length - 1]) / 2 * CoarseECR;
            Array.Copy(InitialFineIndexes, FineIndexOut, InitialFineIndexes.Length);
            Array.Copy(InitialCoarseIndexes, CoarseIndexOut, InitialCoarseIndexes.Length);

            Array.Copy(tempCoarseEAValue, CoarseEAValueInElec, CoarseEAValueInElec.Length);
            FineMAOut = new double[FineEAValueInElec.Length];
            CoarseMAOut = new double[FineEAValueInElec.Length];
            Array.Copy(tempFineMAOut, FineMAOut, tempFineMAOut.Length);
            Array.Copy(tempCoarseMAOut, CoarseMAOut, tempCoarseMAOut.Length);
        }

        /// <summary>
        /// Aligns three channels in two stages, each found with CalculateLANLEBEXUsingNM: LANLEBEX
        /// moves coarse onto medium, and MAA then moves medium onto fine. LANLEBEX is corrected for
        /// the medium shift, and every sample is re-resolved with NMO using both shifts to give the
        /// final indexes, mechanical angles and after-fix errors. Coarse must be at least as long
        /// as medium, and both at least as long as fine.
        /// </summary>
        public static void CalculateLANLEBEXAndMAAUsingNMTwice(
            bool IsEAInCounts,
            double[] FineEAValue,
            double[] MediumEAValue,
            double[] CoarseEAValue,
            out double[] FineMAOut,
            out double[] MediumMAOut,
            out double[] CoarseMAOut,
            out double[] CoarseToMediumErrorArrayBeforeFix,
            out double[] CoarseToMediumErrorArrayAfterFix,
            out double[] MediumToFineErrorArrayBeforeFix,
            out double[] MediumToFineErrorArrayAfterFix,
            out bool WasOverFlowDetectedLANLEBEX,
            out bool WasOverFlowDetectedMAA,
            out double LANLEBEX,
            out double MAA,
            out uint[] FineIndexOut,
            out uint[] MediumIndexOut,
            out uint[] CoarseIndexOut,
            double FineECR,
            double MediumECR,
            double CoarseECR,
            double FineResolution,
            double MediumResolution,
            double CoarseResolution,
            out double NumberOfIterationsLANLEBEX,
            out double NumberOfIterationsMAA
            )
        {
            #region convert to Electrical-Angle-In-Degrees
            double[] FineEAValueInElec = new double[FineEAValue.Length];
            double[] MediumEAValueInElec = new double[MediumEAValue.Length];
            double[] CoarseEAValueInElec = new double[CoarseEAValue.Length];

            if (IsEAInCounts)
            {
                // Same counts-to-degrees rule as the single-stage search; the loop runs over the
                // fine length.
                for (int i = 0; i < FineEAValue.Length; i++)
                {
                    FineEAValueInElec[i] = FineEAValue[i] / FineResolution * 360.0;
                    MediumEAValueInElec[i] = MediumEAValue[i] / MediumResolution * 360.0;
                    CoarseEAValueInElec[i] = CoarseEAValue[i] / CoarseResolution * 360.0;
                }
            }
            else
            {

                Array.Copy(FineEAValue, FineEAValueInElec, FineEAValue.Length);
                Array.Copy(MediumEAValue, MediumEAValueInElec, MediumEAValue.Length);
                Array.Copy(CoarseEAValue, CoarseEAValueInElec, CoarseEAValue.Length);


            }



            #endregion



            WasOverFlowDetectedLANLEBEX = false;
            WasOverFlowDetectedMAA = false;
            LANLEBEX = Double.PositiveInfinity;
            MAA = Double.PositiveInfinity;
            NumberOfIterationsLANLEBEX = 0;
            NumberOfIterationsMAA = 0;

            // The arrays created here are replaced by those the calls below hand back. Only the
            // final loop writes into them directly.
            FineIndexOut = new uint[FineEAValue.Length];
            MediumIndexOut = new uint[MediumEAValue.Length];
            CoarseIndexOut = new uint[CoarseEAValue.Length];

            FineMAOut = new double[FineEAValueInElec.Length];
            MediumMAOut = new double[MediumEAValueInElec.Length];
            CoarseMAOut = new double[CoarseEAValueInElec.Length];
            CoarseToMediumErrorArrayBeforeFix = new double[FineEAValueInElec.Length];
            CoarseToMediumErrorArrayAfterFix = new double[FineEAValueInElec.Length];
            MediumToFineErrorArrayBeforeFix = new double[FineEAValueInElec.Length];
            MediumToFineErrorArrayAfterFix = new double[FineEAValueInElec.Length];

            // The first pass finds LANLEBEX between medium and coarse from the raw readings. Its
            // before-fix array, overflow flag and iteration count are the results kept.
            CalculateLANLEBEXUsingNM(
                IsEAInCounts,
                MediumEAValue,
                CoarseEAValue,
                out MediumMAOut,
                out CoarseMAOut,
                out CoarseToMediumErrorArrayBeforeFix,
                out CoarseToMediumErrorArrayAfterFix,
                out WasOverFlowDetectedLANLEBEX,
                out LANLEBEX,
                out MediumIndexOut,
                out CoarseIndexOut,
                MediumECR,
                CoarseECR,
                MediumResolution,
                CoarseResolution,
                out NumberOfIterationsLANLEBEX);

            // Coarse is shifted by LANLEBEX (wrapped into [0, 360)) and turned back into counts,
            // because the following call treats its coarse input as counts and divides by
            // CoarseResolution.
            var postLANLEBEXShiftCoarseElectricalAngleInElec = new double[CoarseEAValueInElec.Length];
            for (int i = 0; i < CoarseEAValueInElec.Length; i++)
            {
                // Coarse 10 with LANLEBEX 30 wraps to 340, and at a resolution of 4096 becomes 340
                // / 360 * 4096, about 3868.4 counts.
                postLANLEBEXShiftCoarseElectricalAngleInElec[i] = ((CoarseEAValueInElec[i] - LANLEBEX + 360.0) % 360.0) / 360.0 * CoarseResolution;
            }


            // from this point we only care about the Coarse-To-M

            double[] ignoredCoarseToMediumErrorArrayBeforeFix;
            bool ignoredWasOverFlowDetected;
            double ignoredLANLEBEX;
            double ignoredNumberOfIterations;

            // The second pass reruns on the already-aligned coarse channel only to refresh the
            // medium and coarse indexes, the mechanical angles and the after-fix error. Its LANLEBEX
            // and flags are discarded.
            CalculateLANLEBEXUsingNM(
                true,
                MediumEAValueInElec.Select(v => v / 360.0 * MediumResolution).ToArray(),
                postLANLEBEXShiftCoarseElectricalAngleInElec,
                out MediumMAOut,
                out CoarseMAOut,
                out ignoredCoarseToMediumErrorArrayBeforeFix,
                out CoarseToMediumErrorArrayAfterFix,
                out ignoredWasOverFlowDetected,
                out ignoredLANLEBEX,
                out MediumIndexOut,
                out CoarseIndexOut,
                MediumECR,
                CoarseECR,
                MediumResolution,
                CoarseResolution,
                out ignoredNumberOfIterations);


            // now get the MAA


            uint[] Medium_Output_UPDATED = new uint[FineEAValueInElec.Length];
            var postMAAShiftMediumMechanicalAngleInElec = new double[FineEAValueInElec.Length];
            {
                for (int i = 0; i < FineEAValueInElec.Length; i++)
                {
                    // Medium mechanical angle from the second pass's medium indexes, (reading /
                    // 360 + index) * 360 / MediumECR, spanning a full mechanical turn.
                    postMAAShiftMediumMechanicalAngleInElec[i] = (MediumEAValueInElec[i] / 360.0 + MediumIndexOut[i]) * (360.0 / MediumECR);
                }

            }
            // Medium mechanical angles stand in for the coarse channel with a cycle count of 1,
            // and the readings are passed in degrees. The spread limit here is 0.8 * 360 /
            // FineECR, and the MAA returned is in mechanical degrees.
            CalculateLANLEBEXUsingNM(
                false,
                FineEAValueInElec,
                postMAAShiftMediumMechanicalAngleInElec,
                out FineMAOut,
                out MediumMAOut,
                out MediumToFineErrorArrayBeforeFix,
                out MediumToFineErrorArrayAfterFix,
                out WasOverFlowDetectedMAA,
                out MAA,
                out FineIndexOut,
                out Medium_Output_UPDATED,
                FineECR,
                1,
                FineResolution,
                MediumResolution,
                out NumberOfIterationsMAA);

            // Converts MAA from mechanical degrees to medium electrical degrees: 2 mechanical
            // degrees with MediumECR 32 become 64.
            MAA *= MediumECR;

            // MAA is multiplied by MediumECR at 998, so MAA / MediumECR is the same medium-to-fine
            // shift back in medium-channel degrees. Scaling it by CoarseECR moves the coarse
            // channel by the same mechanical amount, so coarse stays aligned with medium once
            // medium is shifted by MAA. For example, with MediumECR 32, CoarseECR 4 and MAA 64,
            // LANLEBEX grows by 64 / 32 * 4 = 8.
            LANLEBEX += MAA / MediumECR * CoarseECR;

            #region V8 UnMixer
            // With the final MAA and LANLEBEX, each sample is re-resolved through the three-channel
            // index chain. The mechanical angles and the after-fix error arrays are then rebuilt
            // from those indexes.
            for (int i = 0; i < FineEAValueInElec.Length; i++)
            {
                // Shifting by MAA or LANLEBEX and adding 360 before % 360 keeps the angle in [0, 360),
                // provided the shift is no more than 360.
                var MediumEAInDEG_UpdatedByMAA = (MediumEAValueInElec[i] - MAA + 360) % 360;
                var CoarseEAInDEG_UpdatedByLANLEBEX = (CoarseEAValueInElec[i] - LANLEBEX + 360) % 360;

                // Readings go in as degrees, so NMO ignores the resolutions on this path. Its
                // outputs are written straight into the index arrays.
                NMO(
                    "Blue",
                    false,
                    FineECR,
                    MediumECR,
                    CoarseECR,
                    FineEAValueInElec[i],
                    MediumEAInDEG_UpdatedByMAA,
                    CoarseEAInDEG_UpdatedByLANLEBEX,
                    FineResolution,
                    MediumResolution,
                    CoarseResolution,
                    out FineIndexOut[i],
                    out MediumIndexOut[i],
                    out CoarseIndexOut[i]);

                // Final mechanical angles use the shifted medium and coarse readings and the raw
                // fine reading.
                FineMAOut[i] = (FineEAValueInElec[i] / 360.0 + FineIndexOut[i]) * (360.0 / FineECR);
                MediumMAOut[i] = (MediumEAInDEG_UpdatedByMAA / 360.0 + MediumIndexOut[i]) * (360.0 / MediumECR);
                CoarseMAOut[i] = (CoarseEAInDEG_UpdatedByLANLEBEX / 360.0 + CoarseIndexOut[i]) * (360.0 / CoarseECR);

                // The difference is wrapped into [-180, 180], the same way as in
                // CalculateLANLEBEXUsingNM.
                CoarseToMediumErrorArrayAfterFix[i] = CoarseMAOut[i] - MediumMAOut[i];
                if (CoarseToMediumErrorArrayAfterFix[i] < -180.0)
                {
                    CoarseToMediumErrorArrayAfterFix[i] += 360;
                }
                else if (CoarseToMediumErrorArrayAfterFix[i] > 180.0)
                {
                    CoarseToMediumErrorArrayAfterFix[i] -= 360;
                }

                MediumToFineErrorArrayAfterFix[i] = MediumMAOut[i] - FineMAOut[i];
                if (MediumToFineErrorArrayAfterFix[i] < -180.0)
                {
                    MediumToFineErrorArrayAfterFix[i] += 360;
                }
                else if (MediumToFineErrorArrayAfterFix[i] > 180.0)
                {
                    MediumToFineErrorArrayAfterFix[i] -= 360;
                }


            }
            #endregion



        }




        /// <summary>
        /// XOR of the first Length bytes, the same checksum the request methods build inline.
        /// Length 0 gives 0, and a Length past the buffer end throws IndexOutOfRangeException. An
        /// XOR of bytes never exceeds 0xFF, so the mask leaves the result unchanged. 0xB0 and 0x0E
        /// give 0xBE.
        /// </summary>
        private byte Buffer_Checksum(byte[] Buffer, uint Length)
        {
            uint checksum = 0;

            for (uint i = 0; i < Length; i++)
            {
                checksum ^= Buffer[i];
            }

            return (byte)(checksum & 0xFF);
        }

        /// <summary>
        /// Reads a signed 32-bit tacho value. Tacho is set to -1 first and stays -1 on any failure;
        /// -1 can also be a genuine reading, so only the return value marks success. Firmware below
        /// 3.7 is refused with a modal message box before any frame is sent. Replies are checked as
        /// in GetIdentifier, and bytes FF FF FF FE decode to -2.
        /// </summary>
        public bool ReadTacho(out int Tacho)
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            Tacho = -1;

            if (firmwareVersion < 3.7)
            {
                System.Windows.Forms.MessageBox.Show("Call ReadTacho() for pre- 3.7 FW", "DEBUG TRAP");
                return false;
            }

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x16; // Read Tacho
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

            try
            {
                int Bytes_Read = SendWithResponse(3, 7, 100, 80);

                if (false == ParseResponse(Bytes_Read))
                {
                    return false;
                }

                if ((Bytes_Read == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
                {
                    Array.Reverse(ReceiveBuffer, 2, 4);

                    Tacho = BitConverter.ToInt32(ReceiveBuffer, 2);

                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Decodes the stored bitMap into flags. Only firmware version exactly 3.7 with revision
        /// below 40 uses the five-bit layout. Any other version reads just bit 0, into bITEnabled,
        /// and leaves the other fields as they were. bitMap must be read first, and neither
        /// GetBITMap overload calls this. Under the five-bit layout 0x16 sets BIT enabled, type
        /// "CFME" and the coarse swap, with excitation and the reset line off.
        /// </summary>
        private void BITMap__Update_class_members()
        {
            if ((3.7 == firmwareVersion) && firmwareRevision < 40)
            {
                excitationEnabled = (bitMap & 0x01) == 0x01 ? true : false;
                bITEnabled = (bitMap & 0x02) == 0x02 ? true : false;
                bITType = (((bitMap & 0x04) == 0x04) ? "CFME" : "CFEL");
                resetLineEnabled = (bitMap & 0x08) == 0x08 ? true : false;
                swapCoarseAtNM = (bitMap & 0x10) == 0x10 ? true : false;
            }
            else
            {
                bITEnabled = (bitMap & 0x01) == 0x01 ? true : false;
            }
        }
        /// <summary>
        /// Reads feature 0x10 through the features report and keeps only byte 5, the last payload
        /// byte, in bitMap. No reversal is needed because a single byte is taken. On any failure
        /// bitMap keeps its previous value. Flags are not decoded here.
        /// </summary>
        private bool GetBITMap()
        {
            Clear_TransmitBuffer();
            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();
            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0B; // Get Features Report
            TransmitBuffer[2] = 0x10; // Get BITMap
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

            try
            {

                int Bytes_Read = SendWithResponse(4, 7, 100, 80);

                if (false == ParseResponse(Bytes_Read))
                {
                    return false;
                }

                if ((Bytes_Read != 7) || (ReceiveBuffer[6] != (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
                {
                    return false;
                }

                bitMap = ReceiveBuffer[5];

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads feature 0x10 as a 16-bit parameter and keeps only its low byte, so 0x0113 gives
        /// 0x13. bitMap is updated only when that byte equals ExpectedValue. A mismatch returns
        /// false and keeps the old bitMap.
        /// </summary>
        private bool GetBITMap(byte ExpectedValue)
        {
            byte Feature_ID = 0x10;
            byte Value_8bit = 0xFF;
            ushort Value_16bit = 0xFF;

            // A failed read returns false before Value_16bit is used, so its starting value never
            // reaches bitMap.
            if (!ReadParameterValue_UINT16(Feature_ID, ref Value_16bit))
            {
                return false;
            }

            Value_8bit = (byte)Value_16bit;

            if (Value_8bit != ExpectedValue)
            {
                return false;
            }

            bitMap = Value_8bit;

            return true;
        }
    }
}
