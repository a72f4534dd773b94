/// <summary>
/// Represents a task return value.
/// Can be SUCCESS, FAILURE or UNDEFINED.
/// </summary>
namespace IxlaRen.AI.BehaviorTree {
    /// <summary>
    /// Result of a behaviour tree task; UNDEFINED is a third value besides SUCCESS and FAILURE.
    /// </summary>
    public enum TaskReturnValue {
        SUCCESS,
        FAILURE,
        UNDEFINED
    }
}
