namespace Cysaren.DataModel.ListView
{
  /// <summary>
  /// Definition of a column in a ListView.
  /// </summary>
  /// <remarks>
  /// <para>Uses the default behaviour of <see cref="BaseColumnDefinition"/>.</para>
  /// </remarks>
  public class DefaultDefinition : BaseColumnDefinition {
  }
}
