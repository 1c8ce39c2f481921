namespace InterestNet
{
    /// <summary>
    /// GATT method of a module (Module.GattMeth). Under method 1 codes whose GATT reduction
    /// (TranCode.GATTWD) is 1 or 3 become tax payments, under method 2 those whose reduction is 2
    /// or 3.
    /// </summary>
    public enum GattMethod
    {
        Harmonized = 1,
        PreHarmonized = 2
    }
}
