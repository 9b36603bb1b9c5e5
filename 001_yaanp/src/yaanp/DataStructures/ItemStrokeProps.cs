/*
 * Groups the WPF drawing settings for one item, keyed by its id: stroke, border and background
 * brushes plus a stroke thickness.
 */
using System.Windows.Media;

namespace yaanp.DataStructures
{
  public class ItemStrokeProps
  {
    private string _id;
    /// <summary>
    /// Brushes are kept by reference, so several items can share one Brush instance.
    /// </summary>
    private Brush _strokeBrush, _borderBrush, _background;
    private double _thickness;

    public string ItemId {
      get => _id;
      set => _id = value;
    }

    public Brush StrokeBrush {
      get => _strokeBrush;
      set => _strokeBrush = value;
    }

    public Brush BorderBrush {
      get => _borderBrush;
      set => _borderBrush = value;
    }

    public Brush BackGround {
      get => _background;
      set => _background = value;
    }
    public double StrokeThickness {
      get => _thickness;
      set => _thickness= value;
    }

    /// <summary>
    /// Nothing is checked: null brushes and any thickness, including zero or negative, are stored
    /// as given.
    /// </summary>
    public ItemStrokeProps(string id, Brush strokeBrush, Brush borderBrush, Brush backGround, double thickness)
    {
      _id = id;
      StrokeBrush = strokeBrush;
      BorderBrush = borderBrush;
      BackGround = backGround;
      StrokeThickness = thickness;
    }
  }
}
