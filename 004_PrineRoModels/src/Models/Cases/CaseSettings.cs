using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// Snapshot of the per-case run options, copied field by field from a CaseM so later edits do
    /// not touch the case.
    /// </summary>
    public class CaseSettings
    {
        public CaseSettings(CaseM @case) : this(@case.IsFailedUnlessPassed, @case.TimeOut, @case.VideoRecording, @case.CaseType) { }

        public CaseSettings(bool isFailedUnlessPassed, int timeOut, VideoRecordingEnum videoRecording, CaseType caseType)
        {
            IsFailedUnlessPassed = isFailedUnlessPassed;
            TimeOut = timeOut;
            VideoRecording = videoRecording;
            CaseType = caseType;
        }

        public bool IsFailedUnlessPassed { get; set; }

        public int TimeOut { get; set; }

        public VideoRecordingEnum VideoRecording { get; set; }

        public CaseType CaseType { get; set; }
    }
}
