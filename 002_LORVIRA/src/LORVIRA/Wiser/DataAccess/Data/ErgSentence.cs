/*
 * Holds one ERG sentence: its ID, its text and a format code.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    public class ErgSentence
    {
        int ERG_Sentence_ID;
        String stringValue;
        int formatCode;

        public ErgSentence()
        {
        }

        /// <summary>
        /// Exposed as Code but stored in formatCode.
        /// </summary>
        public int Code
        {
            set{this.formatCode = value;}
            get{return this.formatCode;}
        }

        public String StringValue
        {
            set{this.stringValue = value;}
            get{return this.stringValue;}
        }

        public int ErgSentenceID
        {
            set { this.ERG_Sentence_ID = value; }
            get { return this.ERG_Sentence_ID; }
        }
    }
}
