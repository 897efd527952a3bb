// Stand-in for the Unity engine: handheld device features; there is no motor to vibrate here.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
