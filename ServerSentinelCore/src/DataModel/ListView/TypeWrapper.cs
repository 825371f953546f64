/*
 * Pairs a Type with an Active flag so types can be listed and toggled. Both properties are plain
 * stored values.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.ListView
{
    public class TypeWrapper : INotifyPropertyChanged, IActivatable
    {
        #region private Attributes

        private bool m_Active;
        private Type m_Type;
        #endregion

        #region public Properties

        /// <summary>
        /// Defaults to false, so wrappers built by InstanceFactoryTypeCollection start inactive.
        /// </summary>
        public bool Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        public Type Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        #endregion
    
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
