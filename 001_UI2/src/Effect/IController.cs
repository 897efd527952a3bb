/*
 * Effect controller contract: identified by Serial, driven by Update, and reporting IsPlaying.
 */
namespace Effect
{
	public interface IController
	{
		int Serial { get; }

		bool IsPlaying { get; }

		void Update ();
	}
}
