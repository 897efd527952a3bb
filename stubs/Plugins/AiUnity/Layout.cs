// Stand-in for AiUnity's NLog (NLog.Core.Layouts): the text of a setting such as a file name, made
// from a string.
namespace AiUnity.NLog.Core.Layouts
{
    public class Layout
    {
        private readonly string _text;

        private Layout(string text)
        {
            _text = text;
        }

        public static implicit operator Layout(string text)
        {
            return new Layout(text);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
