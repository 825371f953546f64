// A type that only the hidden-string calls name; it holds their decoder and nothing else.
namespace Cysaren.DataModel.sensorcontrols
{
    internal static class EditSensorFTPQuotas
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴅ(object pContext, int pLength, object pState, int pKey)
        {
            return string.Empty;
        }
    }
}
