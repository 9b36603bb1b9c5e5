namespace AnpLib.DataStructure
{
    /// <summary>
    /// The project settings and the additional metadata that travel with a model (MainViewModel.16 copies them from the
    /// parsed model to the program's model).
    /// </summary>
    public partial class AnpModel
    {
        public object ProjectSettings { get; set; }

        public object AdditionalMetaData { get; set; }
    }
}
