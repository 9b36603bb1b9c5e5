/*
 * Bundles two double scales, two integer counts and one flag, all passed in order to the single
 * constructor and kept as public settable properties.
 */
namespace yaanp.DataStructures
{
    public class SensitiveSettings
    {
        public double IntergateScale { get; set; }
        public double BaseScale { get; set; }
        public int ChangePointNumber { get; set; }
        public int AlternativeNumber { get; set; }
        public bool IsTopChanged { get; set; }

        /// <summary>
        /// The first argument, named intergateScore, is stored in IntergateScale.
        /// </summary>
        public SensitiveSettings(double intergateScore, double bs, int cpn, int an, bool isTopChanged)
        {
            IntergateScale = intergateScore;
            BaseScale = bs;
            ChangePointNumber = cpn;
            AlternativeNumber = an;
            IsTopChanged = isTopChanged;
        }
    }
}
