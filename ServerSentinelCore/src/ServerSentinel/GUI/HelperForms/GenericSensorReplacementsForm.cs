// Written for the project (missing from the repo): the replacement names the default notification texts insert.
namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    public static class GenericSensorReplacementsForm
    {
        public static class DefaultReplacement
        {
            public const string CurrentValue = "CurrentValue";
        }
    }
}
