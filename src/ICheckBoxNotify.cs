/// <summary>
/// Told when a CheckBoxCtrl it was given in Init is ticked or unticked.
/// </summary>
public interface ICheckBoxNotify {
	void OnCheck();
}
