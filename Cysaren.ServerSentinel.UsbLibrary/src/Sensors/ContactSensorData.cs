/*
 * Persisted contact sensor reading that stores the contact state as an integer and exposes it as
 * ContactStatusEnumeration for display and the template engine. Only the integer property carries
 * a mapping attribute and is hidden from property grids. The enum property just converts to and
 * from it.
 */
using System.ComponentModel;

using NHibernate.Mapping.Attributes;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    [Key(1, Column="SensorData_Id")]
    public class ContactSensorData
        : SensorData
    {
        internal const string cContactStatus = @"ContactStatus";
        
        /// <summary>
        /// Mapped under the name "ContactStatus", so the stored name matches the enum property's
        /// name even though this member is ContactStatusIndex.
        /// </summary>
        [Property(Name=cContactStatus)]
        [ReadOnly(true)]
        [Visibility(Visibility.VisibleNoEdit)]
        [Browsable(false)]
        public virtual
        int ContactStatusIndex
        {
            get { return m_ContactStatusIndex; }
            set { m_ContactStatusIndex = value; }
        }

        /// <summary>
        /// The template and localization keys are taken from ContactSensor, not from this data
        /// class.
        /// </summary>
        [TemplateEngineSource( typeof(ContactSensor) , cContactStatus , @"SensorData" )]
        [TemplateEngineToolStripIcon( @"book16" )]
        [ReadOnly(true)]
        [LocalizedDescription( typeof(ContactSensor) , cContactStatus + @"_Description")]
        [ImportantProperty]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [LocalizedDisplayName(typeof(ContactSensor), cContactStatus)]
        [ListViewDisplay(typeof(ContactBaseColumnDefinition))]
        public virtual
        ContactStatusEnumeration ContactStatus
        {
            // The cast does no range check, so a stored integer with no matching enum member comes
            // back as that raw number.
            get { return (ContactStatusEnumeration)ContactStatusIndex; }
            set { ContactStatusIndex = (int)value; }
        }

        private int m_ContactStatusIndex;
    }
}
