using TechTree.Model;

namespace TechTree
{
    /// <summary>
    /// Run-time state of one blueprint: buildCount is the number of its units alive, raised by
    /// TechTreeUnit.Init and lowered when a unit is disabled.
    /// </summary>
    public class BlueprintController
    {
        public Blueprint blueprint;
        public int buildCount;
    }
}
