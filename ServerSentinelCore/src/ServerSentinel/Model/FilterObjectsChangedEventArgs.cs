using System;

namespace Cysaren.ServerSentinel.Model
{
    /// <summary>
    /// The event argument class for the OnFilterObjectsChanged event of the configured objec class
    /// </summary>
    public class FilterObjectsChangedEventArgs : EventArgs
    {
        #region private Members
        /// <summary>
        /// The changed filter object
        /// </summary>
        private SensorDataFilterObject m_FilterObjectChanged;
        #endregion //Private Members
        #region Properties 

        /// <summary>
        /// Gets or sets the changed filter object
        /// </summary>
        public SensorDataFilterObject FilterObjectChanged
        {
            get { return m_FilterObjectChanged; }
            set { m_FilterObjectChanged = value; }
        }
        #endregion //Properties 

        /// <summary>
        /// Initializes a new instance of the FilterObjectsChangedEventArgs class
        /// </summary>
        public FilterObjectsChangedEventArgs(SensorDataFilterObject pFilterObject)
        {
            this.FilterObjectChanged = pFilterObject;
        }
    }
}
