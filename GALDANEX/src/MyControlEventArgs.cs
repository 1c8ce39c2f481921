/*
 * Empty event arguments type that carries no data beyond EventArgs.
 */
using System;
using System.Windows;
using GALDANEX;

namespace GALDANEX

{
    public class MyControlEventArgs : EventArgs
    {
        public MyControlEventArgs()
        {

        }
    }
}
