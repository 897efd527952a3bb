// Stand-in for the Unity engine: the game's files import this namespace but call none of its
// members.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
