/*
 * Calculates the limiting curve speed of a curve from its radius and superelevation, and the
 * maximum acceptable speed for the radius.
 */
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    public class FormLcsCalculator : FormCalculator
    {
        public FormLcsCalculator()
        {
            SetCaptions("Limiting Curve Speed", "Radius (m):", "Superelevation (%):");
        }

        protected override string Compute(double input1, double input2)
        {
            return string.Format("Limiting curve speed: {0:F1} km/h\r\nMaximum acceptable speed: {1:F1} km/h", Model.LookupLimitingCurveSpeed(input1, input2), Model.MaximumAcceptableSpeed(input1));
        }
    }
}
