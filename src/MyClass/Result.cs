namespace CreateLandReport.MyClass
{
    /// <summary>
    /// CreateFile's reply: the report file's path, or a message of its own checks.
    /// </summary>
    public class Result<T>
    {
        public T result { get; set; }

        public Result(T result)
        {
            this.result = result;
        }
    }
}
