/// <summary>
/// A state with no listeners or checks, used before a level starts and after it ends.
/// </summary>
public class EmptyConditionState : EntityState<WinConditionManager>
{
}
