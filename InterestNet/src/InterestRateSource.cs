namespace InterestNet
{
    /// <summary>
    /// Transaction code list of a module as SingleModuleCtrl holds it in _irsTranCodes: 0 the IRS
    /// transaction codes (TCList 0 of a JurCD 1 module), 1 the system's own codes.
    /// </summary>
    public enum InterestRateSource
    {
        IRS = 0,
        DMI = 1
    }
}
