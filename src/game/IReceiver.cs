/*
 * Lets GameLogic.SendMessage deliver each message to the receivers registered for its type.
 */
namespace game
{
	public interface IReceiver
	{
		/// <summary>
		/// Called once for each matching AddReceiver registration, in the order they were
		/// registered.
		/// </summary>
		void OnMessage(MESSAGE_TYPE message_type, System.Object obj);
	}
}
