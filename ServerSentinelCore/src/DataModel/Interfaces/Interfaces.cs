// The small contracts that the sentinel objects (sensors, groups, conditions, actions, sensor data) share.
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate;

namespace Cysaren.DataModel.Interfaces
{
    /// <summary>An object stored under a database id.</summary>
    public interface IIdentifiable
    {
        long Id { get; set; }
    }

    /// <summary>An object that can be switched on and off.</summary>
    public interface IActivatable
    {
        bool Active { get; set; }
    }

    /// <summary>An object with a name and a description.</summary>
    public interface IDescriptive
    {
        string Name { get; set; }

        string Description { get; set; }
    }

    /// <summary>An object whose changes are counted by a version number.</summary>
    public interface IVersioned
    {
        int Version { get; set; }
    }

    /// <summary>An object stamped with the time of its last change.</summary>
    public interface ITimestamped
    {
        DateTime Timestamp { get; set; }
    }

    /// <summary>An object that validates its own settings.</summary>
    public interface IValidateSettings
    {
        SettingsStatus SettingsInvalid { get; }
    }

    /// <summary>An object that notifies when its settings turn valid or invalid.</summary>
    public interface INotifyValidSettings
    {
        event SettingsChangedEventHandler SettingsChangedValid;

        event SettingsChangedEventHandler SettingsChangedInvalid;
    }

    /// <summary>An object that fills in its initial values when it is created.</summary>
    public interface IProvideInitialSetup
    {
        void SetupInitialValues();
    }

    /// <summary>An object that can be set up by an assistant.</summary>
    public interface IProvideAssistance
    {
        DialogResult ShowAssistant(IWin32Window pOwner);
    }

    /// <summary>Sensor data that loads its full data lazily.</summary>
    public interface IUseLaziness
    {
        SensorData FetchAll();

        SensorData FetchAll(ISession pSession);

        SensorData Downcast { get; }
    }
}
