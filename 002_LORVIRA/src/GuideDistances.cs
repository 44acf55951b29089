/// <summary>Data object class representing the distances for a given guide in the ERG.</summary>
public class GuideDistances {
    private int ergGuideDistancesId;
    private int guideNumber;
    private DistanceInfo isolation;
    private DistanceInfo isolationSolid;
    private DistanceInfo evacuation;
    private bool isDownwindEvacutation;
    private DistanceInfo fire;

    public GuideDistances() {}

    ///<summary>Gets or sets the id of the ERGGuideDistances row for this object.</summary>
    public int ErgGuideDistancesId {
        get { return ergGuideDistancesId; }
        set { this.ergGuideDistancesId = value; }
    }

    ///<summary>Gets or sets the number of the ERGGuide this object pertains to.
    ///</summary>
    public int GuideNumber {
        get { return guideNumber; }
        set { this.guideNumber = value; }
    }

    ///<summary>Gets or sets the isolation distance data for this guide.
    ///</summary>
    public DistanceInfo Isolation {
        get { return isolation; }
        set { this.isolation = value; }
    }

    ///<summary>Gets or sets the isolation distance data for a solid substance for this guide, or null if not applicable.
    ///</summary>
    public DistanceInfo IsolationSolid {
        get { return isolationSolid; }
        set { this.isolationSolid = value; }
    }

    ///<summary>Gets or sets the evacuation distance data for this guide, or null if not applicable.
    ///</summary>
    public DistanceInfo Evacuation {
        get { return evacuation; }
        set { this.evacuation = value; }
    }

    ///<summary>Gets or sets whether the evacuation distance data for this guide applies downwind of the spill.
    ///</summary>
    public bool IsDownwindEvacuation {
        get { return isDownwindEvacutation; }
        set { this.isDownwindEvacutation = value; }
    }

    ///<summary>Gets or sets the fire distance data for this guide, or null if not applicable.
    ///</summary>
    public DistanceInfo Fire {
        get { return fire; }
        set { this.fire = value; }
    }

    ///<summary>Compares this ERGGuideDistance object to the passed in ERGGuideDistance to determine if they match exactly.
    ///</summary>
    ///<param name="other">The other ERGGuideDistance object to compare against.</param>
    ///<returns>A boolean value representing whether the two objects contain identical data.</returns>
    public bool MatchesAll(GuideDistances other) {
        // Isolation is required on this object, and a null here throws. A null other.Isolation
        // only returns false.
        if (!isolation.MatchesDistance(other.Isolation)) {
            return false;
        }

        // Each optional distance matches when both sides are null, or both are present with equal
        // values. Null on one side only fails.
        if ((isolationSolid == null && other.IsolationSolid == null) || 
            (isolationSolid != null && other.IsolationSolid != null && isolationSolid.MatchesDistance(other.IsolationSolid))) {
            if ((evacuation == null && other.Evacuation == null) || 
                (evacuation != null && other.Evacuation != null && evacuation.MatchesDistance(other.Evacuation))) {
                if ((fire == null && other.Fire == null) || 
                    (fire != null && other.Fire != null && fire.MatchesDistance(other.Fire))) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Determines if the distances match only those distances for spills. Excludes those only appropriate for
    /// fire guides. Used for determining if guides are similar enough to be in the same search group for distances.
    /// </summary>
    public bool MatchesIsolationAndEvacuation(GuideDistances other) {
        // IsolationSolid and Fire are ignored, so guides that differ only in those still fall into
        // the same group.
        if (!isolation.MatchesDistance(other.Isolation)) {
            return false;
        }

        if ((evacuation == null && other.Evacuation == null) ||
            (evacuation != null && other.Evacuation != null && evacuation.MatchesDistance(other.Evacuation))) {
            return true;
        }

        return false;
    }

    ///<summary>The DistanceInfo class is used to store all distance value and description data for a given guide's distance data.
    ///</summary>
    public class DistanceInfo {
        private int distanceValue;
        private string metricLabel;
        private string stdLabel;
        private int sentenceId;

        /// <summary>Gets or sets the numeric value of this distance.</summary>
        public int DistanceValue {
            get { return distanceValue; }
            set { this.distanceValue = value; }
        }

        /// <summary>Gets or sets the metric description value of this distance.</summary>
        public string MetricLabel {
            get { return metricLabel; }
            set { this.metricLabel = value; }
        }

        /// <summary>Gets or sets the Imperial description value of this distance.</summary>
        public string StdLabel {
            get { return stdLabel; }
            set { this.stdLabel = value; }
        }

        /// <summary>Gets or sets the id of the descriptive sentence for this distance.</summary>
        public int SentenceId {
            get { return sentenceId; }
            set { this.sentenceId = value; }
        }

        /// <summary>
        /// Only DistanceValue is compared, and labels and sentence id are ignored. Two 800 values
        /// with different labels match; null never matches.
        /// </summary>
        public bool MatchesDistance(DistanceInfo other) {
            if (other != null && distanceValue == other.DistanceValue) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies all four fields. A null source throws.
        /// </summary>
        public void CopyFrom(DistanceInfo other) {
            this.DistanceValue = other.DistanceValue;
            this.MetricLabel = other.MetricLabel;
            this.StdLabel = other.StdLabel;
            this.SentenceId = other.SentenceId;
        }
    }
}
