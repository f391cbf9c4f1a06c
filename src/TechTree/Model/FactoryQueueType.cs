namespace TechTree.Model
{
    /// <summary>
    /// How a factory queues its builds.
    /// </summary>
    public enum FactoryQueueType
    {
    }
}
