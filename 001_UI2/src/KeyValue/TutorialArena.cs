/*
 * Arena tutorial key value enum; Battle is fixed at 3.
 */
namespace KeyValue
{
    public enum TutorialArena
    {
        Battle = 3,
    }
}
