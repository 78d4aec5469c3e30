// Stand-in for the Unity engine's immediate-mode GUI (GUI.Label, Button, TextArea): nothing is
// rendered; each call is recorded as drawn in the current frame, and a button that a test presses
// (GUI.Press) answers true when it is drawn in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static List<(string kind, Rect position, string text)> drawn = new List<(string, Rect, string)>();
        private static int drawnFrame = -1;
        private static string pressed;
        private static int pressedFrame = -1;

        /// <summary>What OnGUI drew in the current frame, in order.</summary>
        public static IReadOnlyList<(string kind, Rect position, string text)> Drawn =>
            drawnFrame == Time.frameCount ? drawn : new List<(string, Rect, string)>();

        /// <summary>A tap on the button with this text, taken by the next frame's OnGUI.</summary>
        public static void Press(string text)
        {
            pressed = text;
            pressedFrame = Time.frameCount + 1;
        }

        public static void Label(Rect position, string text) => Draw("Label", position, text);

        public static string TextArea(Rect position, string text)
        {
            Draw("TextArea", position, text);
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            if (text != pressed || pressedFrame != Time.frameCount)
                return false;
            pressed = null;
            return true;
        }

        private static void Draw(string kind, Rect position, string text)
        {
            if (drawnFrame != Time.frameCount)
                drawn.Clear();
            drawnFrame = Time.frameCount;
            drawn.Add((kind, position, text));
        }
    }
}
