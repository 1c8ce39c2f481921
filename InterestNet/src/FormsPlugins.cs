namespace HGlobal.Enums
{
    /// <summary>
    /// Failure to deposit penalty numbers (DecPenalty.PenCD) of the employment tax forms the FTD
    /// form screen lays out: 104001 Form 941, 104002 Form 943, 104003 Form 945.
    /// </summary>
    public enum FormsPlugins
    {
        Frm941 = 104001,
        Frm943 = 104002,
        Frm945 = 104003
    }
}
