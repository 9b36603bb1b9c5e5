namespace AnpLib.DataStructure
{
    /// <summary>
    /// The control criterion a network belongs to, by the network's name (MainViewModel.12): that element of the model.
    /// </summary>
    public partial class AnpModel
    {
        public ModelElement GetControlCriterion(string networkName)
        {
            return GetElementById(networkName);
        }
    }
}
