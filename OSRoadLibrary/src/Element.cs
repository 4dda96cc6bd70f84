using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// Instances of this class store specific data about an individual Element. The Element can belong to either of the AB or BA ElementCollections.
    /// </summary>
    public class Element
    {
        private const float Pi = 3.1415927F;
        private const float Deg2Rad = 0.017453292F;

        /// <summary>
        /// Creates a new instance of Element using default field values.
        /// </summary>
        public Element()
        {
            this.StartChainage = double.NaN;
            this.EndChainage = double.NaN;
            this.Length = double.NaN;
            this.Remarks = string.Empty;
            this.DesignChecks = string.Empty;
            this.HitRectangle = default(Rectangle);
        }

        /// <summary>
        /// Creates a new instance of Element and assigns the corresponding field values as specified.
        /// </summary>
        public Element(ElementType elementType, double radius, double length, double startChainage, double endChainage, double desiredSpeed, double superelevation, string remarks)
        {
            this.ElementType = elementType;
            this.Radius = radius;
            this.Length = length;
            this.StartChainage = startChainage;
            this.EndChainage = endChainage;
            this.DesiredSpeed = desiredSpeed;
            this.Superelevation = superelevation;
            this.Remarks = remarks;
            this.DesignChecks = string.Empty;
            // A NaN argument means the value was not supplied; the explicit flags record this so
            // AssignChainagesAndLength can fill in the missing values later.
            this.HasExplicitStartChainage = !double.IsNaN(this.StartChainage);
            this.HasExplicitEndChainage = !double.IsNaN(this.EndChainage);
            this.HasExplicitLength = !double.IsNaN(this.Length);
        }

        /// <summary>
        /// Unique identifier for this Element. The ElementID is assigned by the owning ElementCollection when the ElementCollection is saved.
        /// </summary>
        [Column(ColumnVisibility.Visible, "Element\nID", "F0")]
        public int ElementID
        {
            get;
            internal set;
        }

        /// <summary>
        /// Describes the road type corresponding to this Element (Straight, Transition, Radius Left, or Radius Right).
        /// </summary>
        [Column(ColumnVisibility.Metric, "Element\nCode")]
        public string Code
        {
            get
            {
                switch (this.ElementType)
                {
                    case ElementType.Straight:
                        return "Straight";
                    case ElementType.Transition:
                        return "Transition";
                    case ElementType.CurveLeft:
                        return string.Format("R{0:F0}", this.Radius);
                    case ElementType.CurveRight:
                        return string.Format("R{0:F0}", this.Radius);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Describes the road type corresponding to this Element (Straight, Transition, Radius Left, or Radius Right) as an imperial unit value.
        /// </summary>
        [Column(ColumnVisibility.Imperial, "Element\nCode\n\n(ft)")]
        public string CodeImperial
        {
            get
            {
                switch (this.ElementType)
                {
                    case ElementType.Straight:
                        return "Straight";
                    case ElementType.Transition:
                        return "Transition";
                    case ElementType.CurveLeft:
                        return string.Format("R{0:F0}", this.RadiusImperial);
                    case ElementType.CurveRight:
                        return string.Format("R{0:F0}", this.RadiusImperial);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The chainage corresponding to the start or end of the Element is a key factor in accurately calculating the V85 path. During initial entry, or export, the StartChainage may not be specified, or zero, in which case the value is set automatically (when moving from AB to BA) based on the previous element's reference chainage and element Length. Additionally, during table input, the user can specify both the StartChainage and Length which may result in a differential between what EndChainage should be to align with the next element, and what it is in the imported table. This differential results from the roundup rule that is applied when displaying the EndChainage.
        /// </summary>
        [Column(ColumnVisibility.Metric, "Start\nChainage\n\n(m)", "USER")]
        public double StartChainage
        {
            get;
            set;
        }

        /// <summary>
        /// Converts the StartChainage from meters to feet, and vice versa.
        /// </summary>
        [Column(ColumnVisibility.Imperial, "Start\nChainage\n\n(ft)", "USER")]
        public double StartChainageImperial
        {
            get
            {
                return Utils.MetersToFeet(this.StartChainage);
            }
            set
            {
                this.StartChainage = Utils.FeetToMeters(value);
            }
        }

        /// <summary>
        /// The chainage corresponding to the start or end of the Element is a key factor in accurately calculating the V85 path. On export, the EndChainage is rounded up the nearest 10m. 
        /// </summary>
        [Column(ColumnVisibility.Metric, "End\nChainage\n\n(m)", "USER")]
        public double EndChainage
        {
            get;
            set;
        }

        /// <summary>
        /// Converts the EndChainage from meters to feet, and vice versa.
        /// </summary>
        [Column(ColumnVisibility.Imperial, "End\nChainage\n\n(ft)", "USER")]
        public double EndChainageImperial
        {
            get
            {
                return Utils.MetersToFeet(this.EndChainage);
            }
            set
            {
                this.EndChainage = Utils.FeetToMeters(value);
            }
        }

        /// <summary>
        /// The length of the Element influences the acceleration through Straight Elements. The total EffectiveLength of each Element between the think-steps defines the section and SOS. During initial entry, or export, the Length may not be specified, or zero, in which case the value is calculated automatically (when moving from AB to BA) as the difference between the previous element's reference chainage and the element's chainage.      
        /// </summary>
        [Column(ColumnVisibility.Metric, "Length\n\n\n(m)", "USER")]
        public double Length
        {
            get;
            set;
        }

        /// <summary>
        /// Converts the Length from meters to feet, and vice versa.
        /// </summary>
        [Column(ColumnVisibility.Imperial, "Length\n\n\n(ft)", "USER")]
        public double LengthImperial
        {
            get
            {
                return Utils.MetersToFeet(this.Length);
            }
            set
            {
                this.Length = Utils.FeetToMeters(value);
            }
        }

        /// <summary>
        /// The chainage progressively increments at the user-specified value. This progressive value should closely reflect the unwrapped bitumen in-field distance, adjacent to the geometric model center-line, and between design checks.
        /// </summary>
        [Column(ColumnVisibility.Visible, "Running\nChainage\n\n(m)", "USER")]
        public double RunningChainage
        {
            get;
            internal set;
        }

        /// <summary>
        /// The EffectiveLength uses the Length for Elements that are Straights or CurveLeft/CurveRight with Radius greater than 600. The EffectiveLength is always zero for Transitions, and uses an internal calculated value for Radius 600 and under.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public double EffectiveLength
        {
            get;
            internal set;
        }

        /// <summary>
        /// Corresponds to the consistent superelevation of the road across the transition, curve, or straight for a given element. 
        /// </summary>
        [Column(ColumnVisibility.Visible, "Super\nElevation\n\n(%)", "F1")]
        public double Superelevation
        {
            get;
            set;
        }

        /// <summary>
        /// The assessed Desired Speed of the element to be assessed. The V85 will not exceed the Desired Speed.
        /// </summary>
        [Column(ColumnVisibility.Visible, "Desired\nSpeed\n\n(km/h)", "F0")]
        public double DesiredSpeed
        {
            get;
            set;
        }

        /// <summary>
        /// The Section corresponds to a continuous change of speeds of 10km/h between the Element's SOS and the following Element's SOS. 
        /// </summary>
        [Column(ColumnVisibility.Visible, "Sect/SOS\n\n\n(No/km/h)")]
        public string SectionAndSos
        {
            get
            {
                string sosPart = "-";

                // A zero Sos displays as "-", while elements that are neither effective straights
                // nor effective curves, such as transitions, show nothing.
                if (this.Sos > 0)
                {
                    sosPart = this.Sos.ToString("F0");
                }

                if ((this.IsEffectiveStraight || this.IsEffectiveCurve))
                {
                    return string.Format("{0} / {1}", this.Section.ToString().PadLeft(5, ' '), sosPart);
                }

                return string.Empty;
            }
        }
    
        /// <summary>
        /// The operating speed where the Element departs from the end of the Element. This is largely influenced by the Element's Length, and the preceeding Element's accerlation or deceleration characteristic.
        /// </summary>
        [Column(ColumnVisibility.Visible, "V85\n\n\n(km/h)", "F0")]
        public double V85
        {
            get;
            internal set;
        }

        /// <summary>
        /// The difference in speed between the preceding and the current Element.
        /// </summary>
        [Column(ColumnVisibility.Visible, "Delta\nV85\n\n(km/h)", "F0")]
        public double V85Delta
        {
            get;
            internal set;
        }

        /// <summary>
        /// The minimum friction coefficient required for safe alignment based on the predicted V85 and the curve radius.
        /// </summary>
        [Column(ColumnVisibility.Visible, "Side\nFriction", "F2")]
        public double SideFriction
        {
            get
            {
                if (this.IsCurve)
                {
                    if (this.V85 > 0)
                    {
                        // Side friction is V²/(127R) - e/100. For example, V85 80, R 300 and 6%
                        // give about 0.108.
                        return Math.Pow(this.V85, 2) / (127 * this.Radius) - (this.Superelevation / 100);
                    }
                    else
                    {
                        return 0;
                    }
                }

                return 0;
            }
        }
    
        /// <summary>
        /// The limiting curve speed (LCS) applicable to curves using the Lateral Friction Coefficient.  
        /// </summary>
        [Column(ColumnVisibility.Visible, "LCS\n\n\n(km/h)", "F0")]
        public double Lcs
        {
            get;
            internal set;
        }

        /// <summary>
        /// The nature of this property is that it progressively captures the rules applied to V85 calculation.
        /// </summary>
        public string AppliedRules
        {
            get;
            internal set;
        }

        /// <summary>
        /// The nature of this property is that it progressively captures the detail of rules applied to V85 calculation.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public string AppliedRulesDetail
        {
            get;
            internal set;
        }

        /// <summary>
        /// The nature of this property is that it progressively captures the design checks.
        /// </summary>
        public string DesignChecks
        {
            get;
            internal set;
        }

        /// <summary>
        /// The nature of this property is that it progressively captures the details of design checks.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public string DesignChecksDetail
        {
            get;
            internal set;
        }

        /// <summary>
        /// The detail of remarks for this Element.
        /// </summary>
        public string Remarks
        {
            get;
            set;
        }

        /// <summary>
        /// The size of the radius of the circle (in meters) formed by this curve. A value of zero is appropriate for straight elements and transitions.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public double Radius
        {
            get;
            set;
        }

        /// <summary>
        /// Converts the Radius from meters to feet, and vice versa.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public double RadiusImperial
        {
            get
            {
                return Utils.MetersToFeet(this.Radius);
            }
            set
            {
                this.Radius = Utils.FeetToMeters(value);
            }
        }

        /// <summary>
        /// An unique identifier of the sections within the collection. Most importantly the Section relates the StandardOperatingSpeed to the following Element's StandardOperatingSpeed; providing that change is within a range of 10km/h between think-steps.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public int Section
        {
            get;
            set;
        }

        /// <summary>
        /// The Section Operational Speed (SOS) can be seen either as the recommended or model high speed point at the end of a section (ignoring climbing / grade lanes, and assuming good weather). 
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public double Sos
        {
            get;
            set;
        }

        /// <summary>
        /// Describes the ElementType (Straight, Transition, CurveLeft, or CurveRight).
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public ElementType ElementType
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if this Element is a Straight.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool IsStraight
        {
            get
            {
                return this.ElementType == ElementType.Straight;
            }
        }

        /// <summary>
        /// Returns true if this Element is a Curve (CurveLeft or CurveRight).
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool IsCurve
        {
            get
            {
                return this.ElementType == ElementType.CurveLeft || this.ElementType == ElementType.CurveRight;
            }
        }

        /// <summary>
        /// Returns true if this Element is a Transition.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool IsTransition
        {
            get
            {
                return this.ElementType == ElementType.Transition;
            }
        }

        /// <summary>
        /// When true, indicates that the StartChainage was explicitly set by the user, or import.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool HasExplicitStartChainage { get; set; }

        /// <summary>
        /// When true, indicates that the EndChainage was explicitly set by the user, or import.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool HasExplicitEndChainage { get; set; }

        /// <summary>
        /// When true, indicates that the Length was explicitly set by the user, or import.
        /// </summary>
        [Column(ColumnVisibility.Hidden)]
        public bool HasExplicitLength { get; set; }

        /// <summary>
        /// Returns true if this Element is the first element in the Owning collection.
        /// </summary>
        internal bool IsFirstElement
        {
            get
            {
                // Owner must be set for every collection-relative property; with a null Owner
                // these throw.
                return this == this.Owner.First();
            }
        }

        /// <summary>
        /// Returns true if this Element is the first non transition element in the Owning collection.
        /// </summary>
        internal bool IsFirstNonTransElement
        {
            get
            {
                return this == this.Owner.FirstOrDefault(e => !e.IsTransition);
            }
        }

        /// <summary>
        /// Returns true if this Element is the last curve section in the Owning collection.
        /// </summary>
        internal bool InLastCurveSection
        {
            get
            {
                if (this.InCurveSection)
                {
                    // The last curve section is the one with the highest Section number in the
                    // whole owner, whether or not later sections are curves.
                    return this.Section == this.Owner.Max(e => e.Section);
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true if this Element is in any curve section in the Owning collection.
        /// </summary>
        internal bool InCurveSection
        {
            get
            {
                return this.Owner.Count(e => e.Section == this.Section && e.IsEffectiveCurve) >= 1;
            }
        }

        /// <summary>
        /// Returns true if this Element is in a multi-curve section in the Owning collection.
        /// </summary>
        internal bool InMultiCurveSection
        {
            get
            {
                return this.Owner.Count(e => e.Section == this.Section && e.IsEffectiveCurve) > 1;
            }
        }
     
        /// <summary>
        /// Approach Speed is the V85 of the previous element.
        /// </summary>
        internal double ApproachSpeed
        {
            get
            {
                if (this.IsTransition)
                {
                    return 0;
                }

                // The first non-transition element takes its approach speed from the collection
                // rather than from a previous element.
                if (this.IsFirstNonTransElement)
                {
                    return this.Owner.ApproachSpeed;
                }

                return this.PreviousNonTransElement.V85;
            }
        }

        /// <summary>
        /// Returns the sum of EffectiveLength for all straight elements that follow this element until the next non-straight element (ignoring transitions).
        /// </summary>
        internal double CompositeLength
        {
            get
            {
                if (this.IsEffectiveCurve)
                {
                    return 0;
                }

                if (this.PreviousNonTransElement != null && this.PreviousNonTransElement.IsEffectiveStraight)
                {
                    return 0;
                }

                // FindAll includes this element and then stops at the first non-straight, so only
                // the first straight of a run reports the summed length; later straights return 0
                // above.
                var followingStraights = this.Owner.FindAll(e => e.Index >= this.Index && !e.IsTransition).TakeWhile(e => e.IsEffectiveStraight);
                return followingStraights.Sum(e => e.EffectiveLength);
            }
        }

        /// <summary>
        /// Returns the Sos of the previous element; ignoring transitions, where the Sos does not carry over.
        /// </summary>
        internal double PreviousSos
        {
            get
            {
                double sos = 0;
                // Takes the last effective curve in this or an earlier section, so a curve in the
                // current section counts as previous.
                Element prev = this.Owner.LastOrDefault(e => e.IsEffectiveCurve && !(e.Section > this.Section));

                if (prev != null)
                {
                    sos = prev.Sos;
                }
                else
                {
                    sos = this.Owner.ApproachSpeed;
                }

                return sos;
            }
        }

        /// <summary>
        /// Returns the Sos of the following element; ignoring transitions.
        /// </summary>
        internal double FollowingSos
        {
            get
            {
                Element followingCurve = this.Owner.FirstOrDefault(e => e.IsEffectiveCurve && e.Section > this.Section);
                if (followingCurve != null)
                {
                    return followingCurve.Sos;
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns the Sos of the previous section. 
        /// </summary>
        internal double PreviousSectionSos
        {
            get
            {
                double sos = 0;
                Element previousCurve = this.Owner.LastOrDefault(e => e.IsEffectiveCurve && e.Section < this.Section);

                if (previousCurve != null)
                {
                    sos = previousCurve.Sos;
                }
                else
                {
                    sos = this.Owner.ApproachSpeed;
                }

                return sos;
            }
        }

        /// <summary>
        /// The Low Section Operating Speed of an Element with defined variations for multi-curve sections.
        /// </summary>
        internal double SosLow
        {
            get;
            set;
        }

        /// <summary>
        /// The High Section Operating Speed of an Element with defined variations for multi-curve sections.
        /// </summary>
        internal double SosHigh
        {
            get;
            set;
        }

        /// <summary>
        /// Returns whether the Element is the last element in the Owning collection.
        /// </summary>
        internal bool IsLastElement
        {
            get
            {
                return this == this.Owner.Last();
            }
        }

        /// <summary>
        /// Returns whether the Element is the last non transition element in the Owning collection.
        /// </summary>
        internal bool IsLastNonTransElement
        {
            get
            {
                return this == this.Owner.LastOrDefault(e => !e.IsTransition);
            }
        }

        /// <summary>
        /// Returns the next element in the Owning collection, or null if this is the last one.
        /// </summary>
        internal Element NextElement
        {
            get
            {
                return this.Owner.FirstOrDefault(e => e.Index > this.Index);
            }
        }

        /// <summary>
        /// Returns the next non transition element in the Owning collection, or null if this is the last one.
        /// </summary>
        internal Element NextNonTransElement
        {
            get
            {
                return this.Owner.FirstOrDefault(e => e.Index > this.Index && !e.IsTransition);
            }
        }

        /// <summary>
        /// Returns the preceeding element in the Owning collection, or null if this is the first one.
        /// </summary>
        internal Element PreviousElement
        {
            get
            {
                return this.Owner.LastOrDefault(e => e.Index < this.Index);
            }
        }

        /// <summary>
        /// Returns the preceeding non transition element in the Owning collection, or null if this is the first one.
        /// </summary>
        internal Element PreviousNonTransElement
        {
            get
            {
                return this.Owner.LastOrDefault(e => e.Index < this.Index && !e.IsTransition);
            }
        }

        /// <summary>
        /// An effective curve (Element must be a curve) is one with a Radius of 600m or less.
        /// </summary>
        internal bool IsEffectiveCurve
        {
            get
            {
                return this.IsCurve && this.Radius <= 600;
            }
        }

        /// <summary>
        /// An effective straight (Element must be a straight or a curve) is one with a Radius of greater than 600m.
        /// </summary>
        internal bool IsEffectiveStraight
        {
            get
            {
                return IsStraight || (IsCurve && Radius > 600);
            }
        }

        /// <summary>
        /// Returns true if this element is a straight with a length of 200+.
        /// </summary>
        internal bool IsLongStraight
        {
            get
            {
                return this.IsStraight && this.EffectiveLength >= 200;
            }
        }

        /// <summary>
        /// Returns true if this element is a straight with a length between 75 inclusive and 200m.
        /// </summary>
        internal bool IsShortStraight
        {
            get
            {
                return this.IsStraight && this.EffectiveLength >= 75 && this.EffectiveLength < 200;
            }
        }

        /// <summary>
        /// Returns true if this element is a straight with a length between 0 and 75m.
        /// </summary>
        internal bool IsVeryShortStraight
        {
            get
            {
                return this.IsStraight && this.EffectiveLength < 75;
            }
        }

        /// <summary>
        /// Returns true if this element is a straight with a length between 0 and 200m.
        /// </summary>
        internal bool IsShortOrVeryShortStraight
        {
            get
            {
                return this.IsStraight && this.EffectiveLength < 200;
            }
        }

        /// <summary>
        /// A pseudo straight (Element must be a curve) is one with a Radius greater than 600m.
        /// </summary>
        internal bool IsPseudoStraight
        {
            get
            {
                return IsCurve && Radius > 600;
            }
        }

        /// <summary>
        /// Returns true if this element is a curve with a radius between 45m and 55m.
        /// </summary>
        internal bool IsTightCurve
        {
            get
            {
                return this.IsCurve && this.Radius < 55 && this.Radius >= 45;
            }
        }

        /// <summary>
        /// Returns true if this element is a curve with a radius less than 45m.
        /// </summary>
        internal bool IsVeryTightCurve
        {
            get
            {
                return this.IsCurve && this.Radius < 45;
            }
        }

        /// <summary>
        /// Compares the SOS of the next Element to the SOS of this Element, and returns true if the next SOS is higher.
        /// </summary>
        internal bool SosIsRising
        {
            get
            {
                // Equal SOS values count as rising, so SosIsRising and SosIsFalling are exact
                // complements.
                return this.FollowingSos >= this.PreviousSos;
            }
        }

        /// <summary>
        /// Compares the SOS of the next Element to the SOS of this Element, and returns true if the next SOS is lower.
        /// </summary>
        internal bool SosIsFalling
        {
            get
            {
                return this.FollowingSos < this.PreviousSos;
            }
        }

        /// <summary>
        /// Returns true if this element is the last element of its associated section in the owning ElementCollection.
        /// </summary>
        internal bool IsSectionTerminator
        {
            get
            {
                return this.Owner.LastOrDefault(e => !e.IsTransition && e.Section == this.Section) == this;
            }
        }

        /// <summary>
        /// Gets the rendered X offset in case it is needed by the owning ElementCollection container.
        /// </summary>
        internal float EndX { get; private set; }

        /// <summary>
        /// Gets the rendered Y offset in case it is needed by the owning ElementCollection container.
        /// </summary>
        internal float EndY { get; private set; }

        /// <summary>
        /// When set to anything other than null, indicates that this Element is hooked up to an ElementCollection.
        /// </summary>
        internal ElementCollection Owner { get; set; }

        /// <summary>
        /// Gets the Element's current 0-based index within the owning collection. Not meant to be used outside of a render context.
        /// </summary>
        internal int Index
        {
            get
            {
                return this.Owner.IndexOf(this);
            }
        }

        /// <summary>
        /// Gets the Element's Mouse HitRectangle for the most recent render. Not meant to be used outside of a render context.
        /// </summary>
        internal Rectangle HitRectangle { get; private set; }

        private float RadiusF
        {
            get
            {
                return (float)this.Radius;
            }
        }

        private float LengthF
        {
            get
            {
                return (float)this.Length;
            }
        }

        private float SweepAngle
        {
            get
            {
                if (this.ElementType == ElementType.CurveRight)
                {
                    // Sweep in degrees is 180·L/(π·R); right curves are positive and left curves
                    // negative. For example, L 100 and R 200 give about 28.6°.
                    return (180 * this.LengthF) / (Pi * this.RadiusF);
                }
                else if (this.ElementType == ElementType.CurveLeft)
                {
                    return (-180 * this.LengthF) / (Pi * this.RadiusF);
                }

                return 0;
            }
        }

        private float SweepAngleRadians
        {
            get
            {
                return this.SweepAngle * Deg2Rad;
            }
        }
    
        /// <summary>
        /// Copies all fuctionally meaningful design data propertis from the current Element to the destination.
        /// </summary>
        public void CopyDataPropertiesTo(Element destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            destination.ElementType = this.ElementType;
            destination.Radius = this.Radius;
            destination.Length = this.Length;
            destination.StartChainage = this.StartChainage;
            destination.EndChainage = this.EndChainage;
            destination.DesiredSpeed = this.DesiredSpeed;
            destination.Superelevation = this.Superelevation;
            destination.Remarks = this.Remarks;
            destination.HasExplicitLength = this.HasExplicitLength;
            destination.HasExplicitStartChainage = this.HasExplicitStartChainage;
            destination.HasExplicitEndChainage = this.HasExplicitEndChainage;
        }

        /// <summary>
        /// Compares the current Element's functionally meaningful design data properties to the target, and returns true if different. 
        /// </summary>
        public bool DataPropertiesDifferFrom(Element target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (!object.Equals(target.ElementType, this.ElementType))
            {
                return true;
            }

            // Doubles are compared through Utils.Equals rather than ==, which matters because NaN
            // chainages from the default constructor never equal themselves under ==.
            if (!Utils.Equals(target.Radius, this.Radius))
            {
                return true;
            }

            if (!Utils.Equals(target.Length, this.Length))
            {
                return true;
            }

            if (!Utils.Equals(target.StartChainage, this.StartChainage))
            {
                return true;
            }

            if (!Utils.Equals(target.EndChainage, this.EndChainage))
            {
                return true;
            }

            if (!Utils.Equals(target.DesiredSpeed, this.DesiredSpeed))
            {
                return true;
            }

            if (!Utils.Equals(target.Superelevation, this.Superelevation))
            {
                return true;
            }

            if (!object.Equals(target.HasExplicitLength, this.HasExplicitLength))
            {
                return true;
            }

            if (!object.Equals(target.HasExplicitStartChainage, this.HasExplicitStartChainage))
            {
                return true;
            }

            if (!object.Equals(target.HasExplicitEndChainage, this.HasExplicitEndChainage))
            {
                return true;
            }

            // Remarks is compared by value with CompareTo, so this throws if target.Remarks is
            // null.
            if (target.Remarks.CompareTo(this.Remarks) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the current state of the Element in string form, using debug oriented descriptive data properties.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}:{1}, ", "ElementID", this.ElementID);
            sb.AppendFormat("{0}:{1}, ", "Code", this.Code);
            sb.AppendFormat("{0}:{1:F1}, ", "Length", this.Length);
            sb.AppendFormat("{0}:{1}, ", "Section", this.Section);
            sb.AppendFormat("{0}:{1:F1}, ", "SOS", this.Sos);
            sb.AppendFormat("{0}:{1:F1}, ", "V85", this.V85);
            sb.AppendFormat("{0}:{1:F1}", "LCS", this.Lcs);

            return sb.ToString();
        }

        /// <summary>
        /// Resets transient speed results.
        /// </summary>
        internal void ResetSpeedResults()
        {
            this.EffectiveLength = 0;
            this.Section = 0;
            this.Sos = 0;
            this.SosHigh = 0;
            this.SosLow = 0;
            this.V85 = 0;
            this.V85Delta = 0;
            this.Lcs = 0;
            this.AppliedRules = string.Empty;
            this.AppliedRulesDetail = string.Empty;
            this.DesignChecks = string.Empty;
            this.DesignChecksDetail = string.Empty;
        }

        /// <summary>
        /// Returns the current Element's properties in tab-delimited form.
        /// </summary>
        internal string ToTabDelimitedString(bool includeNames)
        {
            StringBuilder sb = new StringBuilder();
            // Non-public properties are included, so internal navigation properties such as Index
            // and NextElement are evaluated; a getter that throws is caught below and written as
            // an empty field.
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (includeNames)
            {
                foreach (PropertyInfo prop in properties)
                {
                    // The same filter is used for the header and value rows, so both rows must be
                    // changed together to keep the columns aligned.
                    if (!prop.Name.Contains("Owner") && !prop.Name.Contains("Imperial") && prop.Name != "Remarks" && prop.Name != "AppliedRulesDetail" && prop.Name != "DesignChecksDetail")
                    {
                        sb.AppendFormat("{0}\t", prop.Name);
                    }
                }

                sb.AppendLine();
            }

            foreach (PropertyInfo prop in properties)
            {
                if (!prop.Name.Contains("Owner") && !prop.Name.Contains("Imperial") && prop.Name != "Remarks" && prop.Name != "AppliedRulesDetail" && prop.Name != "DesignChecksDetail")
                {
                    try
                    {
                        sb.AppendFormat("{0}\t", prop.GetValue(this, null));
                    }
                    catch (TargetInvocationException)
                    {
                        sb.Append("\t");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Appends a new rule identifier to the AppliedRules, and a corresponding rule identifier and detail to the AppliedRulesDetail.
        /// </summary>
        internal void NotifyRule(int ruleNumber, string detail)
        {
            // Rule numbers are zero-padded to two digits, so [05] and [50] cannot be confused when
            // checking Contains.
            string ri = string.Format("[{0:00}]", ruleNumber);

            if (string.IsNullOrEmpty(this.AppliedRules))
            {
                this.AppliedRules = ri;
                this.AppliedRulesDetail = string.Format("{0} {1}", ri, detail);
            }
            else
            {
                this.AppliedRules += ri;
                this.AppliedRulesDetail += string.Format("\r\n{0} {1}", ri, detail);
            }
        }

        /// <summary>
        /// Appends the specified detail to the identfied rule number in the AppliedRulesDetail.
        /// </summary>
        /// <param name="ruleNumber"></param>
        /// <param name="detail"></param>
        internal void AppendRule(int ruleNumber, string detail)
        {
            string ri = string.Format("[{0:00}]", ruleNumber);

            // AppendRule must follow a NotifyRule with the same number on this element; otherwise
            // it throws.
            if (string.IsNullOrEmpty(this.AppliedRules) || !this.AppliedRules.Contains(ri))
            {
                throw new InvalidOperationException("Attempting to append to a rule that does not exist in the applied rules.");
            }

            // LastIndexOf targets the most recent occurrence of the rule, since the same rule
            // number can be notified more than once on one element.
            int x = this.AppliedRulesDetail.LastIndexOf(ri);
            // Detail is inserted before the line break that ends that rule's entry, or appended
            // when it is the final entry.
            int nl = this.AppliedRulesDetail.IndexOf("\r", x);

            if (nl == -1)
            {
                this.AppliedRulesDetail += string.Format(" {0}", detail);
            }
            else
            {
                this.AppliedRulesDetail = this.AppliedRulesDetail.Insert(nl, string.Format(" {0}", detail));
            }
        }

        /// <summary>
        /// Appends a new design check identifier to the DesignChecks, and a corresponding rule identifier and check detail to the DesignChecksDetail.
        /// </summary>
        internal void NotifyDesignCheck(int checkNumber, string detail)
        {
            string ci = string.Format("[{0:00}]", checkNumber);

            if (string.IsNullOrEmpty(this.DesignChecks))
            {
                this.DesignChecks = ci;
                this.DesignChecksDetail = string.Format("{0} {1}", ci, detail);
            }
            else
            {
                this.DesignChecks += ci;
                this.DesignChecksDetail += string.Format("\r\n{0} {1}", ci, detail);
            }
        }

        /// <summary>
        /// Establishes the Section Operating Speed (Recommended), based on the Element's radius. (SOS)
        /// </summary>
        internal double GetSingleCurveSos()
        {
            // Radii under 55m bypass the table and take the LCS directly, so Lcs must already be
            // set before this is called or the result is zero.
            if (this.IsVeryTightCurve || this.IsTightCurve)
            {
                return this.Lcs;
            }

            // SOS and LCS speeds are in intervals of 10, populate these values via the roundup method
            for (int i = 0; i < Table.Sos.GetLength(0) - 1; i++)
            {
                // Reads row i + 1, so the loop stops one row short of the end; a radius at or
                // beyond the final table radius reaches the InvalidDataException below.
                if (this.Radius >= Table.Sos[i, 2] && this.Radius < Table.Sos[i + 1, 2])
                {
                    // The radius matches a SOS radius exactly, use the matching SOS,
                    if (Utils.Equals(this.Radius, Table.Sos[i, 2]))
                    {
                        return Table.Sos[i, 3];
                    }

                    double sos_low = Table.Sos[i, 3];
                    double sos_high = Table.Sos[i + 1, 3];
                    double rad_low = Table.Sos[i, 2];
                    double rad_high = Table.Sos[i + 1, 2];
                    // Between two table rows the speed is interpolated linearly on radius and then
                    // rounded up to the next step. For example, rows at radius 100 and 150 with
                    // SOS 50 and 60 give 55 for radius 125 before rounding.
                    double interpolatedSpeed = Utils.Interpolate(sos_low, sos_high, rad_low, rad_high, this.Radius);

                    return Utils.Roundup(interpolatedSpeed);
                }
            }

            string message = string.Format("Error calling Element.GetSingleCurveSos(): (ElementID {0}).Radius = {1} is out of bounds.", this.ElementID, this.Radius);
            throw new System.IO.InvalidDataException(message);
        }

        /// <summary>
        /// Returns the Element's limiting curve speed by consulting the model, or returns zero for straight elements.
        /// </summary>
        internal double GetLimitingCurveSpeed()
        {
            if (this.IsTransition || this.IsStraight)
            {
                return 0;
            }

            return Model.LookupLimitingCurveSpeed(this.Radius, this.Superelevation);
        }

        /// <summary>
        /// Computes and sets the StartChainage, EndChainage and Length for the Element, only if indicated to do so. 
        /// </summary>
        /// <param name="prevEndChainage">The chainage that marks the End-Side or high end, of the preceeding Element.</param>
        internal void AssignChainagesAndLengthAB(double prevEndChainage)
        {
            if (this.Owner.Direction != Direction.AB)
            {
                throw new InvalidOperationException("Element is not a member of the AB collection");
            }

            // Each branch fills the one value that was not given and clears its explicit flag, so
            // a second pass sees only the values the user supplied. With fewer than two known
            // values, the previous end chainage is used as the start.
            if (this.HasExplicitStartChainage && this.HasExplicitEndChainage)
            {
                // Abs keeps Length positive even if the two chainages were entered in reverse
                // order.
                this.Length = Math.Abs(this.EndChainage - this.StartChainage);
                this.HasExplicitLength = false;
            }
            else if (this.HasExplicitEndChainage && this.HasExplicitLength)
            {
                this.StartChainage = this.EndChainage - this.Length;
                this.HasExplicitStartChainage = false;
            }
            else if (this.HasExplicitStartChainage && this.HasExplicitLength)
            {
                this.EndChainage = this.StartChainage + this.Length;
                this.HasExplicitEndChainage = false;
            }
            else if (this.HasExplicitLength)
            {
                this.StartChainage = prevEndChainage;
                this.EndChainage = this.StartChainage + this.Length;
                this.HasExplicitStartChainage = false;
                this.HasExplicitEndChainage = false;
            }
            else if (this.HasExplicitEndChainage)
            {
                this.StartChainage = prevEndChainage;
                this.Length = this.EndChainage - this.StartChainage;
                this.HasExplicitStartChainage = false;
                this.HasExplicitLength = false;
            }
        }

        /// <summary>
        /// Computes and sets the StartChainage, EndChainage and Length for the Element, only if indicated to do so. 
        /// </summary>
        /// <param name="prevStartChainage">The chainage that marks the Start-Side or low end, of the preceeding Element.</param>
        internal void AssignChainagesAndLengthBA(double prevStartChainage)
        {
            if (this.Owner.Direction != Direction.BA)
            {
                throw new InvalidOperationException("Element is not a member of the BA collection");
            }

            // In BA the chainages run downward: StartChainage is the high end, so EndChainage =
            // StartChainage - Length. For example, start 500 and length 120 give end 380.
            if (this.HasExplicitStartChainage && this.HasExplicitEndChainage)
            {
                this.Length = Math.Abs(this.StartChainage - this.EndChainage);
                this.HasExplicitLength = false;
            }
            else if (this.HasExplicitEndChainage && this.HasExplicitLength)
            {
                this.StartChainage = this.EndChainage + this.Length;
                this.HasExplicitStartChainage = false;
            }
            else if (this.HasExplicitStartChainage && this.HasExplicitLength)
            {
                this.EndChainage = this.StartChainage - this.Length;
                this.HasExplicitEndChainage = false;
            }
            else if (this.HasExplicitLength)
            {
                // The previous BA element's start chainage becomes this element's end chainage,
                // because the collection is walked against increasing chainage.
                this.EndChainage = prevStartChainage;
                this.StartChainage = this.EndChainage + this.Length;
                this.HasExplicitStartChainage = false;
                this.HasExplicitEndChainage = false;
            }
            else if (this.HasExplicitEndChainage)
            {
                // This branch takes the previous start as this element's start, unlike the
                // length-only branch above, so Length comes from prevStartChainage minus
                // EndChainage.
                this.StartChainage = prevStartChainage;
                this.Length = this.StartChainage - this.EndChainage;
                this.HasExplicitStartChainage = false;
                this.HasExplicitLength = false;
            }
        }

        /// <summary>
        /// Calculates the speed at the end of the current element based on the speed entering the element.
        /// </summary>
        internal double GetOutSpeed(double inSpeed)
        {
            if (this.IsEffectiveCurve)
            {
                return this.GetCurveOutSpeed(inSpeed);
            }

            if (this.IsEffectiveStraight)
            {
                return this.GetStraightOutSpeed(inSpeed);
            }

            // Transition; remain static
            return inSpeed;
        }

        /// <summary>
        /// Returns true if this curve element is considered to be consistent with the stats in the shared accumulator by populating the SosLow and SosHigh properties accordingly. Malformed elements will be encapsulated in the first element of the accumulator.
        /// </summary>
        internal bool ConsistentWith(SectionCurveCollection accumulator)
        {
            // Very tight curves join only an accumulator that already has one; other effective
            // curves join only when the accumulator gives a positive multi-curve low SOS.
            bool addElement = false;

            if (this.IsVeryTightCurve)
            {
                if (accumulator.HasVeryTightCurve)
                {
                    // Add all very tight curve element to a pool. Pool is cleared on PopulateMultiCurveElement since VeryTightCurves are not sosHigh or sosLow qualified.
                    addElement = true;
                }
            }
            else if (this.IsEffectiveCurve && accumulator.Count > 0)
            {
                // Need check in accumulator to verify if it's part of multi curve section
                int mccSosLow = accumulator.GetMultiCurveSosLow(this);
                if (mccSosLow > 0)
                {
                    this.SosLow = mccSosLow;
                    this.SosHigh = accumulator.GetMultiCurveSosHigh(this);
                    addElement = true;
                }
            }

            return addElement;
        }

        /// <summary>
        /// Renders an Element visualisation to the specified graphics surface.
        /// </summary>
        internal void Draw(Graphics graphics, bool flip)
        {
            Pen redCurvePen = new Pen(Color.Red, 0F);
            Pen blueStraightPen = new Pen(Color.Blue, 0F);
            Pen magentaTransitionPen = new Pen(Color.Magenta, 0F);
            StringFormat elementIDFormat = new StringFormat();
            elementIDFormat.Alignment = StringAlignment.Near;
            elementIDFormat.LineAlignment = StringAlignment.Near;
            Font labelFont = new Font("Arial", 30F);

            switch (this.ElementType)
            {
                case ElementType.Straight:
                    this.DrawStraight(graphics, blueStraightPen, labelFont, Brushes.Black, elementIDFormat, flip);
                    break;
                case ElementType.Transition:
                    this.DrawTransition(graphics, magentaTransitionPen, labelFont, Brushes.Black, elementIDFormat, flip);
                    break;
                case ElementType.CurveLeft:
                    this.DrawCurveLeft(graphics, redCurvePen, labelFont, Brushes.Black, elementIDFormat, flip);
                    break;
                case ElementType.CurveRight:
                    this.DrawCurveRight(graphics, redCurvePen, labelFont, Brushes.Black, elementIDFormat, flip);
                    break;
                default:
                    break;
            }

            // No marker is drawn on the last element, so a hover marker only appears at a joint
            // between elements.
            if (this.Owner.MouseHitElement == this && !this.IsLastElement)
            {
                // Draw the hot tracking marker at the end of the element
                SolidBrush b = new SolidBrush(Color.FromArgb(100, 0, 0, 0));
                graphics.FillRectangle(b, -20, -20, 40, 40);
                graphics.DrawRectangle(Pens.Black, -20, -20, 40, 40);
                b.Dispose();
            }

            // The current transform offset is where the element ends; the owner reads EndX/EndY
            // after each element to continue the chain.
            this.EndX = graphics.Transform.OffsetX;
            this.EndY = graphics.Transform.OffsetY;

            // Calculate size of the hit rectangle
            float x = Math.Abs(graphics.Transform.Elements[0]);
            float y = graphics.Transform.Elements[1];
            float hit = (40 * x) + (40 * Math.Abs(y));

            this.HitRectangle = new Rectangle((int)this.EndX - (int)(hit / 2), (int)this.EndY - (int)(hit / 2), (int)hit, (int)hit);

            redCurvePen.Dispose();
            blueStraightPen.Dispose();
            magentaTransitionPen.Dispose();
            elementIDFormat.Dispose();
            labelFont.Dispose();
        }

        #region design checks (spatial comparators)

        internal void DesignCheckLcsExceeded()
        {
            if (this.IsCurve && this.Lcs > 0 && this.V85 > this.Lcs)
            {
                this.NotifyDesignCheck(1, "DANGER – V85 exceeds LCS.");
            }
        }

        internal void DesignCheckCompoundCurveSpeedDecrease()
        {
            if (this.IsCurve && this.PreviousElement != null && this.V85Delta < -5 && this.ElementType == this.PreviousElement.ElementType)
            {
                this.NotifyDesignCheck(3, "DANGER – Speed decrease between compound curve elements exceeds desirable maximum.");
            }
        }

        internal void DesignCheckCurvePerception()
        {
            if (this.IsCurve && this.ApproachSpeed > 70 && this.Radius >= 330 && this.Radius <= 440)
            {
                if (this.V85 > this.Lcs - 5)
                {
                    this.NotifyDesignCheck(11, "WARNING – Curve perception problem. Radius 300m~440m and V85 exceeds LCS - 5km/h.");
                }

                if (this.V85Delta < -5)
                {
                    this.NotifyDesignCheck(12, "WARNING – Curve perception problem. Radius 300m~440m and speed decrease exceeds 5km/h.");
                }
            }
        }

        internal void DesignCheckSuperDevelopmentLength()
        {
            if (this.IsCurve)
            {
                // The divisor falls as V85 rises: 4 below 60km/h, 3.5 below 70km/h, and 2.5 from
                // 70km/h.
                double divisor = 2.5;
                if (this.V85 < 60)
                {
                    divisor = 4;
                }
                else if (this.V85 < 70)
                {
                    divisor = 3.5;
                }

                double diffSuper = 0;
                // The adverse normal crown is taken as 3%. Depending on direction and curve side,
                // the superelevation change is super - 3 or super + 3; a zero change skips the
                // check.
                if (this.Owner.Direction == Direction.AB)
                {
                    if (this.ElementType == ElementType.CurveLeft)
                    {
                        diffSuper = this.Superelevation - 3;
                    }
                    else
                    {
                        diffSuper = this.Superelevation + 3;
                    }
                }
                else
                {
                    if (this.ElementType == ElementType.CurveRight)
                    {
                        diffSuper = this.Superelevation - 3;
                    }
                    else
                    {
                        // Super development from normal crown level (+3) to super: -3 - -super = (3 + super)
                        diffSuper = this.Superelevation + 3;
                    }
                }

                if (Utils.Equals(diffSuper, 0))
                {
                    return;
                }

                // Development lengths are 0.278 × V85 × the change in % over the divisor. For
                // example, V85 80, super 6, change 9 and divisor 2.5 give about 80.1m full, 53.4m
                // standard, and 26.7m transition.
                double fullDevelopmentLength = (0.278 * this.V85 * Math.Abs(diffSuper)) / divisor;
                double standardDevelopmentLength = (0.278 * this.V85 * (Math.Abs(this.Superelevation) / divisor));
                double standardTransitionLength = Math.Max(0, fullDevelopmentLength - standardDevelopmentLength);

                string message = "GEOMETRICS – Insufficient length to develop required superelevation.";

                if (this.PreviousElement != null && this.PreviousElement.IsStraight)
                {
                    if (this.Length < standardDevelopmentLength)
                    {
                        this.NotifyDesignCheck(20, message);
                    }

                    // Previous lemement shouldn't have less than half of dev length + standard transition length to account for applied X length onto current Curve
                    if (this.PreviousElement.Length < ((standardDevelopmentLength / 2) + standardTransitionLength))
                    {
                        this.PreviousElement.NotifyDesignCheck(20, message);
                    }
                }
                else if (this.PreviousElement != null && this.PreviousElement.IsTransition)
                {
                    if (this.PreviousElement.Length < standardDevelopmentLength)
                    {
                        this.PreviousElement.NotifyDesignCheck(20, message);
                    }

                    if (this.PreviousElement.PreviousElement != null && this.PreviousElement.PreviousElement.IsStraight && this.PreviousElement.PreviousElement.Length < standardTransitionLength)
                    {
                        this.PreviousElement.PreviousElement.NotifyDesignCheck(20, message);
                    }
                }
                else if (this.PreviousElement != null && this.PreviousElement.IsCurve)
                {
                    if (this.ElementType != this.PreviousElement.ElementType)
                    {
                        if (this.Length < standardDevelopmentLength)
                        {
                            this.NotifyDesignCheck(20, message);
                        }
                    }
                    else if (this.Radius < this.PreviousElement.Radius && this.PreviousElement.Length < standardDevelopmentLength)
                    {
                        this.NotifyDesignCheck(20, message);
                    }
                }
            }
        }

        internal void DesignCheckAppearanceOfKink()
        {
            if (this.IsCurve)
            {
                float sweepAngle = Math.Abs(this.SweepAngle);
                // A deflection of 1° to 5° needs a curve length of at least 150m plus 30m per
                // degree below 5. For example, 3° needs 210m.
                if (sweepAngle >= 1 && sweepAngle <= 5 && this.Length < 150 + (30 * (5 - sweepAngle)))
                {
                    this.NotifyDesignCheck(30, "APPEARANCE – Short curve with small deflection angle gives appearance of kink.");
                }
            }
        }

        internal void DesignCheckSpeedDecrease()
        {
            if (this.V85Delta < -15)
            {
                this.NotifyDesignCheck(2, "DANGER – Speed decrease exceeds absolute maximum.");
            }
            else if (this.V85Delta < -10)
            {
                this.NotifyDesignCheck(10, "WARNING – Speed decrease exceeds desirable maximum.");
            }
        }

        #endregion

        #region Internal helpers

        private double GetStraightOutSpeed(double inSpeed)
        {
            double outSpeed = 0;

            // Once the approach speed has reached the section SOS, a straight inside a curve
            // section adds no speed; this keeps a short straight between curves from lifting V85
            // above the curves' SOS.
            if (this.InCurveSection && inSpeed >= this.Sos)
            {
                // Appearance of kink avoidance
                this.NotifyRule(30, "Approach speed equals or exceeds SOS so no acceleration applied.");
                outSpeed = inSpeed;
            }
            else if (this.IsSectionTerminator && this.FollowingSos > 0 && inSpeed > this.FollowingSos)
            {
                if (this.IsVeryShortStraight)
                {
                    // Sharp curve avoidance part 1
                    this.NotifyRule(31, "Very short straight approach speed exceeds following SOS so no acceleration applied.");
                    outSpeed = inSpeed;
                }
                else
                {
                    // Sharp curve avoidance part 1
                    this.NotifyRule(31, "Approach speed exceeds following SOS so acceleration length reduced by 75m.");
                    // The 75m reduction can leave a negative acceleration length when
                    // EffectiveLength is under 75m's worth plus the offset; such a value takes the
                    // under-200 branch and lowers the speed below inSpeed.
                    outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength - 75);
                }
            }
            else if (this.IsSectionTerminator && this.FollowingSos > 0 && inSpeed < this.FollowingSos)
            {
                // Sharp curve avoidance part 2
                outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength);
                // NextNonTransElement is null when this straight is the last non-transition
                // element; this relies on FollowingSos being zero there so the branch is never
                // entered.
                if (outSpeed > this.FollowingSos && this.NextNonTransElement.InCurveSection)
                {
                    if (this.IsVeryShortStraight)
                    {
                        // Sharp curve avoidance part 2
                        this.NotifyRule(32, "Very short straight preliminay departure speed exceeds following SOS so no acceleration applied.");
                        outSpeed = inSpeed;
                    }
                    else
                    {
                        // Sharp curve avoidance part 2
                        this.NotifyRule(32, "Preliminary departure speed exceeds following SOS so acceleration length reduced by 75m.");
                        outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength - 75);
                    }
                }
            }
            else
            {
                outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength);
            }

            // Never exceed the Desired Speed
            if (outSpeed > this.DesiredSpeed)
            {
                this.NotifyRule(49, "V85 capped at Desired Speed.");
                outSpeed = this.DesiredSpeed;
            }

            return outSpeed;
        }

        private double GetStraightOutSpeed(double inSpeed, double accelerationLength)
        {
            double outSpeed = 0;

            // Acceleration length bands: under 200m adds 1km/h per model divisor metres, over
            // 1000m uses the long divisor, and 200m to 1000m uses the acceleration graph, first
            // lifting speeds below 80km/h to 80.
            if (accelerationLength < 200)
            {
                double divisor = Model.LookupShortStraightDivisor(inSpeed);
                outSpeed = inSpeed + (accelerationLength / divisor);

                // Braking condition part 2
                this.NotifyRule(33, string.Format("Acceleration length less than 200m so applied 1km/h increase per {0:F0}m of length.", divisor));

                // The SOS cap applies only when Sos is positive, because Sos is zero outside a
                // section after ResetSpeedResults.
                if (outSpeed > this.Sos && this.Sos > 0)
                {
                    // Braking condition part 2
                    this.AppendRule(33, "V85 capped at SOS.");
                    outSpeed = this.Sos;
                }
            }
            else if (accelerationLength > 1000)
            {
                double divisor = Model.LookupLongStraightDivisor(inSpeed);
                outSpeed = inSpeed + (accelerationLength / divisor);
                this.NotifyRule(34, string.Format("Acceleration length exceeds 1000m so applied 1km/h increase per {0:F0}m of length.", divisor));
            }
            else if (inSpeed < 80)
            {
                // Reaching 80km/h costs 5m per km/h. For example, inSpeed 70 uses 50m, and the
                // remaining length is then fed back in at 80km/h, so the recursion always ends at
                // the final else or one of the length bands.
                double newAccelLength = 5 * (80 - inSpeed);
                accelerationLength -= newAccelLength;
                this.NotifyRule(35, string.Format("Approach speed less than 80km/h so applied 1km/h increase per 5m for {0:F0}m.", newAccelLength));
                outSpeed = this.GetStraightOutSpeed(80, accelerationLength);
            }
            else
            {
                outSpeed = Model.LookupStraightOutSpeed(inSpeed, accelerationLength);
                this.NotifyRule(36, "Straight acceleration graph applied.");
            }

            return outSpeed;
        }

        private double GetCurveOutSpeed(double inSpeed)
        {
            double outSpeed = 0;

            // Below 50km/h a curve gains 1km/h per 30m in a multi-curve section and per 5m
            // otherwise. For example, a 60m effective length adds 2km/h or 12km/h before the SOS
            // cap.
            if (inSpeed < 50)
            {
                if (this.InMultiCurveSection)
                {
                    this.NotifyRule(41, string.Format("Approach speed less than 50km/h so applied 1km/h increase per 30m for {0:F0}m.", this.EffectiveLength));
                    outSpeed = inSpeed + (this.EffectiveLength / 30);

                    if (outSpeed > this.Sos)
                    {
                        this.AppendRule(41, "V85 capped at SOS.");
                        outSpeed = this.Sos;
                    }
                }
                else
                {
                    this.NotifyRule(40, string.Format("Approach speed less than 50km/h so applied 1km/h increase per 5m for {0:F0}m.", this.EffectiveLength));
                    outSpeed = inSpeed + (this.EffectiveLength / 5);

                    if (outSpeed > this.Sos)
                    {
                        this.AppendRule(40, "V85 capped at SOS.");
                        outSpeed = this.Sos;
                    }
                }
            }
            else if (inSpeed < this.Sos)
            {
                // Below SOS
                this.NotifyRule(42, "Approach speed less than SOS so straight acceleration applied.");
                outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength);
                if (outSpeed > this.Sos)
                {
                    this.AppendRule(42, "V85 capped at SOS.");
                    outSpeed = this.Sos;
                }
            }
            else if (this.Radius > (inSpeed - 20) * 10)
            {
                // Appearance of kink avoidance
                this.NotifyRule(44, "Relatively straight curve so straight acceleration applied.");
                outSpeed = this.GetStraightOutSpeed(inSpeed, this.EffectiveLength);
                if (outSpeed > this.Sos)
                {
                    this.AppendRule(44, "V85 capped at SOS.");
                    outSpeed = this.Sos;
                }
            }
            else
            {
                // Obtain based on formula for tight curves or lookup in the model
                if (this.Radius < 50)
                {
                    outSpeed = Model.LookupLimitingCurveSpeed(this.Radius, this.Superelevation);
                }
                else
                {
                    outSpeed = Model.LookupCurveOutSpeed(inSpeed, this.Radius);
                }

                // Speed Overdrive
                double overdrive = outSpeed - (this.Lcs + this.Owner.LimitingCurveSpeedMargin);

                if (overdrive > 0)
                {
                    double limitingCurveSpeedMargin = this.Owner.LimitingCurveSpeedMargin;
                    // The margin scales in fifths with approach speed: none below 50, 1/5 below
                    // 55, up to 4/5 below 70, and the full margin from 70. For example, a 10km/h
                    // margin at 62km/h becomes 6km/h.
                    if (inSpeed < 50)
                    {
                        limitingCurveSpeedMargin = 0;
                    }
                    else if (inSpeed < 55)
                    {
                        limitingCurveSpeedMargin = limitingCurveSpeedMargin / 5;
                    }
                    else if (inSpeed < 60)
                    {
                        limitingCurveSpeedMargin = (limitingCurveSpeedMargin * 2) / 5;
                    }
                    else if (inSpeed < 65)
                    {
                        limitingCurveSpeedMargin = (limitingCurveSpeedMargin * 3) / 5;
                    }
                    else if (inSpeed < 70)
                    {
                        limitingCurveSpeedMargin = (limitingCurveSpeedMargin * 4) / 5;
                    }

                    outSpeed = this.Lcs + limitingCurveSpeedMargin;

                    this.NotifyRule(45, string.Format("Relatively tight curve (overdrive {0:F0}km/h) so applied LCS + {1:F0}km/h as V85.", overdrive, limitingCurveSpeedMargin));
                }
                else
                {
                    // Braking condition part 1
                    this.NotifyRule(43, "Approach speed exceeds SOS so curve deceleration graph applied.");
                    // In the deceleration case V85 is raised to SOS when the graph result falls
                    // below it, so a curve never departs below its own section speed here.
                    if (this.Sos > outSpeed)
                    {
                        this.AppendRule(43, "V85 propped at SOS.");
                        outSpeed = this.Sos;
                    }
                }
            }

            // Never exceed the Desired Speed
            if (outSpeed > this.DesiredSpeed)
            {
                this.NotifyRule(49, "V85 capped at Desired Speed.");
                outSpeed = this.DesiredSpeed;
            }

            return outSpeed;
        }

        private void DrawLabel(Graphics graphics, Font font, Brush brush, StringFormat stringFormat, bool flip)
        {
            // Keep labels at the same relative position in order to improve readability
            PointF labelLocation = new PointF(0, 25);
            // Odd IDs place the label above the line and even IDs below it, so labels on
            // neighbouring elements do not overlap.
            if (this.ElementID % 2 == 1)
            {
                labelLocation = new PointF(0, -70);
            }

            // Keep labels facing the same orientation at all times
            if (flip)
            {
                // The label is mirrored back around the draw call so text reads normally when the
                // view is flipped; the second scale restores the transform.
                graphics.ScaleTransform(-1, 1);
            }

            graphics.DrawString(this.ElementID.ToString(), font, brush, labelLocation, stringFormat);

            if (flip)
            {
                graphics.ScaleTransform(-1, 1);
            }
        }

        private void DrawStraight(Graphics graphics, Pen pen, Font font, Brush brush, StringFormat stringFormat, bool flip)
        {
            // Always translate then draw to keep rotation consistent at all times
            if (flip)
            {
                // Draw as-is
                graphics.DrawLine(pen, 0F, 0F, this.LengthF, 0F);
                graphics.TranslateTransform(this.LengthF, 0);
                graphics.DrawLine(pen, 0, -15, 0, 15);

                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }
            }
            else
            {
                // Translate first (the label place should be brearly and dynamically moved on hover to improve rendering
                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }

                graphics.DrawLine(pen, 0F, 0F, this.LengthF, 0F);
                graphics.TranslateTransform(this.LengthF, 0);
                graphics.DrawLine(pen, 0, -15, 0, 15);
            }
        }

        private void DrawCurveRight(Graphics graphics, Pen pen, Font font, Brush brush, StringFormat stringFormat, bool flip)
        {
            float r = this.RadiusF;
            // End point of an arc of radius r turned through the sweep: x = r·sin θ and y = r(1 -
            // cos θ). The element then rotates by the sweep so the next element continues along
            // the tangent.
            float targetTranslationX = (float)Math.Sin(this.SweepAngleRadians) * r;
            float targetTranslationY = r - ((float)Math.Cos(this.SweepAngleRadians) * r);

            // Always translate then draw to keep rotation consistent at all times
            if (flip)
            {
                // "*Draw as-is*"; reflect with the SweepAngle for consistency with table properties
                graphics.DrawArc(pen, -r, 0, r * 2, r * 2, 270, this.SweepAngle);
                graphics.TranslateTransform(targetTranslationX, targetTranslationY);
                graphics.RotateTransform(this.SweepAngle);
                graphics.DrawLine(pen, 0, -15, 0, 15);

                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }
            }
            else
            {
                // Translate first (the label place should be brearly and dynamically moved on hover to improve rendering
                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }

                graphics.DrawArc(pen, -r, 0, r * 2, r * 2, 270, this.SweepAngle);
                graphics.TranslateTransform(targetTranslationX, targetTranslationY);
                graphics.RotateTransform(this.SweepAngle);
                graphics.DrawLine(pen, 0, -15, 0, 15);
            }
        }

        private void DrawCurveLeft(Graphics graphics, Pen pen, Font font, Brush brush, StringFormat stringFormat, bool flip)
        {
            float r = this.RadiusF;
            float targetTranslationX = -(float)Math.Sin(this.SweepAngleRadians) * r;
            float targetTranslationY = ((float)Math.Cos(this.SweepAngleRadians) * r) - r;

            // Always translate then draw to keep rotation consistent at all times
            if (flip)
            {
                // "Draw as-is"; reflect with the SweepAngle for consistency with table properties
                graphics.DrawArc(pen, -r, -r * 2, r * 2, r * 2, 90, this.SweepAngle);
                graphics.TranslateTransform(targetTranslationX, targetTranslationY);
                graphics.RotateTransform(this.SweepAngle);
                graphics.DrawLine(pen, 0, -15, 0, 15);

                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }
            }
            else
            {
                // Translate first (the label place should be brearly and dynamically moved on hover to improve rendering
                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }

                graphics.DrawArc(pen, -r, -r * 2, r * 2, r * 2, 90, this.SweepAngle);
                graphics.TranslateTransform(targetTranslationX, targetTranslationY);
                graphics.RotateTransform(this.SweepAngle);
                graphics.DrawLine(pen, 0, -15, 0, 15);
            }
        }

        private void DrawTransition(Graphics graphics, Pen pen, Font font, Brush brush, StringFormat stringFormat, bool flip)
        {
            bool isLeft = false;
            float r = 0;

            // Always translate then draw to keep rotation consistent at all times
            if (flip)
            {
                // A curved spiral is drawn only between a straight and a curve; any other
                // neighbour pair, or a transition at either end, falls back to a straight line.
                if (this.NextElement != null && this.PreviousElement != null)
                {
                    if (this.PreviousElement.IsStraight && this.NextElement.IsCurve)
                    {
                        isLeft = this.NextElement.ElementType == ElementType.CurveLeft;
                        r = this.NextElement.RadiusF;

                        // The spiral's end tangent angle is L/(2R) radians. For example, L 60 and
                        // R 300 give 0.1 rad.
                        float sweepAngle = this.LengthF / (r * 2);
                        if (isLeft)
                        {
                            sweepAngle = -sweepAngle;
                        }

                        PointF previousEndOut = this.GetSpiralOutEndPoint(r, isLeft);
                        graphics.TranslateTransform(previousEndOut.X, previousEndOut.Y);
                        graphics.RotateTransform(Utils.Degrees(sweepAngle));

                        PointF startPoint = new PointF(0F, 0F);
                        PointF firstControlPoint = new PointF(-this.LengthF * 0.4F, 0F);
                        PointF secondControlPoint = new PointF(-this.LengthF * 0.7F, 0F);
                        PointF endPoint = this.GetSpiralInPoint(-this.LengthF, r, !isLeft);

                        graphics.DrawBezier(pen, startPoint, firstControlPoint, secondControlPoint, endPoint);
                        graphics.DrawLine(pen, 0, -15, 0, 15);
                    }
                    else if (this.PreviousElement.IsCurve && this.NextElement.IsStraight)
                    {
                        isLeft = this.PreviousElement.ElementType == ElementType.CurveLeft;
                        r = this.PreviousElement.RadiusF;

                        float reverseSweepAngle = this.LengthF / (r * 2);
                        if (isLeft)
                        {
                            reverseSweepAngle = -reverseSweepAngle;
                        }

                        PointF startPoint = new PointF(0F, 0F);
                        PointF firstControlPoint = new PointF(this.LengthF * 0.4F, 0F);
                        PointF secondControlPoint = new PointF(this.LengthF * 0.7F, 0F);
                        PointF terminationPoint = this.GetSpiralInPoint(this.LengthF, r, isLeft);

                        graphics.DrawBezier(pen, startPoint, firstControlPoint, secondControlPoint, terminationPoint);
                        graphics.TranslateTransform(terminationPoint.X, terminationPoint.Y);
                        graphics.RotateTransform(Utils.Degrees(reverseSweepAngle));
                        graphics.DrawLine(pen, 0, -15, 0, 15);
                    }
                    else
                    {
                        this.DrawStraightTransition(graphics, pen);
                    }
                }
                else
                {
                    this.DrawStraightTransition(graphics, pen);
                }

                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }
            }
            else
            {
                // Translate first (the label place should be brearly and dynamically moved on hover to improve rendering
                if (this.Length >= 10)
                {
                    this.DrawLabel(graphics, font, brush, stringFormat, flip);
                }

                if (this.NextElement != null && this.PreviousElement != null)
                {
                    if (this.PreviousElement.IsStraight && this.NextElement.IsCurve)
                    {
                        // First part of a Transition (Straight->SpiralIn or ReverseCurve)
                        isLeft = this.NextElement.ElementType == ElementType.CurveLeft;
                        r = this.NextElement.RadiusF;

                        float sweepAngle = this.LengthF / (r * 2);
                        if (isLeft)
                        {
                            sweepAngle = -sweepAngle;
                        }

                        PointF startPoint = new PointF(0F, 0F);
                        PointF firstControlPoint = new PointF(this.LengthF * 0.4F, 0F);
                        PointF secondControlPoint = new PointF(this.LengthF * 0.7F, 0F);
                        PointF terminationPoint = this.GetSpiralInPoint(this.LengthF, r, isLeft);

                        graphics.DrawBezier(pen, startPoint, firstControlPoint, secondControlPoint, terminationPoint);
                        graphics.TranslateTransform(terminationPoint.X, terminationPoint.Y);
                        graphics.RotateTransform(Utils.Degrees(sweepAngle));
                        graphics.DrawLine(pen, 0, -15, 0, 15);
                    }
                    else if (this.PreviousElement.IsCurve && this.NextElement.IsStraight)
                    {
                        // Second part of a transition (SpiralOut or ReverseCurve->Straight)
                        isLeft = this.PreviousElement.ElementType == ElementType.CurveLeft;
                        r = this.PreviousElement.RadiusF;

                        float reverseSweepAngle = this.LengthF / (r * 2);
                        if (isLeft)
                        {
                            reverseSweepAngle = -reverseSweepAngle;
                        }

                        // Translate before drawing reverse sequence
                        PointF previousEndOut = this.GetSpiralOutEndPoint(r, isLeft);
                        graphics.TranslateTransform(previousEndOut.X, previousEndOut.Y);
                        graphics.RotateTransform(Utils.Degrees(reverseSweepAngle));

                        PointF startPoint = new PointF(0F, 0F);
                        PointF firstControlPoint = new PointF(-this.LengthF * 0.4F, 0F);
                        PointF secondControlPoint = new PointF(-this.LengthF * 0.7F, 0F);
                        PointF terminationPoint = this.GetSpiralInPoint(-this.LengthF, r, !isLeft);

                        graphics.DrawBezier(pen, startPoint, firstControlPoint, secondControlPoint, terminationPoint);
                        graphics.DrawLine(pen, 0, -15, 0, 15);
                    }
                    else
                    {
                        this.DrawStraightTransition(graphics, pen);
                    }
                }
                else
                {
                    this.DrawStraightTransition(graphics, pen);
                }
            }
        }

        private void DrawStraightTransition(Graphics graphics, Pen pen)
        {
            // This is a duplicate of Draw Straight because in certain conditions we want to draw straight transitions
            graphics.DrawLine(pen, 0F, 0F, this.LengthF, 0F);
            graphics.TranslateTransform(this.LengthF, 0F);
            graphics.DrawLine(pen, 0, -15, 0, 15);
        }

        private PointF GetSpiralInPoint(float length, float radius, bool curveLeft)
        {
            // Clothoid series: fraction is L²/(2RLs), and x and y are the truncated Fresnel
            // expansions. At the full length, fraction equals L/(2R).
            float fraction = (float)Math.Pow(length, 2) / (radius * 2 * this.LengthF);

            float x = length * (1 - ((float)Math.Pow(fraction, 2) / 10) + ((float)Math.Pow(fraction, 4) / 216) - ((float)Math.Pow(fraction, 6) / 9360));
            float y = length * ((fraction / 3) - ((float)Math.Pow(fraction, 3) / 42) + ((float)Math.Pow(fraction, 5) / 1320) - ((float)Math.Pow(fraction, 7) / 75600));

            // If curving left, mirror the the y axis
            if (curveLeft)
            {
                y = -y;
            }

            return new PointF(x, y);
        }

        private PointF GetSpiralOutEndPoint(float radius, bool curveLeft)
        {
            float l = this.LengthF / (radius * 2);

            float spiralInCoordinateX = this.LengthF * (1 - ((float)Math.Pow(l, 2) / 10) + ((float)Math.Pow(l, 4) / 216) - ((float)Math.Pow(l, 6) / 9360));
            float spiralInCoordinateY = this.LengthF * ((l / 3) - ((float)Math.Pow(l, 3) / 42) + ((float)Math.Pow(l, 5) / 1320) - ((float)Math.Pow(l, 7) / 75600));

            float spiralInHyp = (float)Math.Sqrt((float)Math.Pow(spiralInCoordinateX, 2) + (float)Math.Pow(spiralInCoordinateY, 2));
            // The chord of the spiral-in is re-angled to give the spiral-out end point as seen
            // from its far end; this relies on radius and LengthF being non-zero.
            float hypAngle = (float)Math.Acos(spiralInCoordinateY / spiralInHyp) - ((float)Math.PI / 2 - l);

            // Determine the opposite of the cosine as X
            float spiralOutCoordinateX = (float)Math.Cos(hypAngle) * spiralInHyp;

            // Then determine the adjacent of the sine as Y
            float spiralOutCoordinateY = (float)Math.Sin(hypAngle) * spiralInHyp;

            // If curving left, mirror the the y axis
            if (curveLeft)
            {
                spiralOutCoordinateY = -spiralOutCoordinateY;
            }

            return new PointF(spiralOutCoordinateX, spiralOutCoordinateY);
        }

        #endregion
    }
}
