/*
 * Exception type holding only a message string; it adds no fields or behaviour.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using DMICustomMessageBox;
using VistaDB.Provider;

namespace InterestRateControl
{
    public class RNGException : Exception
    {
        public RNGException(string msg)
            : base(msg)
        {
        }
    }
}
