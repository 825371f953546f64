using System;
using System.ComponentModel;

namespace Cysaren.DataModel.Snmp
{
    /// <summary>Interface to detect changes and user inputs on user control</summary>
    public interface IUserControlEventHandler
    {
        /// <summary>This method is raised on value change in controls.</summary>
        /// <param name="pSender">Sender object raising the event</param>
        /// <param name="pArgs">Property changed event args</param>
        void OnSensorPropertyChange(object pSender, PropertyChangedEventArgs pArgs);
        /// <summary>This method is raised on user taking some action.</summary>
        /// <param name="pSender">Sender object raising the event</param>
        void OnUserChangeThroughUI(object pSender);
        /// <summary>This method is raised on user taking some action.</summary>
        /// <param name="pSender">Sender object raising the event</param>
        /// <param name="pArgs">Event args</param>
        void OnUserChangeThroughUI(object pSender, EventArgs pArgs);
    }
}
