namespace TechTree.Model
{
    /// <summary>
    /// A group that blueprints belong to, saved as an asset like the other model types.
    /// </summary>
    public class BlueprintGroup : BlueprintModelAsset
    {
    }
}
