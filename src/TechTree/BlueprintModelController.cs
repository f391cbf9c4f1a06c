namespace TechTree
{
    /// <summary>
    /// Run-time owner of a blueprint model that TechTreeUnit keeps a reference to.
    /// </summary>
    public class BlueprintModelController
    {
    }
}
