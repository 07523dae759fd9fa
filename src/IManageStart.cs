/// <summary>
/// Started by a MangeStartChildren on the parent, highest Priority first, even while hidden.
/// </summary>
public interface IManageStart
{
	int Priority();
	void ManageStart();
}
