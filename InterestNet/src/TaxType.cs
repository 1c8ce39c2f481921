namespace InterestNet
{
    /// <summary>
    /// Tax type codes of the module table (StaticINData TaxType) that the code tests by name.
    /// </summary>
    public enum TaxType
    {
        /// <summary>Form 941, the employer's withholding return.</summary>
        Withholding = 1
    }
}
