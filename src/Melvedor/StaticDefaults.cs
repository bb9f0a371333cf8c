namespace Melvedor
{
    /// <summary>
    /// Keeps the path that the program was started with (MainForm gives it), which every diagram
    /// is handed.
    /// </summary>
    internal static class StaticDefaults
    {
        private static string path;

        public static void cf(string value)
        {
            path = value;
        }

        public static string cf()
        {
            return path;
        }
    }
}
