/*
 * Turns the state of a sensor's last check into what the user interface shows: an image, a
 * localized text, a text color and a formatted time, mostly keyed on LastCheckTime and LastStatus.
 * It also formats the check interval for display and the template engine, exposes the type's
 * icons, and reports availability, telling the parent group when a valid value changes. Setting
 * ActiveState flips Active and saves the sensor through a fresh NHibernate session under the
 * shared session lock, then has the parent group refresh. Executing is read and written under a
 * lock on the instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using LumiSoft.Net.Mime;
using NHibernate;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using System.Drawing;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.Core.Utils;

namespace Cysaren.ServerSentinel.Core.Sensors
{
   public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive,
      IValidateSettings, IGroupSensor, INotifyPropertyChanged
   {
      /// <summary>
      /// Null while the sensor has never been checked; otherwise the field matching OK, WARNING or
      /// ERROR, and null for any other status.
      /// </summary>
      public virtual Image LastResultImage
      {
         get
         {
            if( !LastCheckTime.HasValue )
               return null;

            switch( LastStatus )
            {
               case SensorStatus.OK:
                  return cGreen;
               case SensorStatus.WARNING:
                  return cOrange;
               case SensorStatus.ERROR:
                  return cRed;
               default:
                  return null;
            }
         }
      }

      /// <summary>
      /// Same mapping as LastResultImage but to localized resource strings; a sensor without a
      /// check time and any status outside the three known ones both fall back to the "not
      /// available" text.
      /// </summary>
      public virtual string LastResultString
      {
         get
         {
            if( !LastCheckTime.HasValue )
               return Properties.Resources.Sensor_ResultNotAvailable;

            switch( LastStatus )
            {
               case SensorStatus.OK:
                  return Properties.Resources.Sensor_StatusOk;
               case SensorStatus.WARNING:
                  return Properties.Resources.Sensor_StatusWarning;
               case SensorStatus.ERROR:
                  return Properties.Resources.Sensor_StatusError;
               default:
                  return Properties.Resources.Sensor_ResultNotAvailable;
            }
         }
      }

      /// <summary>
      /// Empty until a check has happened; otherwise the check time in the current thread culture's
      /// format.
      /// </summary>
      public virtual string LastCheckTimeString
      {
         get
         {
            if( !LastCheckTime.HasValue )
               return string.Empty;

            DateTime checkTime = LastCheckTime.Value;

            return checkTime.ToString( DateTimeFormatInfo.CurrentInfo );
         }
      }

      /// <summary>
      /// Unlike the image and the text, this ignores LastCheckTime and depends only on LastStatus:
      /// WARNING and ERROR both draw in dark red, every other status in black.
      /// </summary>
      public virtual Color LastResultColor
      {
         get
         {
            switch( LastStatus )
            {
               case SensorStatus.OK:
                  return System.Drawing.Color.Black;
               case SensorStatus.WARNING:
                  return System.Drawing.Color.DarkRed;
               case SensorStatus.ERROR:
                  return System.Drawing.Color.DarkRed;
               default:
                  return System.Drawing.Color.Black;
            }
         }
      }

      public virtual Image Icon
      {
         // Looked up by the runtime type, so each subclass gets its own small icon, passed through
         // ResizeImage with 16.
         get { return ResourceHelper.GetIconSmall( GetType() ).ResizeImage( 16 ); }
      }

      public virtual Image LargeIcon
      {
         get
         {
            // Falls back to the small 16-pixel Icon when no large icon is found for this type.
            Image image = ResourceHelper.GetIconLarge( GetType() );
            if( image == null )
               return Icon;
            return image;
         }
      }

      /// <summary>
      /// Event-collecting sensors are not polled on an interval, so they report -1 in place of
      /// CheckIntervalMillis; TimeUnitConverter turns the value into display text.
      /// </summary>
      [TypeConverter( typeof( TimeUnitConverter ) )]
      public virtual long DisplayCheckInterval
      {
         get
         {
            if( LifetimeOperation == LifetimeOperation.EventCollector )
               return -1;

            return CheckIntervalMillis;
         }
      }

      public virtual string FormattedCheckTime
      {
         get
         {
            if( !LastCheckTime.HasValue )
               return String.Empty;

            DateTime time = LastCheckTime.Value;
            return time.ToString();
         }
      }

      /// <summary>
      /// A base sensor has no target and yields an empty string; subclasses can override it to
      /// report theirs.
      /// </summary>
      public virtual string Target
      {
         get { return string.Empty; }
      }

      public virtual bool AvailabilityValid
      {
         get { return m_AvailabilityValid; }
      }

      /// <summary>
      /// Reading has side effects. While m_AvailabilityValid is false it calls
      /// DetermineAvailabilityLastCheckTimeAndStatus and returns m_Availability without notifying
      /// anyone. Once valid, a value that differs from the last one reported, including a change
      /// between null and a number, is remembered and the parent group gets NotifyChanges(true);
      /// for example 0.9 then 0.95 notifies once, and further reads of 0.95 do not. Without a
      /// parent group nothing is recorded.
      /// </summary>
      [XmlIgnore]
      [Category( "2 Sensor Properties" )]
      [Description( "A value in the interval [0..1] that indicates the availability the sensor determined for the endpoint" )]
      public virtual Nullable<double> Availability
      {
         get
         {
            if( !m_AvailabilityValid )
            {
               DetermineAvailabilityLastCheckTimeAndStatus();
               return m_Availability;
            }

            if( ParentGroup != null &&
                ( ( m_LastValidAvailability != m_Availability ) ||
                  ( m_LastValidAvailability.HasValue != m_Availability.HasValue ) ) )
            {
               m_LastValidAvailability = m_Availability;
               ParentGroup.NotifyChanges( true );
            }

            return m_Availability;
         }
         set { m_Availability = value; }
      }

      [XmlIgnore]
      [Browsable( false )]
      public virtual Nullable<DateTime> LastCheckTime
      {
         get { return m_LastCheckTime; }
         set { m_LastCheckTime = value; }
      }

      /// <summary>
      /// Picks the coarsest unit that fits. One hour or more prints the TimeSpan itself (5400000 ms
      /// gives 01:30:00); otherwise whole minutes plus leftover seconds go into the minutes
      /// template (90000 ms gives 1 and 30); otherwise whole seconds; otherwise the raw millisecond
      /// count (500 ms gives 500). Anything below the shown unit is dropped, so 90500 ms still
      /// gives 1 and 30.
      /// </summary>
      [LocalizedDisplayName( typeof( Sensor ), "CheckInterval" )]
      [LocalizedDescription( typeof( Sensor ), "CheckInterval_Description" )]
      [TemplateEngineSource( typeof( Sensor ), "CheckInterval", "Sensor" )]
      [Visibility( Visibility.None )]
      [XmlIgnore]
      public virtual string CheckInterval
      {
         get
         {
            string result = string.Empty;

            TimeSpan checkInterval = CheckIntervalTimeSpan;

            if( checkInterval.TotalHours >= 1 )
            {
               result += checkInterval.ToString();
            }
            else
               if( checkInterval.Minutes > 0 )
               {
                  result += string.Format( CultureInfo.CurrentCulture, 
                              ActionNotificationNetSend.Template_Minutes, 
                              checkInterval.Minutes, checkInterval.Seconds );
               }
               else
                  if( checkInterval.Seconds > 0 )
                  {
                     result += string.Format( CultureInfo.CurrentCulture, 
                                 ActionNotificationNetSend.Template_Seconds, 
                                 checkInterval.Seconds );
                  }
                  else
                  {
                     result += string.Format( CultureInfo.CurrentCulture, 
                                 Properties.Resources.Sensor_CheckInterval_ValueMilliseconds, 
                                 CheckIntervalMillis );
                  }

            return result;
         }
      }

      [XmlIgnore]
      [Browsable( false )]
      public virtual bool SettingsValidDeactivateTest
      {
         get { return m_SettingsValidDeactivateTest; }
         set { m_SettingsValidDeactivateTest = value; }
      }

      [Browsable( false )]
      public virtual Stopwatch LatencyTimer
      {
         get { return m_LatencyTimer; }
      }

      protected virtual object SensorDataLock
      {
         get { return m_SensorDataLock; }
      }

      /// <summary>
      /// Both accessors lock on the instance so threads see one consistent flag; PropertyChanged is
      /// raised after the lock is released and on every set, even when the value did not change.
      /// </summary>
      [Browsable( false )]
      public virtual bool Executing
      {
         get
         {
            lock( this )
            {
               return m_Executing;
            }
         }

         set
         {
            lock( this )
            {
               m_Executing = value;
            }
            OnPropertyChanged( "Executing" );
         }
      }

      [Browsable( false )]
      [XmlIgnore]
      public virtual bool LifetimeInitialized { get; protected set; }

      [Browsable( false )]
      [XmlIgnore]
      public virtual int LifetimeCheckCount { get; protected set; }

      [XmlIgnore]
      [Browsable( false )]
      [Visibility( Visibility.None )]
      public virtual SensorGroup LastGroup
      {
         get { return m_LastGroup; }
         set { m_LastGroup = value; }
      }

      /// <summary>
      /// Only a real change is saved: Activ while inactive, or Inactiv while active, each written
      /// through a new session opened under WatchConfig's session lock. Setting the current state
      /// again saves nothing, yet ParentGroup.RefreshActive(false) still runs in every case.
      /// </summary>
      [XmlIgnore]
      [Browsable( false )]
      public virtual ActiveStates ActiveState
      {
         get { return Active ? ActiveStates.Activ : ActiveStates.Inactiv; }
         set
         {
            if( value == ActiveStates.Activ &&
                !Active )
            {
               Active = true;
               DatabaseOperationSaveSensor dbOperation = new DatabaseOperationSaveSensor( this );
               using( WatchConfig.Instance.SessionAccess.Lock )
               {
                  using( ISession session = WatchConfig.Instance.SessionFactory.OpenSession() )
                     dbOperation.PerformOperation( session );
               }
            }
            else
               if( value == ActiveStates.Inactiv &&
                   Active )
               {
                  Active = false;
                  DatabaseOperationSaveSensor dbOperation = new DatabaseOperationSaveSensor( this );
                  using( WatchConfig.Instance.SessionAccess.Lock )
                  {
                     using( ISession session = WatchConfig.Instance.SessionFactory.OpenSession() )
                        dbOperation.PerformOperation( session );
                  }
               }
            if( ParentGroup != null )
               ParentGroup.RefreshActive( false );
         }
      }

      /// <summary>
      /// The comment is kept as bytes and read and written here as UTF-16 through Encoding.Unicode;
      /// a null byte array reads as null, while a null value on set goes to GetBytes, which throws
      /// ArgumentNullException.
      /// </summary>
      [Visibility( Visibility.None )]
      [Browsable( false )]
      [ReadOnly( true )]
      [LocalizedDisplayName( typeof( Sensor ), "Comment" )]
      [LocalizedDescription( typeof( Sensor ), "Comment_Description" )]
      [TemplateEngineSource( typeof( Sensor ), "Comment", "Sensor" )]
      public virtual string CommentAsString
      {
         get
         {
            byte[] comment = Comment;
            if( comment == null )
               return null;
            else
               return Encoding.Unicode.GetString( comment );
         }

         set { Comment = Encoding.Unicode.GetBytes( value ); }
      }
   }
}
