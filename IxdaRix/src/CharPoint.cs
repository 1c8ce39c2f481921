#if CHARPOINT_STRUCT // CharPoint is built from IRSPeriod.cs, which has more members
using System;

namespace IxdaRix
{
    /// <summary>
    /// Char point structure to hold the text box control caret info te
    /// </summary>
    public struct CharPoint
    {
        /// <summary>
        /// Only the C value is readable from outside; L is kept only for ToString, so Empty prints
        /// as {L=0, C=0}.
        /// </summary>
        private int l, c;
        public static readonly CharPoint Empty;

        public CharPoint(int l, int c)
        {
            this.l = l;
            this.c = c;
        }

        public override string ToString()
        {
            return String.Format("{{L={0}, C={1}}}", l, c);
        }

        public int C
        {
            get { return c; }
        }
    }
}
#endif
