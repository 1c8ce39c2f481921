namespace InterestNet
{
    /// <summary>
    /// Call code of a master file import (ImpPDMIMasterParams.CallCode), passed on to
    /// DMIGetData: 1 fetches the transcripts through the IRS (IDRS) service first, 2 reads
    /// processed transcript data already at hand.
    /// </summary>
    public enum CallCode
    {
        LAPIDRS = 1,
        LAPCFOL = 2
    }
}
