/*
 * Highlight styles for hot items. The later names reuse the values of the first five members.
 */
namespace Cysaren.DataModel.Settings
{
  public enum HotItemsStyle
  {
    None,
    TextColor,
    Border,
    Translucent,
    Lightbox,
    /// <summary>
    /// These aliases share a value with their target, so FullRowSelect == TextColor == 1.
    /// </summary>
    FullRowSelect = TextColor,
    DarkTranslucent = TextColor,
    RoundRectangle = Border,
    TransparentBlue = Translucent,
    TransparentDarkBlue = Lightbox,
  }
}
