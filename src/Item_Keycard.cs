/// <summary>
/// A keycard item; doors match it by itemName.
/// </summary>
[System.Serializable]
public class Item_Keycard : Item
{
}
