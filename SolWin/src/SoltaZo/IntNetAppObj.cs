/*
 * Keeps one shared instance, created at type initialization, whose public fields hold static data,
 * a version string and a root string.
 */
using System.Windows.Forms;
using TypedDataSets;

namespace SoltaZo
{
    public sealed class IntNetAppObj
    {
        private static readonly IntNetAppObj _instance = new IntNetAppObj();

        public static IntNetAppObj Instance { get { return _instance; } }

        // Public dsObjs 
        public StaticINData StaticINData;
        public string ExecutingAssemblyVersion;
        public string Root;

        /// <summary>
        /// Private, so Instance is the only way to reach an object.
        /// </summary>
        private IntNetAppObj() { }

    }
}
