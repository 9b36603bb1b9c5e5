namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.87 and MainModel.GetADrivePointData: a drive point on the link between two
    /// elements, known by their texts and the text of the link. CurValue is where it sits along the link (0 at the
    /// source, 1 at the target); DisplacementLength is how far it has been dragged from there.
    /// </summary>
    public class DrivePointData
    {
        public string Source { get; set; }
        public string Target { get; set; }
        public string Text { get; set; }
        public double CurValue { get; set; }
        public double DisplacementLength { get; set; }
    }
}
