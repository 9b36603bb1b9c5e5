using System.Collections.Generic;

namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.87 and MainModel.GetADrivePointData: the network whose structure is
    /// analysed, by its name, with the drive points set on its links.
    /// </summary>
    public class NetWorkModel
    {
        public string NetWorkName { get; set; }

        public List<DrivePointData> DrivePoints { get; } = new List<DrivePointData>();
    }
}
