namespace CreateLandReport.MyClass
{
    /// <summary>
    /// One value sent back as JSON, as CaculateYears' years.
    /// </summary>
    public class d<T>
    {
        public T data { get; set; }

        public d(T data)
        {
            this.data = data;
        }
    }
}
