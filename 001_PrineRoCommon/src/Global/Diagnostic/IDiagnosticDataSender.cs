namespace PrineRo.Common.Global.Diagnostic
{
    /// <summary>
    /// The object overload lets structured extra data go with a point instead of only a string.
    /// </summary>
    public interface IDiagnosticDataSender
    {
        void AddPoint(TrackingPoint point, string additionInfo = "");

        void AddPoint(TrackingPoint point, object additionInfo);
    }
}
