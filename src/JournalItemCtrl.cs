/*
 * A journal entry: when clicked, it tells its journal to switch to the log named after this
 * object's transform, then refresh the index.
 */
using UnityEngine;

public class JournalItemCtrl : MonoBehaviour
{
    private UI_Journal ui_Journal;

    public int index;

    public void Init(UI_Journal ui_JournalSource, int indexSource)
    {
        ui_Journal = ui_JournalSource;
        index = indexSource;
    }

    private void OnClick()
    {
        Debug.Log("Clicked!");

        ui_Journal.ChangeLogIndex(transform.name);
        ui_Journal.RefreshIndex();
    }
}
