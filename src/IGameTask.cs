/// <summary>
/// Work posted to GameManager and run on its next frame.
/// </summary>
public interface IGameTask
{
	void Do();
}
