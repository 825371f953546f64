using System;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Definition of a column in a ListView.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If you want sort by, or display a property that does not exist on your
    /// objects, or you want to display an icon depending on the cells
    /// value, you can subclass this class and override the AspectGetter.
    /// This is highly recommended WITHOUT using DataBinding as it
    /// allows the columns to be sorted by clicking on them.  If you
    /// use the standard DataBinding and want to sort by clicking,
    /// you need to implement a Comparer that matches the
    /// AspectGetter data, or you will get uncaught exceptions.
    /// </para>
    /// </remarks>
    public abstract class BaseColumnDefinition
    {
        public virtual Type SensorDataType {
            get {
                return typeof(SensorData);
            }
        }
        public virtual Boolean AllowGrouping {
            get {
                return true;
            }
        }
        public virtual Boolean AllowLocking {
            get {
                return false;
            }
        }
        public virtual Boolean AllowSorting {
            get {
                return true;
            }
        }
        public String Name {
            get;
            set;
        }
        /// <summary>
        /// Gets whether this column will allow editing of values by the user
        /// </summary>
        public virtual bool IsEditable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets what property or field will be used as the value of the cells in this column.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This can be a property or field.
        /// Some examples:
        /// </para>
        /// <list type="table">
        /// <item><term>Product</term><description>Simple property name</description></item>
        /// <item><term>Price.Value</term><description>Property of a property</description></item>
        /// <item><term>Options[0]</term><description>An indexed property, with 0 as the key</description></item>
        /// <item><term>Options[Raclette]</term><description>An indexed property, with 'Raclette' as the key</description></item>
        /// <item><term>ProductType.Name.Length</term><description>Just because we can</description></item>
        /// </list>
        /// </remarks>
        public virtual String AspectName
        {
            get { return Name; } 
        }

        /// <summary>
        /// Gets whether this column will fill the left over freespace in the list or will it always be a fixed width
        /// </summary>
        /// <remarks>
        /// If this proeperty is tru, the <see cref="Width"/>, <see cref="MinimumWidth"/>, and <see cref="MaximumWidth"/> properties will be ignored.
        /// </remarks>
        public virtual bool FillsFreeSpace
        {
            get { return false; }
        }
        
        public virtual string ImageAspectName
        {
          get { return null; }
        }
        /// <summary>
        /// Gets whether this column will be a fixed width
        /// </summary>
        public virtual bool IsFixedWidth
        {
          get { return false; }
        }
        
        /// <summary>
        /// Should this column turns its cells values into images?
        /// </summary>
        /// <remarks><para>This should be set to true on the column whose values are one of: Icon, Image, integer or string.
        /// If it is an Image, that image image will be drawn.
        /// If it is an Icon, that icon will be drawn.
        /// If it is a string, an icon with that name will be drawn.
        /// If it is an integer, imageList[index] will be drawn</para>
        /// <para>Images can be drawn next to the text value in another column using the column's ImageAspectName property.</para></remarks>
        public virtual bool StatusFlagIcon
        {
          get { return false; }
        }
        
        /// <summary>
        /// Gets the initial width of the column
        /// </summary>
        /// <remarks> If you do not explicitly set a pixel width, but instead
        /// set the <see cref="FillsFreeSpace"/> property, this Width property
        /// becomes the percentage of free space that this column
        /// will occupy.</remarks>
        public virtual int Width
        {
          get { return -1; }
        }

        public virtual int MinimumWidth
        {
          get { return 75; }
        }

        public virtual int MaximumWidth
        {
          get { return -1; }
        }

        public virtual ColumnHeaderAutoResizeStyle AutoResize
        {
          get { return ColumnHeaderAutoResizeStyle.HeaderSize; }
        }
      
        public virtual object ImageGetter(object pRowObject) {
            return pRowObject;
        }

        /// <summary>
        /// Gets the value that will be put into a cell based on the given model object.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method is a bit of a misnomer since it actually needs to now the model object
        /// and not just the cell's value.
        /// </para>
        /// </remarks>
        public virtual object AspectGetter(object pRowObject) {
            return GetValue(pRowObject);
        }

        /// <summary>
        /// Convert the given aspect to a string.
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public virtual string AspectToStringConverter(object pValue) {
            return Format(pValue, true);
        }

        /// <summary>
        /// Gets the options that will be used to to configure the look of groups when they
        /// are sorted by this column.
        /// </summary>
        /// <remarks>
        /// This can only be used on ObjectListView v2.0 controls. Whidbey's ListView does not support
        /// Group images, footers and subitem images.
        /// </remarks>
        public virtual SensorListViewGroup GroupOptions {
            get {
                return SensorListViewGroup.Default;
            }
        }
        
        /// <summary>
        /// Gets the data type that holds the grouped data
        /// </summary>
        public virtual System.Type GroupingDataType {
          get { return null; }
        }
        
        /// <summary>
        ///  Gets the value of the property <see cref="Name"/> of pRowObject.
        /// </summary>
        /// <param name="pRowObject"></param>
        /// <returns></returns>
        private Object GetValue(object pRowObject) {
            object internalObject;
            try {
                SensorData templateData = (pRowObject as SensorData);
                PropertyInfo property = templateData.GetType().GetProperty(Name);
                if (property != null) {
                    internalObject = property.GetValue(templateData, null);
                }
                else {
                    internalObject = string.Empty;
                }
                return internalObject;
            }
            catch (System.Exception ) {
                return string.Empty;
            }

        }

        /// <summary>
        /// Format the data based on columnssensorDefinition 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns>The formatted value, with line breaks replaced.</returns>
        private string Format(object pValue, bool pOnlyValues) {
            PropertyInfo property;
            string rValue = string.Empty;
            string buildValue = string.Empty;

            try {
                property = this.SensorDataType.GetProperty(Name);

                if (pValue == null) {
                    rValue = string.Empty;
                }
                else if (property == null) {
                    rValue = pValue.ToString();
                }
                else {
                    buildValue = TemplateEngineWrapper.GetFormattedValue(property, pValue, pOnlyValues).ToString();
                    if (buildValue != null) {
                        if (buildValue.ToString().Contains(Environment.NewLine)) {
                            buildValue = buildValue.ToString().Replace(Environment.NewLine, " ");
                        }
                    }
                    return buildValue;
                }
            }
            catch (System.Exception ) {
                rValue = pValue.ToString();
            }
            return rValue;
        }
    }
}
