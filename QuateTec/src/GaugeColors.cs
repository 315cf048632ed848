/*
 * Maps each of three display modes to a fixed RGB color and repaints an Infragistics radial gauge
 * in that color. Each setter looks up its mode's color in the shared static dictionary, replaces
 * all brushes on the gauge's dial with one solid fill of that color, and reuses that brush for the
 * over-dial shadow stroke. It then returns the color to the caller.
 */
using System.Collections.Generic;
using System.Drawing;
using Infragistics.UltraGauge.Resources;
namespace QuateTec
{
    public static class GaugeColors
    {
        public enum colorThemeModes { PreQuadRaw, QuadRaw, OperationalMode }
        /// <summary>
        /// Public and mutable, so reassigning an entry changes what later setter calls paint;
        /// removing one makes that setter's indexer throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<colorThemeModes, Color> colortheme = new Dictionary<colorThemeModes, Color>
        {
            { colorThemeModes.PreQuadRaw, Color.FromArgb(190,215,45) },
            { colorThemeModes.QuadRaw, Color.FromArgb(0,188,222) },
            { colorThemeModes.OperationalMode, Color.FromArgb(255,177,22)}
        };        

        internal static Color Set_OperationalMode_Colors(RadialGauge radialGauge)
        {
            Color mycolor = colortheme[colorThemeModes.OperationalMode];
            var stBrushElement = new SolidFillBrushElement {Color = colortheme[
                colorThemeModes.OperationalMode]};            
            var appearance1 = radialGauge.Dial;
            // Clearing first leaves the dial with exactly one brush rather than layering the new
            // fill over earlier ones.
            appearance1.BrushElements.Clear();
            appearance1.BrushElements.Add(stBrushElement);
            // The dial and shadow stroke share one brush instance.
            radialGauge.OverDial.Shadow.StrokeElement.BrushElement=stBrushElement;                
            return mycolor;

        }
        /// <summary>
        /// Same steps as the operational setter, using the PreQuadRaw color.
        /// </summary>
        internal static Color Set_preQuadRaw_Colors(RadialGauge radialGauge) {

            Color mycolor = colortheme[colorThemeModes.PreQuadRaw];            
            var appearance1 = radialGauge.Dial;
            var stBrushElement = new SolidFillBrushElement { Color = mycolor };
            appearance1.BrushElements.Clear();
            appearance1.BrushElements.Add(stBrushElement);
            radialGauge.OverDial.Shadow.StrokeElement.BrushElement=stBrushElement;                
            return mycolor;
        }
        internal static Color Set_QuadRaw_Colors(RadialGauge radialGauge) {            
            Color mycolor = colortheme[colorThemeModes.QuadRaw];
            var appearance1 = radialGauge.Dial;
            var stBrushElement = new SolidFillBrushElement { Color = mycolor};
            appearance1.BrushElements.Clear();
            appearance1.BrushElements.Add(stBrushElement);
            radialGauge.OverDial.Shadow.StrokeElement.BrushElement=stBrushElement;
            return mycolor;
        }
    }

}
