using Cysaren.DataModel.Management;

namespace Cysaren.DataModel.Management
{
  /// <summary>
  /// This static class contains the various sensor managament specific attributes in order
  /// to display them in the list view by their values and to make it possible to sort
  /// the list by these attribute.
  /// </summary>
  /// <remarks>
  /// Sorting by these attribute is maintained by the column
  /// and needs the corresponding static changing value.
  /// </remarks>
  public static class SensorGroupOptions
  {
      public const string TypeConcatString = ", ";

    /// <summary>
    /// Static value used to sort the sensor data list by availability
    /// </summary>
    private static AvailabilityComparer m_AvailabilityComparer;

    /// <summary>
    /// Static value used to sort the sensor data list by type
    /// </summary>
    private static TypeComparer m_TypeComparer;

    /// <summary>
    /// Static value used to sort the sensor data list by target
    /// </summary>
    private static TypeComparer m_TargetComparer;

    /// <summary>
    /// Static value used to sort the sensor data list by check interval
    /// </summary>
    private static CheckIntervalComparer m_CheckIntervalComp;

    /// <summary>
    /// Static value used to sort the sensor data list by last check time
    /// </summary>
    private static LastCheckTimeComparer m_LastCheckTimeComparer;

    /// <summary>
    /// Gets or sets the availability comparer.
    /// </summary>
    /// <value>The availability comparer.</value>
    public static AvailabilityComparer AvailabilityComparer
    {
      get { return m_AvailabilityComparer; }
      set { m_AvailabilityComparer = value; }
    }

    /// <summary>
    /// Gets or sets the type comparer.
    /// </summary>
    /// <value>The type comparer.</value>
    public static TypeComparer TypeComparer
    {
      get { return m_TypeComparer; }
      set { m_TypeComparer = value; }
    }

    /// <summary>
    /// Gets or sets the target comparer.
    /// </summary>
    /// <value>The target comparer.</value>
    public static TypeComparer TargetComparer
    {
      get { return m_TargetComparer; }
      set { m_TargetComparer = value; }
    }

    /// <summary>
    /// Gets or sets the check interval comparer.
    /// </summary>
    /// <value>The check interval comparer.</value>
    public static CheckIntervalComparer CheckIntervalComparer
    {
      get { return m_CheckIntervalComp; }
      set { m_CheckIntervalComp = value; }
    }

    /// <summary>
    /// Gets or sets the last checktime comparer.
    /// </summary>
    /// <value>The last checktime comparer.</value>
    public static LastCheckTimeComparer LastCheckTimeComparer
    {
      get { return m_LastCheckTimeComparer; }
      set { m_LastCheckTimeComparer = value; }
    }
  }
}
