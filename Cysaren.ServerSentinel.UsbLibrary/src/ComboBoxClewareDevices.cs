/*
 * Shows the devices returned by the caller-supplied FillFunc in a drop-down and tracks which one
 * is chosen. UpdateComboBox rebuilds the items, wrapping each device in an item or adding a single
 * text notice when the list is empty. It then restores the earlier choice through the
 * SelectedDevice setter. SelectSensorBySerial always refreshes before searching by serial number.
 * SelectedDevice reads and writes the selection by device and treats the notice entry as no
 * device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.Forms;

namespace Cysaren.ServerSentinel.UsbLibrary
{
    /// <summary>
    /// A combobox filled with the devices returned by <see cref="FillFunc"/>.
    /// </summary>
    public class ComboBoxClewareDevices : CysarenComboBox
    {
        private IContainer components;

        /// <summary>
        /// Hidden from the property grid and never written into designer code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Cleware.ClewareDevice SelectedDevice
        {
            get
            {
                if( Items.Count == 0 )
                {
                    return null;
                }
                if( SelectedItem == null )
                {
                    return null;
                }
                ClewareComboBoxItem lItem = SelectedItem as ClewareComboBoxItem;
                // The no-devices notice is a plain string, so the cast yields null and the getter
                // reports no device.
                if( lItem == null )
                {
                    return null;
                }
                return lItem.Device;
            }

            // Selects the first item whose device Equals the value. If nothing matches, the
            // current selection is left unchanged.
            set
            {
                for( int i = 0; i < Items.Count; ++i )
                {
                    ClewareComboBoxItem lItem = Items[i] as ClewareComboBoxItem;
                    if( lItem != null && lItem.Device.Equals( value ) )
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Must be set before UpdateComboBox or SelectSensorBySerial runs, because the refresh
        /// invokes it directly.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<IEnumerable<Cleware.ClewareDevice>> FillFunc
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a ComboBoxClewareDevices.
        /// </summary>
        public ComboBoxClewareDevices()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the ComboBoxClewareDevices class with a reference to an IContainer.
        /// </summary>
        /// <param name="pContainer"></param>
        public ComboBoxClewareDevices( IContainer pContainer ) : base()
        {
            // Registering with the container lets it dispose this control along with its other
            // components.
            pContainer.Add( this );

            InitializeComponent();
        }

        /// <summary>
        /// Select the Sensor with a given Serial Number.
        /// </summary>
        /// <param name="pSerial">Serial number of the Cleware Sensor</param>
        public void SelectSensorBySerial( long pSerial )
        {
            // Refreshes first so the search covers the devices attached now. If no serial matches,
            // the selection restored by the refresh stays.
            UpdateComboBox();

            for( int i = 0; i < Items.Count; ++i )
            {
                try
                {
                    if( ( Items[i] as ClewareComboBoxItem ).Device.SerialNumber == pSerial )
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                catch( NullReferenceException )
                {
                    // thrown for items that are not devices, e.g. the "no devices available" entry.
                }
            }
        }

        /// <summary>
        /// Update the items with the devices returned by FillFunc. If there are no devices,
        /// show a message that there are no devices available.
        /// </summary>
        public virtual void UpdateComboBox()
        {
            // Captured before Items.Clear, which drops the selection, so it can be restored
            // afterwards.
            ClewareDevice lSel = SelectedDevice;

            try
            {
                // Suspends redrawing while the items are rebuilt. The matching EndUpdate sits in
                // the finally block, so drawing resumes even if FillFunc throws.
                BeginUpdate();

                Items.Clear();
                // Materialized once, so both the Any check and the loop below work on one list
                // instead of enumerating FillFunc's result twice.
                List<ClewareDevice> lDeviceList = FillFunc().ToList<ClewareDevice>();

                if( lDeviceList.Any<ClewareDevice>() == true )
                {
                    foreach( ClewareDevice lDevice in lDeviceList )
                    {
                        Items.Add( new ClewareComboBoxItem( lDevice ) );
                    }
                }
                else
                {
                    Items.Add( Properties.Resources.ComboNoDevicesAvailable );
                }
            }
            finally
            {
                // Also runs after a failed fill, when Items may be empty and nothing can be
                // selected.
                if( Items.Count > 0 )
                {
                    //restore selection if possible
                    if( lSel != null )
                    {
                        // If the earlier device is no longer listed, the setter matches nothing
                        // and no item stays selected, since Clear reset the selection.
                        SelectedDevice = lSel;
                    }
                    else
                    {
                        // With no earlier device, the first entry is chosen. For example, if the
                        // notice was selected before and two devices now appear, the first device
                        // becomes selected.
                        this.SelectedIndex = 0;
                    }
                }
                EndUpdate();
            }
        }

        /// <summary>
        /// UC dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // components is created only by InitializeComponent and is released only on an
            // explicit Dispose, not from the finalizer.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
