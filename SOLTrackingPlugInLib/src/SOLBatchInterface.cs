/*
 * Declares a contract for processing data at an interval, running reports, deleting data from a
 * path, reading auto-run counters, and exposing a read-only status string and report form.
 */
using System;
using System.Collections.Generic;

namespace SOLTrackingPlugInLib
{
    public interface SOLBatchInterface
    {
        bool ProcessSOLData(int interval);

        bool RunSOLREP(
            Object[] fileData,
            Object statData,
            Object frm,
            DateTime runTo,
            DateTime solWindow,
            List<int> Mods);

        void RunReport();

        bool DeleteSOLData(string filePath);

        string RunStatus { get; }

        System.Windows.Forms.Form ReportFrm { get; }

        int LastAutoRun();

        int ResetAuto();

    }
}
