/// <summary>
/// Tutorial page: shown and hidden like a blueprint tab.
/// </summary>
public class TutorialPageCtrl : BpTabCtrl {
}
