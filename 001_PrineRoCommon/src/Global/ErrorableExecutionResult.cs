namespace PrineRo.Common.Global
{
    /// <summary>
    /// Captures the result of a function with support for on-the-spot
    /// exception handling.
    /// </summary>
    public sealed class ErrorableExecutionResult<T>
    {
        /// <summary>
        /// The default state is no error, an empty description and default(T).
        /// </summary>
        public ErrorableExecutionResult()
        {
            ExecutionResult = default(T);
            ErrorDescription = string.Empty;
            ErrorOccured = false;
        }

        /// <summary>
        /// An error flag and its description are set only at construction; the class has no setters
        /// that change them later.
        /// </summary>
        public ErrorableExecutionResult(T executionResult, bool errorOccured = false, string errorDescription = "")
        {
            ExecutionResult = executionResult;
            ErrorOccured = errorOccured;
            ErrorDescription = errorDescription;
        }

        public bool ErrorOccured { get; private set; }
        public string ErrorDescription { get; private set; }
        public T ExecutionResult { get; private set; }
    }
}
