using System;

namespace Cysaren.ServerSentinel.Core.Components
{
    /// <summary>
    /// PropertyGrid for Sentinel items
    /// </summary>
    public class SentinelPropertyGrid : System.Windows.Forms.PropertyGrid
    {
        #region properties

        /// <summary>
        /// the object shown in the grid
        /// </summary>
        public object SelectedObject
        {
            get
            {
                // if our client wants a sentineltypedescriptor 
                // we dont know about it
                SentinelTypeDescriptor typeDescriptor = base.SelectedObject as SentinelTypeDescriptor;
                return typeDescriptor == null ? null : typeDescriptor.Object;
            }
            set
            {
                base.SelectedObject = value == null ? null : new SentinelTypeDescriptor(value);
            }
        } 

        #endregion

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        public SentinelPropertyGrid()
        {
            Initialize();
        }

        #endregion

        #region methods

        /// <summary>
        /// hides the toolbar and sorts the properties alphabetically
        /// </summary>
        private void Initialize()
        {
            ToolbarVisible = false;
            PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
        }

        #endregion
    }
}
