using System;
using System.Globalization;
using System.Reflection;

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
    public class CodeGenerationDefinition : BaseColumnDefinition
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(CodeGenerationDefinition));

        public override object AspectGetter(object pRowObject) {
            PropertyInfo Property;
            object rString;
            try {
                if (pRowObject == null) {
                    logger.ErrorFormat(CultureInfo.CurrentCulture, "NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj !!NullOBj");
                }

                if (pRowObject.GetType() == null) {
                    logger.ErrorFormat(CultureInfo.CurrentCulture, "This propery was not found in Object Definition: " + pRowObject.ToString());
                }

                Property = pRowObject.GetType().GetProperty(this.Name);

                if (Property == null) {
                    return string.Empty;
                }

                if (Property.GetValue(pRowObject, null) == null) {
                    return string.Empty;
                }

                rString = Property.GetValue(pRowObject, null).ToString();
            }
            catch (NullReferenceException ex) {
                logger.ErrorFormat(CultureInfo.CurrentCulture, ex.StackTrace.ToString());
                logger.ErrorFormat(CultureInfo.CurrentCulture, ex.Message);
                return string.Empty;
            }
            return rString;
        }
    }
}
