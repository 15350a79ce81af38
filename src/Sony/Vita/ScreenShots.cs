using UnityEngine;
using System.Runtime.InteropServices;

namespace Sony.Vita {
    /// @brief Using this class is useful if you have an online highscore and wants the players to be able to 
    /// take screen shots of their scores on PS Vita and upload them.
    public class ScreenShots
    {
        #region Externals
        [DllImport("ScreenShots")]
        private static extern int PrxIsBusy();

        /// <summary>
        /// Strings are marshalled as single-byte ANSI text, so characters outside that code page
        /// may not reach the screenshot as entered.
        /// </summary>
        [DllImport("ScreenShots", CharSet=CharSet.Ansi )]
        private static extern int PrxSetScreenShotParams(string photoTitle, string gameTitle, string gameComment);

        [DllImport("ScreenShots")]
        private static extern int PrxCaptureScreenShot();
        #endregion

        #region ErrorHandler
        private static int ErrorHandler(int errorCode,  string message)
        {
            if (errorCode != 0)
            {
                // Codes are logged in hexadecimal, so a negative native code prints as its 32-bit
                // two's-complement form, e.g. -1 becomes FFFFFFFF.
                Debug.LogError(message + ": errCode = " + errorCode.ToString("X"));
            }
            // The code is passed back unchanged, so callers can still branch on it after it has
            // been logged.
            return errorCode;
        }
        #endregion

        /// <summary>
        /// @return true while JPEG image compression is still in progress.
        /// Calling other APIs will return SCE_SCREEN_SHOT_ERROR_BUSY until the image compression is complete. 
        /// </summary>
        public static bool IsBusy()
        {
            // Any nonzero value from the native call counts as busy, not just 1; while busy, the
            // other calls return an error code instead of doing work.
            return (PrxIsBusy() != 0);
        }	

        /// <summary>
        /// Cet the Screen shot parameters that is to be used to add title information to the screen shot (for the score share UI).
        /// </summary>
        /// <param name="photoTitle"> The title of the screen shot to be taken.</param>
        /// <param name="gameTitle"> The title of the game.</param>
        /// <param name="gameComment">The commment text that will be added at the bottom of the screen shot taken.</param> 
        /// <returns> 0: Operation was successful. Otherwise, it returns an error.</returns>
        public static int SetParams(string photoTitle, string gameTitle, string gameComment)
        {
            // Set these before capturing, because the stamp added to a screenshot uses whatever
            // parameters were set last.
            int result = PrxSetScreenShotParams(photoTitle, gameTitle, gameComment);
            return ErrorHandler(result,"Failed setting screen shot params");
        }

        /// <summary>
        /// Call this when you want to take a screenshot
        /// @return 0: Operation was successful. Otherwise, it returns an error.
        /// </summary>
        public static int TakeScreenShot()
        {
            int result = PrxCaptureScreenShot();
            return ErrorHandler(result, "Failed taking screen shot");
        }
    }
}
