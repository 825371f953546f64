/*
 * Shows the localized names of a type's condition properties and maps the selected position back
 * to the underlying property name. Setting Type gets a SensorDataItemFactory for that type, fills
 * the items from its localized names, and stores its property names and descriptions.
 * SelectedProperty and the tooltip code read those two lists with the same SelectedIndex, so the
 * lists are used as aligned by position. A property name that cannot be found sets PropertyFound
 * to false and logs a warning.
 */
using Timer = System.Windows.Forms.Timer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using Cysaren.Forms;
using Cysaren.DataModel.ListView;

using System.Reflection.Emit;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using log4net;

namespace Cysaren.DataModel.UserControls {
    public class TypeComboBox : CysarenComboBox {

        #region Design Time Properties

        private Type m_Type;
        public Type Type {
            get { return m_Type; }
            // Items are cleared on every assignment. For a null type the factory is dropped and
            // the method returns with an empty list.
            set {
                m_Type = value;                
                Items.Clear();
                if (value == null) {
                    ItemFactory = null;
                    return;
                }
                    
                
                ItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(m_Type);
                // Display names come from AlwaysVisibleLocalizedNames, while lookups use
                // ConditionVisiblePropertyNames at the same index.
                List<string> lLocalizedNames = ItemFactory.AlwaysVisibleLocalizedNames;
                Items.AddRange(lLocalizedNames.ToArray());

               
                m_TypePublicProperties = ItemFactory.ConditionVisiblePropertyNames;
                m_TypePublicDescriptions = ItemFactory.ConditionVisibleLocalizedDescription;

                // Selecting the first entry also runs OnSelectedIndexChanged, which sets its
                // tooltip.
                if (lLocalizedNames.Count > 0)
                    this.SelectedIndex = 0;
            }

        }


        private SensorDataItemFactory m_ItemFactory;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected SensorDataItemFactory ItemFactory {
            get { return m_ItemFactory; }
            set { m_ItemFactory = value; }
        }



        private List<string> m_TypePublicProperties = new List<string>();
        private List<string> m_TypePublicDescriptions = new List<string>();

        /// <summary>
        /// Get or set the tooltip control that is associated with the dropdown box, the component
        /// needs a reference to the tooltip to set it if the selection changed
        /// </summary>
        [Description("Get or set the tooltip control that is associated with the dropdown box, the component needs a reference to the tooltip to set it if the selection changed")]
        public ToolTip ToolTipControl { get; set; }

        #endregion

        #region Xml Properties

        /// <summary>
        /// Starts true and is reset on every SelectedProperty assignment, so it reflects only the
        /// most recent lookup.
        /// </summary>
        private bool m_PropertyFound = true;

        [XmlIgnore]
        [Browsable(false)]
        public bool PropertyFound {
            get { return m_PropertyFound;  }
            set { m_PropertyFound = value; }
        }
        
        private readonly static ILog logger = LogManager.GetLogger(typeof(TypeComboBox));
        
        /// <summary>
        /// set or get the name of the selected member of the group
        /// </summary>

        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        [Browsable(false)]
        public string SelectedProperty {
            get {

                if (m_TypePublicProperties == null)
                    return null; //no type selected yet
                if (SelectedIndex < 0)
                    return null;
                // Positions map directly: SelectedIndex 2 returns the third property name.
                return m_TypePublicProperties.ElementAt(SelectedIndex);
                    
                
            }
            set {
                PropertyFound = true;
                if (value == null) {
                    // A null name clears the selection instead of searching.
                    SelectedItem = null;
                    return;
                    }
                
                // Uses an exact string comparison, so "Value" does not match "value".
                for (int i = 0;  i < m_TypePublicProperties.Count; i++) {
                    if (value.Equals(m_TypePublicProperties.ElementAt(i))) {
                        SelectedIndex = i;
                        return;
                        }                    
                    }

                // The selection is left unchanged, and the warning includes the known names,
                // combined by Shrink with ','.
                PropertyFound = false;
                logger.WarnFormat(ApplicationResourceStrings.CannotFindConditionInClass, value, m_TypePublicProperties.ToArray().Shrink(','));
            }
        } 
                
        #endregion




        /// <summary>
        /// The base handler runs first so subscribers are notified even when no tooltip is updated.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs pArgs) {
            base.OnSelectedIndexChanged(pArgs);
            if (null == ToolTipControl)
                return;
            
            if (ItemFactory == null)
                return;
            
            if (this.SelectedIndex < 0)
                ToolTipControl.SetToolTip(this, string.Empty);
            else {
                string lTip = m_TypePublicDescriptions[this.SelectedIndex];
                // The tooltip is switched off while its text is replaced, then restored to its
                // earlier state, so a tooltip that was inactive stays inactive.
                bool lOldActive = ToolTipControl.Active;
                ToolTipControl.Active = false;
                ToolTipControl.SetToolTip(this, lTip);
                ToolTipControl.Active = lOldActive;
            }
        }

    }

}
