using PrineRo.Common.Constants;

namespace PrineRo.Common.Abstractions
{
    public interface IInputSimulator
    {
        // keyboard and character related methods
        void KeyDown(KeyboardKey key);

        void KeyUp(KeyboardKey key);

        /// <summary>
        /// Typing a character is separate from KeyDown and KeyUp. The method chooses how the
        /// character is produced.
        /// </summary>
        void Character(char character, CharacterInputMethod method);

        // mouse
        void MouseWheel(bool up);

        /// <summary>
        /// Press and release are separate calls, so every MouseDown needs a matching MouseUp or the
        /// button stays held.
        /// </summary>
        void MouseDown(MouseButton button);

        void MouseUp(MouseButton button);
    }
}
