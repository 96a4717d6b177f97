// A plain stand-in for NativeUI's BigMessageThread, which shows a full-screen message in the game:
// here the message is written to the console.
using System;

namespace NativeUI
{
    public class BigMessageThread
    {
        public static BigMessageThread MessageInstance { get; } = new BigMessageThread();

        public void ShowMissionPassedMessage(string msg, int time)
        {
            Console.WriteLine("Big message: " + msg);
        }
    }
}
