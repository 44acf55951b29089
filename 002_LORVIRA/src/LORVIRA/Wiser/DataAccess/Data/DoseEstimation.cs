/*
 * Holds one read-only dose estimation entry: an ID, onset time text, a radiation dose as text and
 * a vomiting percentage.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class DoseEstimation
    {
        //===============================================
        // Private Member Variables
        //===============================================

        int mId;
        String mOnsetTimeText;
        String mRadDose;
        /// <summary>
        /// No range is checked, so the value is kept exactly as passed.
        /// </summary>
        double mPercentVomiting;
        
        //===============================================
        // Constructor
        //===============================================
        public DoseEstimation(int id, String onsetTimeText, String radDose,
                              double percentVomiting)
        {
            // The class has no setters, so the constructor is the only place these fields are
            // written.
            mId = id;
            mOnsetTimeText = onsetTimeText;
            mRadDose = radDose;
            mPercentVomiting = percentVomiting;
        }

        //===============================================
        // Public Properties
        //===============================================
        public int Id
        {
            get { return mId; }
        }

        public String OnsetTimeText
        {
            get { return mOnsetTimeText; }
        }

        public String RadDose
        {
            get { return mRadDose; }
        }

        public double PercentVomiting
        {
            get { return mPercentVomiting; }
        }
    }
}
