/*
 * Declares a two-member enum where Run1 is 0 and Run2 is 1.
 */
using FarPoint.Win.Spread;
using System.Data.SqlClient;
using SOLTrackingPlugInLib;


namespace SoltaZo
{
    public enum RunColumn { Run1, Run2 }                   
}
