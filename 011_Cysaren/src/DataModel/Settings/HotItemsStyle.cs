namespace Cysaren.DataModel.Settings
{
  public enum HotItemsStyle
  {
    None,
    TextColor,
    Border,
    Translucent,
    Lightbox,
  }
}
