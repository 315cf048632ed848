using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Samples the sine and cosine of every channel the encoder has while the user turns the
    /// shaft, and follows how much of a turn the samples cover. AmplitudeCalibrationForm,
    /// OffsetsForm and LANLEBEXForm take their data from it. Sampling runs on a form timer, so
    /// every read is on the UI thread, as the auto-calibration polls are.
    /// </summary>
    internal class Channels_Sampler
    {
        /// <summary>
        /// Channel names as SSiNCP.CurrentMode spells them; Sine[i] and Cosine[i] belong to
        /// Channels[i].
        /// </summary>
        internal readonly string[] Channels;
        internal readonly List<int>[] Sine;
        internal readonly List<int>[] Cosine;

        /// <summary>
        /// The span of shaft angles the samples cover, in degrees: turning back over angles
        /// already sampled adds nothing.
        /// </summary>
        internal double Covered_degrees { get { return _Max_degrees - _Min_degrees; } }

        private readonly SSiNCP _Encoder;
        private readonly Timer _Timer;
        private readonly ProgressBar _Progress;
        private readonly Action<bool> _Finished;
        private bool _Full_Turn;
        private int _Last_AP = -1;
        private double _Degrees, _Min_degrees, _Max_degrees;

        /// <summary>
        /// The timer is the form's own, so that it goes with the form. Finished is called once
        /// sampling ends: true with the samples of a full turn (or of the section sampled until
        /// Stop), false when a read failed.
        /// </summary>
        internal Channels_Sampler(SSiNCP Encoder, Timer Timer, ProgressBar Progress, Action<bool> Finished)
        {
            _Encoder = Encoder;
            _Timer = Timer;
            _Progress = Progress;
            _Finished = Finished;

            if (APMode.FineOnly == Encoder.APMode)
                Channels = new[] { "Fine" };
            else if (Encoder.TriSpeedMode)
                Channels = new[] { "Fine", "Medium", "Coarse" };
            else
                Channels = new[] { "Fine", "Coarse" };

            Sine = new List<int>[Channels.Length];
            Cosine = new List<int>[Channels.Length];
            _Timer.Tick += Timer_Tick;
        }

        internal bool IsRunning { get { return _Timer.Enabled; } }

        /// <summary>
        /// Clears earlier samples and starts. With Full_Turn sampling ends by itself once a whole
        /// turn is covered; otherwise it runs until Stop.
        /// </summary>
        internal void Start(bool Full_Turn)
        {
            for (int i = 0; i < Channels.Length; i++)
            {
                Sine[i] = new List<int>();
                Cosine[i] = new List<int>();
            }
            _Full_Turn = Full_Turn;
            _Last_AP = -1;
            _Degrees = _Min_degrees = _Max_degrees = 0;
            _Progress.Maximum = 360;
            _Progress.Value = 0;
            _Timer.Start();
        }

        internal void Stop()
        {
            _Timer.Stop();
            _Finished(true);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (!Sample())
            {
                _Timer.Stop();
                _Finished(false);
                return;
            }
            _Progress.Value = (int)Math.Min(360, Covered_degrees);
            if (_Full_Turn && Covered_degrees >= 360)
                Stop();
        }

        private bool Sample()
        {
            int AP;
            if (!_Encoder.ReadAbsolutePosition(out AP))
                return false;

            for (int i = 0; i < Channels.Length; i++)
            {
                // A fine-only encoder has no other channel to switch to, and refuses the switch.
                if (APMode.FineOnly != _Encoder.APMode &&
                    !("Fine" == Channels[i] ? _Encoder.ChangeToFine() : "Medium" == Channels[i] ? _Encoder.ChangeToMedium() : _Encoder.ChangeToCoarse()))
                    return false;

                int S, C;
                // Firmware 4.3 to 4.5 gives the signals only in the Quad-Raw read, as in the main
                // form's sampling.
                if (_Encoder.FirmwareVersion >= 4.3 && _Encoder.FirmwareVersion <= 4.5)
                {
                    short SineRaw, CosineRaw;
                    uint ParameterA, ParameterB;
                    try
                    {
                        _Encoder.QR__EEE_Read(out SineRaw, out CosineRaw, out ParameterA, out ParameterB);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    S = SineRaw;
                    C = CosineRaw;
                }
                else if (!_Encoder.ReadAnalogChannels(out S, out C))
                    return false;

                Sine[i].Add(S);
                Cosine[i].Add(C);
            }

            // The shaft angle is followed the short way between samples, so it may pass zero
            // either way: 350 then 10 degrees is a step of +20.
            int Resolution = _Encoder.ResolutionInHumanTerms;
            if (_Last_AP >= 0)
            {
                int Step = AP - _Last_AP;
                if (Step > Resolution / 2) Step -= Resolution;
                if (Step < -Resolution / 2) Step += Resolution;
                _Degrees += 360.0 * Step / Resolution;
                _Min_degrees = Math.Min(_Min_degrees, _Degrees);
                _Max_degrees = Math.Max(_Max_degrees, _Degrees);
            }
            _Last_AP = AP;
            return true;
        }
    }
}
