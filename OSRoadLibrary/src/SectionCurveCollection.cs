using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// Gathers the effective curves of the section that ElementCollection.IdentifySections is
    /// building. A curve joins while the single curve SOS values of all members stay within a 10 km/h
    /// range; ProcessAndClose then gives every member the section's SOS range and SOS.
    /// </summary>
    internal class SectionCurveCollection : List<Element>
    {
        private const double MultiCurveSosRange = 10;

        /// <summary>
        /// Returns true if any curve of the section is very tight.
        /// </summary>
        internal bool HasVeryTightCurve
        {
            get { return this.Any(e => e.IsVeryTightCurve); }
        }

        /// <summary>
        /// A curve that joins takes the section number of the curve that opened the section.
        /// </summary>
        internal new void Add(Element element)
        {
            if (this.Count > 0)
            {
                element.Section = this[0].Section;
            }
            base.Add(element);
        }

        /// <summary>
        /// Returns the low SOS of the section with the element added, or 0 when the element would
        /// widen the section's SOS range past 10 km/h and so does not belong to it.
        /// </summary>
        internal int GetMultiCurveSosLow(Element element)
        {
            double sos = element.GetSingleCurveSos();
            double low = Math.Min(this.Min(e => e.GetSingleCurveSos()), sos);
            double high = Math.Max(this.Max(e => e.GetSingleCurveSos()), sos);
            if (high - low > MultiCurveSosRange)
            {
                return 0;
            }
            return (int)low;
        }

        /// <summary>
        /// Returns the high SOS of the section with the element added.
        /// </summary>
        internal int GetMultiCurveSosHigh(Element element)
        {
            return (int)Math.Max(this.Max(e => e.GetSingleCurveSos()), element.GetSingleCurveSos());
        }

        /// <summary>
        /// Gives every curve of the section the section's SOS range, and as SOS the previous
        /// section's SOS held within that range, then empties the collection for the next section.
        /// </summary>
        internal void ProcessAndClose()
        {
            if (this.Count > 0)
            {
                double low = this.Min(e => e.GetSingleCurveSos());
                double high = this.Max(e => e.GetSingleCurveSos());
                double sos = Math.Min(Math.Max(this[0].PreviousSectionSos, low), high);
                foreach (var e in this)
                {
                    e.SosLow = low;
                    e.SosHigh = high;
                    e.Sos = sos;
                }
            }
            this.Clear();
        }
    }
}
