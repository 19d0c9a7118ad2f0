namespace ZalviRa.Dashboard.Utility
{
    public static class Constant
    {
        /// <summary>
        /// Height units; heights are stored in inches.
        /// </summary>
        public enum Units
        {
            Inch,
            Feet,
            Meter,
            Cm
        }
    }
}
