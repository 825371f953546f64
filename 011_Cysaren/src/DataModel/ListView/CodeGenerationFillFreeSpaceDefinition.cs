namespace Cysaren.DataModel.ListView
{
    public class CodeGenerationFillFreeSpaceDefinition : CodeGenerationDefinition
    {
        public override bool FillsFreeSpace => true;
    }
}
