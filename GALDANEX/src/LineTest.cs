/*
 * Holds one line of text, set through LineC. Line returns it unchanged, while LineC returns it
 * with all single and double quotes removed.
 */
using System;

namespace GALDANEX
{
    public class LineTest
    {

        private string _str;

        public string LineC
        {
            get
            {
                return _str.Replace("'", "").Replace("\"", "");
            }
            set
            {
                _str = value;
            }

        }

        public string Line
        {
            get
            {
                return _str;
            }
        }

    }
}
