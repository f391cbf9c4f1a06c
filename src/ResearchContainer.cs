/// <summary>
/// Container of a bio lab; its slots hold the formulas that can be researched and combined.
/// </summary>
[System.Serializable]
public class ResearchContainer : Container
{
}
