namespace CreateLandReport.MyClass
{
    /// <summary>
    /// Bounds of one distance band read from a correction table, in km.
    /// </summary>
    public class MaxAndMin
    {
        public double min { get; set; }
        public double max { get; set; }
    }
}
