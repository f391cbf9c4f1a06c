/// <summary>
/// Shop tab: shown and hidden like a blueprint tab.
/// </summary>
public class SpTabCtrl : BpTabCtrl {
}
