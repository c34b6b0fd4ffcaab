namespace CreateLandReport.MyClass
{
    /// <summary>
    /// One value sent back as JSON, as CaculateYears' years.
    /// </summary>
    public class DataResult<T>
    {
        public T data { get; set; }

        public DataResult(T data)
        {
            this.data = data;
        }
    }
}
