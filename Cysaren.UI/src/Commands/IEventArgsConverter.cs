/*
 * Declares one method that turns a value and a parameter into another object.
 */
namespace Cysaren.UI.Commands
{
    public interface IEventArgsConverter
    {
        object Convert(object value, object parameter);
    }
}
