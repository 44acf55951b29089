/*
 * Holds one category element's id, its data string and an optional citation, with equality and
 * hashing based on the id alone.
 */
using System;

public class CategoryEntry {
    private int mElementId;
    private string mWiserData;
    private Citation mBibliography;

    /// <summary>
    /// Delegates with a null bibliography, so entries built this way report no citation.
    /// </summary>
    public CategoryEntry(int elementId, string wiserData) : this(elementId, wiserData, null) {
    }

    public CategoryEntry(int elementId, string wiserData, Citation bibliography) {
        mElementId = elementId;
        mWiserData = wiserData;
        mBibliography = bibliography;
    }

    public int ElementId {
        get { return mElementId; }
    }

    public string WiserData {
        get { return mWiserData; }
    }

    public Citation Bibliography {
        get { return mBibliography; }
    }

    public override bool Equals(Object obj) {
        if (obj == null || GetType() != obj.GetType()) {
            return false;
        }
        // Data and bibliography are ignored, so two entries with id 5 compare equal, consistent
        // with the id-only hash below.
        return mElementId == ((CategoryEntry)obj).mElementId;
    }

    public override int GetHashCode() {
        return mElementId.GetHashCode();
    }
}
