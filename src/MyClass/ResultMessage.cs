namespace CreateLandReport.MyClass
{
    /// <summary>
    /// A message of Caculate's own checks, sent back as JSON.
    /// </summary>
    public class ResultMessage<T>
    {
        public T message { get; set; }

        public ResultMessage(T message)
        {
            this.message = message;
        }
    }
}
