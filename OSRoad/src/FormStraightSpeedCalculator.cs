/*
 * Calculates the departure speed of a straight from its in-speed and length.
 */
using Dalrinex.NorreRio.OSRoadLibrary;

namespace Dalrinex.NorreRio.OSRoad
{
    public class FormStraightSpeedCalculator : FormCalculator
    {
        public FormStraightSpeedCalculator()
        {
            SetCaptions("Straight Departure Speed", "In Speed (km/h):", "Length (m):");
        }

        protected override string Compute(double input1, double input2)
        {
            return string.Format("Departure speed: {0:F1} km/h", Model.GetStraightDepartureSpeed(input1, input2));
        }
    }
}
