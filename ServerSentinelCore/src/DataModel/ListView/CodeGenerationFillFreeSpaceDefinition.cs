/*
 * Defines a code-generation definition that reports filling free space by overriding the base
 * flag.
 */
namespace Cysaren.DataModel.ListView
{
    public class CodeGenerationFillFreeSpaceDefinition : CodeGenerationDefinition
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(int pOffset, int pKey, int pLength, System.Type pContext)
        {
            return string.Empty;
        }

        /// <summary>
        /// Always true, regardless of instance state.
        /// </summary>
        public override bool FillsFreeSpace => true;
    }
}
