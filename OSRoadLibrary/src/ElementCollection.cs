using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// Specialised collection of Element to represent a sequence of geometric elements along an alignment path.
    /// </summary>
    public class ElementCollection : List<Element>
    {
        #region Properties

        /// <summary>
        /// Returns first element in the Elements collection.
        /// Returns null if there are no elements.
        /// </summary>
        public Element FirstElement
        {
            get { return this.FirstOrDefault(); }
        }

        /// <summary>
        /// Returns first non transitional element in the Elements collection.
        /// Returns null if there are no non transitional elements.
        /// </summary>
        public Element FirstNonTransElement
        {
            // Transition elements are skipped, so this is null when the collection has only
            // transitions.
            get { return this.FirstOrDefault(e => !e.IsTransition); }
        }

        /// <summary>
        /// Returns last element in the Elements collection.
        /// Returns null if there are no elements.
        /// </summary>
        public Element LastElement
        {
            get { return this.LastOrDefault(); }
        }

        /// <summary>
        /// Returns last non transitional element in the Elements collection.
        /// Returns null if there are no non transitional elements.
        /// </summary>
        public Element LastNonTransElement
        {
            get { return this.LastOrDefault(e => !e.IsTransition); }
        }

        public double GetDefaultDesiredSpeed()
        {
            double desiredSpeed = this.ApproachSpeed;
            Element e = null;
            if (this.Count > 0)
            {
                // The element that comes last along the travel direction is the first in the list
                // when reverse indexed, so the search direction flips.
                if (this.IsReverseIndexed)
                {
                    e = this.FirstOrDefault(e1 => e1.DesiredSpeed > 0);
                }
                else
                {
                    e = this.LastOrDefault(e1 => e1.DesiredSpeed > 0);
                }
                if (e != null)
                {
                    desiredSpeed = e.DesiredSpeed;
                }
            }
            return desiredSpeed;
        }

        public double GetDefaultDesiredSpeed(int index)
        {
            // Falls back to the approach speed when the index is out of range or no earlier
            // element has a positive desired speed.
            double desiredSpeed = this.ApproachSpeed;
            if (index >= 0 && index < this.Count)
            {
                Element e = this.LastOrDefault(e1 => e1.Index <= index && e1.DesiredSpeed > 0);
                if (e != null)
                {
                    desiredSpeed = e.DesiredSpeed;
                }
            }
            return desiredSpeed;
        }

        /// <summary>
        /// Lists each applied design check once along with all element numbers to which the check is applied.
        /// </summary>
        public StringCollection AppliedDesignChecks
        {
            get
            {
                var list = new StringCollection();
                var temp = new SortedDictionary<string, string>();
                foreach (var e in this)
                {
                    if (e.DesignChecksDetail.Length > 0)
                    {
                        var checks = e.DesignChecksDetail.Split('\n');
                        foreach (var check in checks)
                        {
                            // The first four characters of a check line are its rule key. A line
                            // shorter than four characters makes Substring throw.
                            string ruleString = check.Substring(0, 4);
                            if (temp.ContainsKey(ruleString))
                            {
                                // Skips an element ID that is already listed, so repeated checks
                                // on one element name it only once; each listed ID stands between
                                // a space and a comma, so 1 is not taken for 12.
                                if (!(temp[ruleString] + ",").Contains(" " + e.ElementID.ToString() + ","))
                                {
                                    temp[ruleString] += ", " + e.ElementID.ToString();
                                }
                            }
                            else
                            {
                                temp.Add(ruleString, check + "    Elements: " + e.ElementID.ToString());
                            }
                        }
                    }
                }
                foreach (var check in temp)
                {
                    list.Add(check.Value);
                }
                return list;
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets or sets the specified approach speed of the path.
        /// </summary>
        internal double ApproachSpeed { get; set; }

        /// <summary>
        /// Gets or sets the chainage at the start of the path.
        /// </summary>
        internal double StartChainage { get; set; }

        /// <summary>
        /// Gets or sets the unit designer spec. regarding limiting curve speed with consequent need
        /// to be ABOUT 5 km/h less than sequential straight or curve speed.
        /// The 5km/h speed change to Level 1 - set to zero for Level 2.
        /// </summary>
        internal double LimitingCurveSpeedMargin { get; set; }

        /// <summary>
        /// Gets or sets whether elements are running already in reverse order or not.
        /// </summary>
        internal bool IsReverseIndexed { get; set; }

        /// <summary>
        /// Gets the key direction of the element collection.
        /// </summary>
        internal Direction Direction
        {
            get
            {
                if (this.IsReverseIndexed)
                {
                    return Direction.BA;
                }
                return Direction.AB;
            }
        }
        internal Element MouseHitElement { get; private set; }
        internal int DrawingCenterIndex { get; private set; }

        internal bool HasInvalidSequence
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// In reverse order each new element after the first goes to the front, so the list keeps
        /// its chainage order.
        /// </summary>
        public new void Add(Element element)
        {
            // Sets the owner before storing, because elements reach their neighbours through it.
            element.Owner = this;
            if (this.IsReverseIndexed)
            {
                if (this.Count == 0)
                {
                    base.Add(element);
                }
                else
                {
                    base.Insert(0, element);
                }
            }
            else
            {
                base.Add(element);
            }
        }

        /// <summary>
        /// Inserts an element into the ElementCollection at the specified index.
        /// </summary>
        /// <param name="index">The index to insert into.</param>
        /// <param name="element">The element to insert.</param>
        public new void Insert(int index, Element element)
        {
            element.Owner = this;
            base.Insert(index, element);
        }

        /// <summary>
        /// Assigns start and end chainage values for all elements.
        /// </summary>
        public void AssignChainages()
        {
            // Reverse chainages run from the last item back, since each element takes the start
            // chainage of the one after it.
            double nextElementChainage = 0;
            double previousElementChainage = 0;
            if (this.IsReverseIndexed)
            {
                // Set end chainage and, hence, length.
                // Call AssignChainagesAndLengthBA starting at the last element back.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    Element e = this[i];
                    if (e.IsLastElement)
                    {
                        nextElementChainage = this.StartChainage;
                    }
                    else
                    {
                        nextElementChainage = e.NextElement.StartChainage;
                    }
                    e.AssignChainagesAndLengthBA(nextElementChainage);
                }
            }
            else
            {
                foreach (Element e in this)
                {
                    // Set start chainage and, hence, length.
                    // Call AssignChainagesAndLengthAB starting at the first element.
                    if (e.IsFirstElement)
                    {
                        previousElementChainage = this.StartChainage;
                    }
                    else
                    {
                        previousElementChainage = e.PreviousElement.EndChainage;
                    }
                    // Forward order needs the previous element's end chainage to have been set
                    // first.
                    e.AssignChainagesAndLengthAB(previousElementChainage);
                }
            }
        }

        /// <summary>
        /// Assigns running chainage values for all elements.
        /// </summary>
        public void AssignRunningChainages()
        {
            if (this.IsReverseIndexed)
            {
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    Element e = this[i];
                    if (e.IsLastElement)
                    {
                        // The running chainage adds up lengths from the start chainage along the
                        // direction of travel.
                        e.RunningChainage = this.StartChainage + e.Length;
                    }
                    else
                    {
                        e.RunningChainage = e.NextElement.RunningChainage + e.Length;
                    }
                }
            }
            else
            {
                foreach (var e in this)
                {
                    if (e.IsFirstElement)
                    {
                        e.RunningChainage = this.StartChainage + e.Length;
                    }
                    else
                    {
                        e.RunningChainage = e.PreviousElement.RunningChainage + e.Length;
                    }
                }
            }
        }

        public void IdentifySections()
        {
            int section = 0;
            var sectionTracker = new SectionCurveCollection();

            foreach (var e in this)
            {
                // A long or pseudo straight right after another straight stays in the current
                // section, and anything else opens a new one.
                if (e.IsLongStraight || e.IsPseudoStraight)
                {
                    // Process Long Straights and Pseudo Straights.
                    if (!e.IsFirstNonTransElement &&
                        (e.PreviousNonTransElement.IsStraight ||
                        e.PreviousNonTransElement.IsPseudoStraight ||
                        (e.PreviousNonTransElement.IsFirstNonTransElement && e.PreviousNonTransElement.IsShortOrVeryShortStraight)))
                    {
                        // A straight following a straight stays in the current section.
                        continue;
                    }
                    // Otherwise a new section is created.
                    sectionTracker.ProcessAndClose();
                    section++;
                    e.Section = section;
                }
                else if (e.IsEffectiveCurve)
                {
                    // Process only Effective Curves.
                    if (e.ConsistentWith(sectionTracker))
                    {
                        sectionTracker.Add(e);
                    }
                    else
                    {
                        // This is a new section.
                        sectionTracker.ProcessAndClose();
                        section++;
                        e.Section = section;
                        // A curve that starts a section begins with a single-curve SOS range, and
                        // later curves may widen it.
                        e.SosLow = e.GetSingleCurveSos();
                        e.SosHigh = e.SosLow;
                        sectionTracker.Add(e);
                    }
                }
                else if (e.IsShortOrVeryShortStraight && e.CompositeLength >= 200)
                {
                    sectionTracker.ProcessAndClose();
                    section++;
                    e.Section = section;
                }

                if (e.IsLastNonTransElement)
                {
                    sectionTracker.ProcessAndClose();
                }
            }
            // Fills in unset section numbers from the last section seen. A value of 1 does not
            // update the running number.
            int sect = 1;
            foreach (var e in this)
            {
                if (e.Section > 1)
                {
                    sect = e.Section;
                }
                else
                {
                    e.Section = sect;
                }
            }
        }

        /// <summary>
        /// When SosLow and SosHigh differ, the SOS is chosen from the previous section's SOS. If
        /// that lies inside the range, Sos is not changed.
        /// </summary>
        public void AssignSosValues()
        {
            foreach (var e in this)
            {
                if (e.IsEffectiveCurve)
                {
                    // assign Sos[]
                    if (Utils.Equals(e.SosLow, e.SosHigh))
                    {
                        e.Sos = e.SosLow;
                    }
                    else if (e.PreviousSectionSos < e.SosLow)
                    {
                        e.Sos = e.SosLow;
                        e.NotifyRule(13, "SOS rising so applied SOS of lower curve range.");
                    }
                    else if (e.PreviousSectionSos > e.SosHigh)
                    {
                        e.Sos = e.SosHigh;
                        e.NotifyRule(14, "SOS falling so applied SOS of higher curve range.");
                    }
                }
            }

            // Applying single curve sos to "shorts" that are in curve sections.
            foreach (var e in this)
            {
                if (e.IsShortOrVeryShortStraight && e.InCurveSection)
                {
                    // Takes the SOS of the first effective curve in the same section. It throws if
                    // that section has no such curve.
                    e.Sos = e.Owner.FirstOrDefault(e1 => e1.IsEffectiveCurve && e1.Section == e.Section).Sos;
                }
            }

            // Cap Sos at desired speed
            foreach (var e in this)
            {
                // The cap runs last so that it also limits the SOS copied onto short straights.
                if (e.Sos > e.DesiredSpeed)
                {
                    e.Sos = e.DesiredSpeed;
                    e.NotifyRule(19, "SOS capped at Desired Speed.");
                }
            }
        }

        public void AssignV85Values()
        {
            for (int i = 0; i < this.Count; i++)
            {
                Element e = this[i];
                if (!e.IsTransition)
                {
                    if (e.IsFirstNonTransElement)
                    {
                        // V85 carries from one non-transition element to the next, starting from
                        // the approach speed.
                        e.V85 = e.GetOutSpeed(this.ApproachSpeed);
                        e.V85Delta = Utils.Roundup(e.V85) - Utils.Roundup(this.ApproachSpeed);
                    }
                    else
                    {
                        e.V85 = e.GetOutSpeed(e.PreviousNonTransElement.V85);
                        e.V85Delta = Utils.Roundup(e.V85) - Utils.Roundup(e.PreviousNonTransElement.V85);
                    }
                }
            }
            // Transitions take the mean delta of their neighbours, so this pass must follow the
            // first.
            for (int i = 0; i < this.Count; i++)
            {
                Element e = this[i];
                if (e.IsTransition && e.PreviousElement != null && e.NextElement != null)
                {
                    e.V85Delta = (e.PreviousElement.V85Delta + e.NextElement.V85Delta) / 2.0;
                }
            }
        }

        /// <summary>
        /// Copies the sequence of elements to the clipboard in a tab delimited format that can be pasted in Excel or Notepad.
        /// </summary>
        public void CopyToClipboard()
        {
            if (this.Count == 0) return;

            StringBuilder sb = new StringBuilder();
            foreach (var e in this)
            {
                // Passes true only for the first element, which marks where header output goes.
                sb.AppendLine(e.ToTabDelimitedString(this.IndexOf(e) == 0));
            }

            Clipboard.SetText(sb.ToString());
        }

        public Element FindById(int elementId)
        {
            return this.FirstOrDefault(e => e.ElementID == elementId);
        }
        #endregion

        #region Private / Internal Methods

        /// <summary>
        /// Order matters: IDs, then chainages, then running chainages, all before speed results are
        /// reset.
        /// </summary>
        internal void Precalculate()
        {
            this.AssignElementIDs();
            this.AssignChainages();
            this.AssignRunningChainages();
            this.ResetSpeedResults();
        }

        /// <summary>
        /// Each step reads what the one before it produced: effective lengths feed LCS, sections
        /// feed SOS and V85, and the checks come last.
        /// </summary>
        internal void RecalculateSpeedResults()
        {
            this.DistributeTransitionLengths();
            this.AssignLcsValues();
            this.IdentifySections();
            this.AssignSosValues();
            this.ResectionShortStraights();
            this.AssignV85Values();
            this.ApplyDesignChecks();
        }

        private void AssignElementIDs()
        {
            if (this.IsReverseIndexed)
            {
                foreach (var e in this)
                {
                    // Reverse-indexed IDs count down, so the last list item gets ID 1.
                    e.ElementID = this.Count - this.IndexOf(e);
                }
            }
            else
            {
                foreach (var e in this)
                {
                    e.ElementID = this.IndexOf(e) + 1;
                }
            }
        }

        /// <summary>
        /// Resets the calculated speed results of all elements.
        /// </summary>
        private void ResetSpeedResults()
        {
            foreach (var e in this)
            {
                e.ResetSpeedResults();
            }
        }

        private void DistributeTransitionLengths()
        {
            double halfTransition = 0;
            foreach (var e in this)
            {
                // Effective lengths are reset.
                e.EffectiveLength = e.Length;
            }
            foreach (var e in this)
            {
                if (e.IsTransition)
                {
                    // Each neighbour gains half the transition, e.g. a 60 m transition adds 30 m
                    // to each side and keeps 0 itself.
                    halfTransition = e.Length / 2;
                    if (!e.IsFirstElement)
                    {
                        e.PreviousElement.EffectiveLength += halfTransition;
                        e.PreviousElement.NotifyRule(2, string.Format("{0:F1}m effective length gain from following transition.", halfTransition));
                    }
                    if (!e.IsLastElement)
                    {
                        e.NextElement.EffectiveLength += halfTransition;
                        e.NextElement.NotifyRule(1, string.Format("{0:F1}m effective length gain from previous transition.", halfTransition));
                    }
                    e.EffectiveLength = 0;
                }
            }
        }

        private void AssignLcsValues()
        {
            foreach (var e in this)
            {
                if (e.IsCurve)
                {
                    e.Lcs = e.GetLimitingCurveSpeed();
                }
            }
        }

        internal void DrawSchematic(Graphics graphics, int centerIndex)
        {
            // Elements from the centre onward are drawn forward. The state is then restored and
            // the x axis mirrored so that earlier elements draw leftward.
            var originalGraphicsState = graphics.Save();

            this.DrawingCenterIndex = centerIndex;
            var dottedLine = new Pen(Color.Black, 0);
            graphics.DrawLine(dottedLine, 0, -25, 0, 25);
            dottedLine.Dispose();
            for (int i = centerIndex; i < this.Count; i++)
            {
                this.ElementAt(i).Draw(graphics, false);
            }

            graphics.Restore(originalGraphicsState);

            graphics.ScaleTransform(-1, 1, MatrixOrder.Prepend);

            for (int i = centerIndex - 1; i > -1; i--)
            {
                this.ElementAt(i).Draw(graphics, true);
            }
        }

        internal void DrawSchematic(Graphics graphics)
        {
            this.DrawSchematic(graphics, this.GetMiddleLengthIndex());
        }

        internal Element GetHitElement(int x, int y)
        {
            foreach (var e in this)
            {
                if (e.HitRectangle.Contains(x, y))
                {
                    this.MouseHitElement = e;

                    // For elements at or past the centre, the next element is returned instead of
                    // the hit one.
                    if (e.Index >= this.DrawingCenterIndex)
                    {
                        return e.NextElement;
                    }
                    else
                    {
                        return e;
                    }
                }
            }
            this.MouseHitElement = null;
            return null;
        }

        private int GetMiddleLengthIndex()
        {
            // Assumes at least one element, since LastElement is null on an empty collection.
            double totalLength = this.LastElement.RunningChainage - this.StartChainage;
            double middleLength = totalLength / 2.0;

            foreach (var e in this)
            {
                if ((e.RunningChainage - this.StartChainage) > middleLength)
                {
                    return e.Index;
                }
            }
            return this.Count / 2;
        }

        /// <summary>
        /// Applies second part of overall design check 001 to move straights into following section.
        /// </summary>
        private void ResectionShortStraights()
        {
            foreach (var e in this)
            {
                // Stops the whole pass at the first element in the last curve section, so later
                // elements are never resectioned.
                if (e.InLastCurveSection)
                {
                    return;
                }

                // Falling SOS moves only very short straights, while rising SOS also moves short
                // ones.
                if (!e.IsFirstNonTransElement && e.IsSectionTerminator)
                {
                    if (e.IsVeryShortStraight && e.SosIsFalling)
                    {
                        e.Sos = e.FollowingSos;
                        e.Section++;
                        e.NotifyRule(20, "SOS falling so very short straight grouped with following section.");
                    }
                    else if (e.IsShortOrVeryShortStraight && e.SosIsRising)
                    {
                        e.Sos = e.FollowingSos;
                        e.Section++;
                        e.NotifyRule(21, "SOS rising so short/very short straight grouped with following section.");
                    }
                }
            }
        }

        /// <summary>
        /// Performs all checks that are relatively independent of other speed analysis algebra.
        /// </summary>
        private void ApplyDesignChecks()
        {
            foreach (var e in this)
            {
                // Transitions get no checks, and every other element gets the speed decrease
                // check.
                if (e.IsTransition)
                {
                    // No checks to be done on transitions.
                }
                else 
                {
                    if (e.IsCurve)
                    {
                        e.DesignCheckLcsExceeded();
                        e.DesignCheckCompoundCurveSpeedDecrease();
                        e.DesignCheckCurvePerception();
                        e.DesignCheckSuperDevelopmentLength();
                        e.DesignCheckAppearanceOfKink();
                    }
                    e.DesignCheckSpeedDecrease();
                }
            }
        }
        #endregion
    }
}
