// Stand-in for the game's hidden constant tables (j.PaneLoader for strings, j.SelectionStream for numbers).
// Their data is not in the project and is not to be decoded or guessed: every id is answered by one plain rule,
// so that the program runs and a name written under an id is read back under the same id:
// a string is "s" + id (a valid XML name and path part), an int is 1, a float or double is 1.
using System;

namespace j
{
    public static class PaneLoader
    {
        public static string ShowForm(int id) { return "s" + id; }
    }

    public static class SelectionStream
    {
        public static int ShowForm(int id) { return 1; }
        public static float gpp(int id) { return 1f; }
        public static float ShowFloat(int id) { return 1f; }
        public static double gpq(int id) { return 1.0; }
        public static double ShowDouble(int id) { return 1.0; }
        /// <summary>Would fill the array from the table; the stand-in leaves it as it is.</summary>
        public static void ShowForm(Array array, int id) { }
    }
}
