/*
 * Calculates the departure speed of a curve from its in-speed and radius.
 */
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    public class FormCurveSpeedCalculator : FormCalculator
    {
        public FormCurveSpeedCalculator()
        {
            SetCaptions("Curve Departure Speed", "In Speed (km/h):", "Radius (m):");
        }

        protected override string Compute(double input1, double input2)
        {
            return string.Format("Departure speed: {0:F1} km/h", Model.LookupCurveOutSpeed(input1, input2));
        }
    }
}
