namespace CreateLandReport.MyClass
{
    /// <summary>
    /// A picture to put into the report where the placeholder replaceWord stands.
    /// </summary>
    public class ImageDetails
    {
        public string replaceWord { get; set; } = "";
        public string imagePath { get; set; } = "";
    }
}
