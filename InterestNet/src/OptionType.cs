namespace InterestNet
{
    /// <summary>
    /// Module tax type codes the Schedule A forms test by name (StaticINData TaxType 5 is an
    /// estate or trust).
    /// </summary>
    internal static class OptionType
    {
        public const int ESTATES_OR_TRUSTS = 5;
    }
}
