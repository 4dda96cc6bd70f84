/*
 * Drives the calculator forms through their named controls. The helper writes two numbers into the
 * input boxes, runs the form's Calculate and returns the result label's text, and each test looks
 * in that text for a model value or a range message. The About test reads only the product label.
 */
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class CalculatorTests
    {
        /// <summary>
        /// Find searches child controls too, so the boxes can sit inside panels. Only the first
        /// match is used, so these names must stay unique on each form.
        /// </summary>
        private static string Calculate(FormCalculator calculator, double input1, double input2)
        {
            ((NumericTextBox)calculator.Controls.Find("textBoxInput1", true)[0]).Value = input1;
            ((NumericTextBox)calculator.Controls.Find("textBoxInput2", true)[0]).Value = input2;
            calculator.Calculate();
            return calculator.Controls.Find("labelResult", true)[0].Text;
        }

        [Fact]
        public void CurveCalculatorShowsTheModelsDepartureSpeed()
        {
            var calculator = new FormCurveSpeedCalculator();
            // The expected text is built from the model with one decimal ("F1"), so the label must
            // use the same format. 130 is above the accepted range of 50 to 120, so a message
            // appears in place of a speed.
            Assert.Contains(Model.LookupCurveOutSpeed(100, 200).ToString("F1"), Calculate(calculator, 100, 200));
            Assert.Contains("must be >= 50 and <= 120", Calculate(calculator, 130, 200));
        }

        [Fact]
        public void StraightCalculatorShowsTheModelsDepartureSpeed()
        {
            var calculator = new FormStraightSpeedCalculator();
            // 90 over 150 gives 105.0, the same value ModelTests expects from
            // GetStraightDepartureSpeed(90, 150). An input of 60 is below the minimum of 80.
            Assert.Contains("105.0", Calculate(calculator, 90, 150));
            Assert.Contains("must be >= 80", Calculate(calculator, 60, 500));
        }

        [Fact]
        public void LcsCalculatorShowsLimitingAndMaximumSpeeds()
        {
            var calculator = new FormLcsCalculator();
            string result = Calculate(calculator, 300, 6);
            Assert.Contains(Model.LookupLimitingCurveSpeed(300, 6).ToString("F1"), result);
            Assert.Contains(Model.MaximumAcceptableSpeed(300).ToString("F1"), result);
            Assert.Contains("must be >= 50", Calculate(calculator, 40, 6));
        }

        [Fact]
        public void AboutShowsNameAndVersion()
        {
            string text = new FormAbout().Controls.Find("labelProduct", true)[0].Text;
            Assert.Contains("OSRoad", text);
            // The expected version comes from the assembly itself, so the label must show whatever
            // version the build stamps.
            Assert.Contains("Version " + typeof(FormAbout).Assembly.GetName().Version, text);
        }
    }
}
