namespace InterestNet
{
    /// <summary>
    /// GATT reduction of a transaction code (TranCode.GATTWD, copied to Transcript.ReduceGATT):
    /// 1 applies under GATT method 1, 2 under method 2, 3 under both.
    /// </summary>
    public enum GattRedType
    {
        GST = 1,
        PST = 2,
        Both = 3
    }
}
