namespace yaanp
{
    public partial class Const
    {
        /// <summary>
        /// Name of the FCE set-guide grid in TabMain's template; the FCE side of MainView finds it
        /// by this name and collapses it (HideFceSetGuideCtrl).
        /// </summary>
        public const string GridFceSetGuideCtrl = "GridFceSetGuideCtrl";
    }
}
