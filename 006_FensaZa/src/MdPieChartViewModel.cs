namespace FensaZa
{
    /// <summary>
    /// The view model behind MdPieChartControl. The pie control sets the same settings as the bar
    /// chart (ChartProp) and binds its Palette, so it uses the bar chart view model as it stands.
    /// </summary>
    public class MdPieChartViewModel : MdSingleBarChartViewModel
    {
    }

    /// <summary>
    /// The view model behind MdDoughnutChartCtrl, as MdPieChartViewModel.
    /// </summary>
    public class MdDoughnutViewModel : MdSingleBarChartViewModel
    {
    }
}
