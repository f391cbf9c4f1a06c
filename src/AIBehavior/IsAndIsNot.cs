/*
 * A two-value enum whose members are Is and IsNot.
 */
namespace AIBehavior {
    public enum IsAndIsNot {
        Is,
        IsNot
    }
}
