/*
 * Wraps the Win32 keybd_event call to send separate key-down and key-up events for a virtual key;
 * a KeyDown without a matching KeyUp leaves the key reported as held.
 */
using System.Runtime.InteropServices;

namespace HotKeys2
{
    static class KeyboardSend
    {
        // Simulates a key down press and up press a given virtual key code.

        private const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const int KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// The cast to byte keeps only the low eight bits of the Keys value, so modifier flags such
        /// as Keys.Control are dropped.
        /// </summary>
        public static void KeyDown(System.Windows.Forms.Keys vKey)
        {
            keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY, 0);
        }
        public static void KeyUp(System.Windows.Forms.Keys vKey)
        {
            keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
        }


    }
}
