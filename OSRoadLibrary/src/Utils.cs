/*
 * Small helpers shared by the model, the grid, the dialogs and the main form: interpolation,
 * rounding, unit conversion, text helpers, messages, and the checks for the launching process and
 * for Excel.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;

    public static class Utils
    {
        private const double FeetPerMeter = 1 / 0.3048;

        /// <summary>
        /// Linear interpolation: the y at x on the line through (x1, y1) and (x2, y2). Equal x1 and x2
        /// give y1.
        /// </summary>
        public static double Interpolate(double y1, double y2, double x1, double x2, double x)
        {
            if (Equals(x1, x2))
            {
                return y1;
            }
            return y1 + ((y2 - y1) * (x - x1) / (x2 - x1));
        }

        /// <summary>
        /// Compares two doubles within a small tolerance; NaN equals NaN.
        /// </summary>
        public static bool Equals(double value1, double value2)
        {
            if (double.IsNaN(value1) || double.IsNaN(value2))
            {
                return double.IsNaN(value1) && double.IsNaN(value2);
            }
            return Math.Abs(value1 - value2) < 1e-9;
        }

        /// <summary>
        /// Rounds a speed up to the next 5 km/h step, e.g. 51 gives 55 and 55 stays 55.
        /// </summary>
        public static double Roundup(double speed)
        {
            return Math.Ceiling((speed / 5) - 1e-9) * 5;
        }

        public static float Degrees(float radians)
        {
            return (float)(radians * 180 / Math.PI);
        }

        public static double MetersToFeet(double meters)
        {
            return meters * FeetPerMeter;
        }

        public static double FeetToMeters(double feet)
        {
            return feet / FeetPerMeter;
        }

        /// <summary>
        /// Splits a property name at its capitals, e.g. "StartChainage" gives "Start Chainage".
        /// </summary>
        public static string SplitPascalCase(string text)
        {
            return Regex.Replace(text, "(?<=.)(?=[A-Z])", " ");
        }

        /// <summary>
        /// True when the text parses as a number in the current culture.
        /// </summary>
        public static bool IsValidDouble(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        public static void ShowExceptionMessage(Exception ex, string caption)
        {
            MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowExceptionMessage(Exception ex, string caption, string detail)
        {
            MessageBox.Show(string.Format("{0}\r\n\r\n{1}", ex.Message, detail), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The name of the process that started this one, without extension: from /proc on Unix and
        /// from the process performance counter on Windows.
        /// </summary>
        public static string GetParentProcessName()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The fields after the parenthesised command name are state, then the parent id.
                string stat = File.ReadAllText("/proc/self/stat");
                string parentId = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
                return File.ReadAllText("/proc/" + parentId + "/comm").Trim();
            }
            try
            {
                using (var counter = new PerformanceCounter("Process", "Creating Process ID", Process.GetCurrentProcess().ProcessName))
                {
                    return Process.GetProcessById((int)counter.NextValue()).ProcessName;
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException)
            {
                // The parent has already exited.
                return string.Empty;
            }
        }

        /// <summary>
        /// True when an "Excel.Application" automation object can be created.
        /// </summary>
        public static bool IsExcelInstalled()
        {
            try
            {
                dynamic excel = Interaction.CreateObject("Excel.Application");
                excel.Quit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
